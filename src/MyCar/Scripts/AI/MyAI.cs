/*
 * Its Update and FixedUpdate are empty, so as shown it only keeps AI tuning fields at their
 * initial values. Through RequireComponent, it ensures that GetAreaGoods and MyFighter sit on the
 * same object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// When MyAI is added in the editor, Unity also adds GetAreaGoods and MyFighter if they are
/// missing, and blocks removing them while MyAI remains.
/// </summary>
[RequireComponent(typeof(GetAreaGoods))]
[RequireComponent(typeof(MyFighter))]
public class MyAI:MonoBehaviour {

	private float m_fHidePercent = 40;
	private float m_fGetGoodsPercent = 40;
	private float m_fDisScale = 3.6f;
	private float m_fRoadDis = 1.5f;
	
	private Transform fightTarget;
	private MyFighter m_myFighter;
	private GetAreaGoods m_getAreaGoods;
	
	private float m_fCheckBoxStep = 0.1f;
	private string m_sCheckBoxPath = "prefabs/AICheckBox/AICheckBox";
	
	private float m_fMyDis = 0;
	private float m_fFighterDis = 0;
	
	private float m_fMyPosX = 0;
	private float m_fFighterPosX = 0;
	
	private float m_fSize = 0;
	
	private float m_fOvertakeTime = 5;
	private float m_fCurOvertakeTime = 0;
	private float m_fOvertakeStep = 100;
		
	private bool m_bTurnRoad = false;
	private bool m_bAddSpeed = false;
	
	private int m_nTurnRoadType = 0;
	private float m_fTotalSpeed = 0;
	private float m_fTurnSpeed = 0;
	
	private float m_fCheckLen;
	
	private AIExecuteOrder m_eAIOrder;
	
	private List<Transform> arrClearList = new List<Transform>();
	private List<Transform> arrNearGoodsList = new List<Transform>();
	
	private void Update(){
		
	}
	
	private void FixedUpdate(){
		
	}
}
