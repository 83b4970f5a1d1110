/*
 * Reuses a fixed set of road segments ahead of a moving target. Init must run first. Open collects
 * the children named centre_0, centre_1 and so on, puts them in order, and starts a coroutine. On
 * each fixed update the coroutine moves the segment furthest behind the target to the front of the
 * row, until the road would pass the given total length. Close, or a new Open, stops the
 * coroutine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class LoopPaveSingleSceneController : MonoBehaviour
{
	Transform _tr = null;
	Transform _targetTransform = null;
	float _singleContainLen = 0;
	float _totallLen = 0;		  //	铺路的总长度，超过这个长度就停
	List<Transform> _containsTransformList = null;
	bool _isInit = false;			 //	根据这个标识是否开启铺路
		
	/// <summary>
	/// 初始化，必须初始化后才开启功能
	/// </summary>
	public void Init(Transform target, float singleContainlen)
	{
		_targetTransform = target;
		_singleContainLen = singleContainlen;
			
		_tr = this.transform;
		
		_isInit = true;
	}
	
	//参数为总共的长度，暗示铺路功能什么时候停下来
	public void Open(float totallLen)
	{
		if(!_isInit)
			return;
		
		//关闭上一次协同的铺路功能
		this.StopCoroutine("PaveController");
		
		_containsTransformList = new List<Transform>();
		
		foreach(Transform tf in _tr)
		{
			if(tf.name.Contains("centre_"))
				_containsTransformList.Add(tf);
		}
		
		if(_containsTransformList.Count > 0)
		{
			// Only children named exactly centre_0 up to centre_(n-1), where n is the number
			// collected, stay in the list; for example centre_0, centre_1 and centre_3 leave only
			// the first two.
			sortContainsListByName(ref _containsTransformList, "centre_");
			
			_totallLen = totallLen;
			
			//开启铺路协同
			this.StartCoroutine("PaveController");
		}
	}
	
	private void sortContainsListByName(ref List<Transform> list, string sMark)
	{
		List<Transform> tempList = new List<Transform>();
		
		int sum = list.Count;
		
		foreach(Transform tf in list)
		{
			tempList.Add(tf);
		}
		
		list.Clear();
		
		
		for(int i = 0; i < sum; i++)
		{
			foreach(Transform tf in tempList)
			{
				if(tf.name == sMark + i.ToString())
				{
					list.Add(tf);
					
					tempList.Remove(tf);
					
					break;
				}
			}
		}
	}
	
	IEnumerator PaveController()
	{
		while(true)
		{
			if(Time.timeScale != 0.0f)
			{
				Vector3 vct = _containsTransformList[0].position;   //列表第一个的位置
				
				// Example with segment length 10 and four segments at z 0, 10, 20 and 30: once the
				// target passes z 15, the segment at 0 moves to 40 and goes to the end of the
				// list, unless its local z plus 40 plus 10 exceeds the total length, which ends
				// the coroutine.
				if(vct.z + 1.5f * _singleContainLen < _targetTransform.position.z)		//第一个落后目标超过阈值则移动到后面去
				{
					float addLen = _singleContainLen * _containsTransformList.Count;  //移动长度
					
					vct.z += addLen;
					
					//铺的路超过总长度就停下来,关闭协程。
					if(_containsTransformList[0].localPosition.z + addLen + _singleContainLen > _totallLen)  //判断移动后的位置是否超过设定
					{
						yield break;
					}
					
					_containsTransformList[0].position = vct;  //设置新位置
					
					Transform temp = _containsTransformList[0];     //记录要移动的对象
					_containsTransformList.RemoveAt(0);			//把要移动的从列表中删除
					_containsTransformList.Add(temp);			  //把要移动的对象添加到最后
				}
			}
			
			yield return new WaitForFixedUpdate();
		}
	}
	
	public void Close()
	{
		//关闭协同铺路功能
		this.StopCoroutine("PaveController");
	}
}
