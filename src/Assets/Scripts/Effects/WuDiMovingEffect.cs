/*
 * Jitters an object's local scale every frame around the scale captured in Start.
 */
using UnityEngine;

[System.Serializable]
public class MaxMinVector
{
	public bool isUse;
	public Vector2 InitialValue;
	public float TheRateOfChange;
}

public class WuDiMovingEffect : MonoBehaviour
{
	public MaxMinVector InitialValueX;
	public MaxMinVector InitialValueY;
	public MaxMinVector InitialValueZ;
		
	private Transform ThisGameObjectTransform;
	
	private float ValueX;
	private float ValueY;
	private float ValueZ;
	
	private Vector3 ThisObjectBaseScale;
	private Vector3 ChangeVector = Vector3.zero;
	
	void Start ()
	{
		ThisGameObjectTransform = this.gameObject.transform;
		ThisObjectBaseScale = this.gameObject.transform.localScale;
	}

	
	void Update ()
	{
		if(gameObject.activeSelf == true)
		{
			ValueX = GetChangeValue(InitialValueX);
			ValueY = GetChangeValue(InitialValueY);
			ValueZ = GetChangeValue(InitialValueZ);
		
			// Each axis adds its random offset to the base scale. A range (-1, 1), a factor 0.1
			// and a base of 1 give 0.9 to 1.1.
			ChangeVector = new Vector3(ThisObjectBaseScale.x + ValueX,ThisObjectBaseScale.y + ValueY, ThisObjectBaseScale.z + ValueZ);
        	
			ThisGameObjectTransform.localScale = ChangeVector;
		}
	}

	float GetChangeValue(MaxMinVector vMMV)
	{	
		float vChangeV = 0;
		// A disabled axis adds zero and keeps its base scale.
		if(vMMV.isUse)
		{
			vChangeV = Random.Range(vMMV.InitialValue.x,vMMV.InitialValue.y)*vMMV.TheRateOfChange;
		}	
		
		return vChangeV;
	}
	
}
