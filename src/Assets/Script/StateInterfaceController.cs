/*
 * Plays chained particle effects. Each CElectmentObject in the controller's EffectCombination list
 * holds an ordered set of CPrefabeInfo templates. StartEffect instantiates them under a parent
 * object and runs the first one. Each CPrefabeShurikenLogic schedules a timeout that sends a
 * GCCallBackStruct back to the controller's GCCallBackFunction. That callback either runs the next
 * instance in the chain or, at the last one, stops, destroys and clears the element's instances
 * and notifies SendMessageObject with the element index. CurrentStep and IsPlaying on each element
 * track progress, and the controller can reschedule a running timeout.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



/// <summary>
/// One chain of effects. TempInfo holds the instantiated objects in creation order, and the index
/// arithmetic in Start and RunNextEffect depends on that order.
/// </summary>
[System.Serializable]
public class CElectmentObject
{
	public GameObject														FatherObject;
	public List<CPrefabeInfo>												PrefabEffectObject = new List<CPrefabeInfo>();
	public bool																IsPlaying;
	/// <summary>
	/// -1 means no step has started. Start and RunNextEffect each add one, and
	/// DestoryElectmentObject sets it back to -1.
	/// </summary>
	public int																CurrentStep = -1;
	public GameObject														SendMessageObject;
	public string															SendMessageFunctionName;
	private List <GameObject>												TempInfo = new List<GameObject>();


	
	private GameObject														GCSendMessageObject;
	private string															GCSendMessageString;

	/// <summary>
	/// Creates one instance for each template from vComboIndex up to vComboCount, then starts the
	/// first instance made in this call. With an empty TempInfo, index 0 and count 3, three objects
	/// are added, vEntryCount is 3 - 3 = 0, and object 0 runs. It returns null; the created objects
	/// are reached through the accessors.
	/// </summary>
	public GameObject Start(int vComboIndex,int vComboCount,int vElementIndex)
	{
		int vRuncount = 0;
		for (int vKeyIndex = vComboIndex; vKeyIndex < vComboCount; vKeyIndex++)
		{
			TempInfo.Add(PrefabEffectObject[vKeyIndex].CreatePrefab(FatherObject,GCSendMessageObject,GCSendMessageString,vComboCount,vKeyIndex,vElementIndex));
			vRuncount++;
		}

		int vArraryCount = TempInfo.Count;
		int vEntryCount = vArraryCount - vRuncount;

		CPrefabeShurikenLogic vCCA  = TempInfo[vEntryCount].GetComponent<CPrefabeShurikenLogic>();
		CurrentStep++;
		vCCA.StarRun();
		IsPlaying = true;
		return null;
	}

	public GameObject GetGameObjectByKey(int vKey)
	{
		if(TempInfo.Count == 0)
		{
			Debug.LogError("The Arrary is Empty!");
			return null;
		}
		int vArrayCount = TempInfo.Count;
		int vArrayIndex = 0;
		for (; vArrayIndex < vArrayCount; vArrayIndex++)
		{
			CPrefabeShurikenLogic vLogic = TempInfo[vArrayIndex].GetComponent<CPrefabeShurikenLogic>();
			if(vLogic.nKey == vKey)
				break;
		}
		// The loop ends at vArrayCount when no instance carries vKey, so this yields null.
		if(vArrayIndex >= vArrayCount)
			return null;
		return TempInfo[vArrayIndex];
	}

	public int GetIndexByKey(int nKey)
	{
		if(TempInfo.Count == 0)
		{
			Debug.LogError("The Arrary is Empty!");
			return -1;
		}
		int vArrayCount = TempInfo.Count;
		int vArrayIndex = 0;
		for (; vArrayIndex < vArrayCount; vArrayIndex++)
		{
			CPrefabeShurikenLogic vLogic = TempInfo[vArrayIndex].GetComponent<CPrefabeShurikenLogic>();
			if(vLogic.nKey == nKey)
				break;
		}
		// When no key matches, the result equals TempInfo.Count rather than -1.
		return vArrayIndex;
	}

	public void RunNextEffect(int nCurrentCount , int ntotalcount)
	{
		// The offset treats the last ntotalcount entries as the current chain. With 3 entries,
		// total 3 and nCurrentCount 1, the offset is 0, so object 0 is hidden and object 1 starts.
		int vOffset = TempInfo.Count - ntotalcount;
		TempInfo[vOffset + nCurrentCount - 1].SetActive(false);
		CPrefabeShurikenLogic CA = TempInfo[vOffset + nCurrentCount].GetComponent<CPrefabeShurikenLogic>();
		CurrentStep++;
		CA.StarRun();
	}
	#region Set the element wait finish send message to parent script.

	/// <summary>
	/// Must be set before Start, because CreatePrefab passes these values to each new instance as
	/// its timeout callback target.
	/// </summary>
	public void SetGCSendMessage(GameObject  vObject,string vString)
	{
		GCSendMessageObject = vObject;
		GCSendMessageString = vString;
	}
	#endregion

	/// <summary>
	/// Hides only the first active instance it finds and stops there.
	/// </summary>
	public void StopArry()
	{
		int vArrayCount = TempInfo.Count;
		for (int vIndex = 0; vIndex < vArrayCount ;vIndex++) 
		{
			if(TempInfo[vIndex].activeSelf)
			{
				TempInfo[vIndex].SetActive(false);
				break;
			}
			
		}
	}
	//Recovery the memory.
	public void ClearArry()
	{
		TempInfo.Clear();
	}

	#region Some methods for clear the memory.
	private void GarbageCollection()
	{

	}

	
	private bool CheckEmpty(CPrefabeInfo vObject)
	{
		if(vObject == null)
		{
			Debug.Log("vObject is Empty");
			return false;
		}
		return true;
	}

	#endregion

	public List<GameObject> GetAllGameObject()
	{
		return TempInfo;
	}

	public GameObject GetGameObjectByIndex(int nIndex)
	{
		return TempInfo[nIndex];
	}

	public int Count()
	{
		return TempInfo.Count;
	}
}

[System.Serializable]
public class CPrefabeInfo
{
	public GameObject														PrefabInfo;
	public int																Key;
	public float															FinishTime;
	public float															IntervalTime;
	public Vector3															AddToFatherPostion;
	public float															EffectSizeProportion = 1.0f;

	private GameObject														TempGameObject;
	private ParticleSystem													TempParticleSys;
	private CPrefabeShurikenLogic											TempPrefabInfoLogic;

	private int																ComboCount;


	/// <summary>
	/// Instantiates the template inactive under vFatherObject at AddToFatherPostion. It attaches a
	/// CPrefabeShurikenLogic carrying the key, timing, size and combo position. Only the last
	/// instance made is kept in TempGameObject and TempPrefabInfoLogic, so ReturnCurrentLogic
	/// refers to that one.
	/// </summary>
	public GameObject CreatePrefab(GameObject vFatherObject,GameObject vCGCallBack,string vCGFunctionName,int vComboCount,int vComboIndex,int vElementIndex)
	{
		TempGameObject = null;
		TempParticleSys = null;
		TempPrefabInfoLogic = null;
		
		TempGameObject = (GameObject)UnityEngine.Object.Instantiate(PrefabInfo);
		//start make false//
		TempGameObject.SetActive(false);
		//move to fatherobject
		TempGameObject.gameObject.transform.parent = vFatherObject.transform;
		TempGameObject.transform.localPosition = AddToFatherPostion;
		//Add logic componnet
		TempPrefabInfoLogic = TempGameObject.AddComponent<CPrefabeShurikenLogic>();
		//set key
		TempPrefabInfoLogic.nKey = Key;
		//set finish time;
		TempPrefabInfoLogic.FinishTime = FinishTime;
		//set Effect size
		TempPrefabInfoLogic.EffectSizeProportion = EffectSizeProportion;


		//set combo information
		TempPrefabInfoLogic.ComboCount = vComboCount;
		TempPrefabInfoLogic.CurrentCount = vComboIndex;
		TempPrefabInfoLogic.ElementIndex = vElementIndex;
		//get the electment component
		TempPrefabInfoLogic.PrefabParticaleSystem = TempGameObject.GetComponent<ParticleSystem>();
		//set send message
		if(FinishTime != -1f)
		{
			// A FinishTime of -1 leaves the callback unset, and StartShuriken also schedules no
			// timeout for -1.
			TempPrefabInfoLogic.CGSendMessageObject = vCGCallBack;
			TempPrefabInfoLogic.CGSendMessageString = vCGFunctionName;
		}
		return TempGameObject;
	}

	public GameObject ReturnCurrentObject()
	{
		return TempGameObject;
	}

	public CPrefabeShurikenLogic ReturnCurrentLogic()
	{
		return TempPrefabInfoLogic;
	}
}
#region This class is Element class  is logic class. The element class use the unity 4.0 new partucle system(shuriken)
/// <summary>
/// Runtime side of one instance: it starts the particle system, schedules PlayTimeOutAndCall after
/// FinishTime seconds, and lets the controller reschedule that call.
/// </summary>
public class CPrefabeShurikenLogic:MonoBehaviour
{
	private float 														_FinishTime;
	private ParticleSystem												_PS;
	private bool														_isPlaying;
	
	public int															nKey;
	
	private GameObject													_CGSendMessageObject;
	private string														_CGSendMessageString;
	
	private float														_EffectSizeProportion;
	
	//Because Breathing light and stay Effect didn't have finish time
	//so some unknow problem.
	//Stop effect by time
	private float														StartTime;
	private float														CurrentTime;
	//Get Combo Information
	public int															ComboCount;
	public int															CurrentCount;
	public int															ElementIndex;

	#region Attributes

	private string FunctionNameForTimeOut = "PlayTimeOutAndCall";
	public	float FinishTime
	{
		set
		{
			_FinishTime = value;
		}
		get
		{
			return _FinishTime;
		}
	}
	
	
	public ParticleSystem PrefabParticaleSystem
	{
		set
		{
			_PS = value;
		}
		get
		{
			return _PS;
		}
	}
	
	
	public bool IsPlaying
	{
		set
		{
			_isPlaying = value;
		}
		get
		{
			return _isPlaying;
		}
	}
	
	
	public GameObject CGSendMessageObject
	{
		set
		{
			_CGSendMessageObject = value;
		}
		get
		{
			return _CGSendMessageObject;
		}
	}
	
	
	public string CGSendMessageString
	{
		set
		{
			_CGSendMessageString = value;
		}
		get
		{
			return _CGSendMessageString;
		}
	}
	
	public float EffectSizeProportion
	{
		get
		{
			return this._EffectSizeProportion;
		}
		set
		{
			this._EffectSizeProportion = value;
		}
	}
	#endregion


	private void InitShuriken()
	{
		_PS.playOnAwake = true;
		_PS.loop = true;
		// The scale is applied to the current startSize, so it compounds if one instance is
		// started more than once.
		_PS.startSize = _PS.startSize * EffectSizeProportion;
	}
	
	private void StartShuriken()
	{
		
		if(_PS == null)
		{
			Debug.LogError("The ParticaleSystem is Empty");
			return;
		}
		InitShuriken();
		_PS.Play();
		// -1 marks an effect with no finish time. No timeout is scheduled, so no callback advances
		// the chain.
		if(_FinishTime != -1f)
		{
		Invoke(FunctionNameForTimeOut,_FinishTime);
		}
	}
	public void StarRun()
	{
		//make Game active

		gameObject.SetActive(true);
		StartTime = Time.time;
		//start Shuriken animaton
		StartShuriken();
	}

	/// <summary>
	/// Cancels a pending timeout and schedules a new one for the full FinishTime from now.
	/// </summary>
	public void ReRunEffect()
	{
		if(IsInvoking(FunctionNameForTimeOut))
		{
			CancelInvokeFunction(FunctionNameForTimeOut);
		}
		Invoke(FunctionNameForTimeOut,_FinishTime);
	}

	public void ReSetTime(float newTime,bool bCancelCurrentEffect)
	{
		if(bCancelCurrentEffect)
		{
			CancelInvokeFunction(FunctionNameForTimeOut);
		}
		// This only ever extends the time: with FinishTime 2, a newTime of 5 makes it 5, while a
		// newTime of 1 keeps it at 2. Either way a new timeout is scheduled, and without
		// cancellation the earlier one also stays pending.
		float bb = newTime - _FinishTime;

		if(bb > 0f )
			_FinishTime = newTime;
		Invoke(FunctionNameForTimeOut,_FinishTime);
	}

	public void AddFinishTime(float vAddTime, bool bCancelCurrentEffect)
	{
		if(bCancelCurrentEffect)
		{
			CancelInvokeFunction(FunctionNameForTimeOut);
		}
		// The new timeout counts the whole updated total from now: a FinishTime of 2 plus 3
		// schedules the callback 5 seconds ahead, not 3.
		_FinishTime += vAddTime;
		Invoke(FunctionNameForTimeOut,_FinishTime);
	}

	public void StarRepeading()
	{
		InvokeRepeating("OnUpDate",0,0.1f);
	}

	private void CancelInvokeFunction(string vFunctionName)
	{
		CancelInvoke(vFunctionName);
	}

	private void OnUpDate()
	{		
	}
	/*call back function for tell father script is finish*/
	private void PlayTimeOutAndCall()
	{
		// Packs the combo position so the controller knows which element and step finished. The
		// receiver is the object and method given at creation.
		GCCallBackStruct vCallStrct =new GCCallBackStruct();
		vCallStrct.nComboCount = ComboCount;
		vCallStrct.nKey = nKey;
		vCallStrct.nCurrentCount = CurrentCount;
		//Send Message
		vCallStrct.nElementIndex = ElementIndex;
		_CGSendMessageObject.SendMessage(_CGSendMessageString,vCallStrct);
	}
}
#endregion
#region This class is GC CallBack Struct.
public class GCCallBackStruct
{
	public int nCurrentCount;
	public int nComboCount;
	public int nKey;
	public int nElementIndex;
}
#endregion


public class StateInterfaceController : MonoBehaviour
{

	//About the SingleTon
	private static StateInterfaceController _Instance;
	private static readonly object	_objLock	= new object();
	/// <summary>
	/// Returns a scene instance, searching for one first and creating a new GameObject only when
	/// none exists. The lock guards the lazy assignment.
	/// </summary>
	public static StateInterfaceController GetInstance()
	{
		lock(_objLock)
		{
			if(_Instance == null)
			{
				_Instance = (StateInterfaceController)FindObjectOfType(typeof(StateInterfaceController));
				if(_Instance == null)
				{
					_Instance = new GameObject("StateInterfaceController").AddComponent<StateInterfaceController>();
				}
			}
		}
		return _Instance;
	}


	//Combination Immformation
	//Declare and initialize the electment's combination information
	public List<CElectmentObject> EffectCombination = new List<CElectmentObject>();
	
	//Send Message Information

	public GameObject SendMessageObject;

	public string SendMessageFunction;
	
	//GC CallBack information
	public string GCSendMessageString = "GCCallBackFunction";

	public void StartEffect(int nElementIndex,int nComboIndex)
	{
		// Routes every instance's timeout to this object's GCCallBackFunction. The combo count is
		// the element's full template count.
		EffectCombination[nElementIndex].SetGCSendMessage(gameObject,GCSendMessageString);
		EffectCombination[nElementIndex].Start(nComboIndex,GetComboCount(nElementIndex),nElementIndex);
	}
	/// <summary>
	/// Determines whether this instance is Effect playing the specified nElementIndex.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing the specified nElementIndex; otherwise, <c>false</c>.</returns>
	/// <param name="nElementIndex">N element index.</param>
	public bool IsEffectPlaying(int nElementIndex)
	{
		return EffectCombination[nElementIndex].IsPlaying;
	}

	public int GetCurrentStep(int nElementIndex)
	{
		return EffectCombination[nElementIndex].CurrentStep;
	}

	public void ReRunEffect(int nElementIndex,int nCCoun,int nTotalCount)
	{
		// Targets the instance most recently created from template nCCoun.
		EffectCombination[nElementIndex].PrefabEffectObject[nCCoun].ReturnCurrentLogic().ReRunEffect();
	}



	#region Stop and hidden efferct interfeect

	public void StopEffect(int vElementIndex)
	{
		EffectCombination[vElementIndex].StopArry();
	}

	#endregion
	#region Other method for use many scenes.
	public List<GameObject> GetAllGameObject(int vElementIndex)
	{
		return null;
	}

	/// <summary>
	/// Destroies the element.
	/// vElectment
	/// </summary>
	public void DestoryElectmentObject(int nElectment)
	{
		CElectmentObject vObject = EffectCombination[nElectment];
		int vCount = vObject.Count();
		for (int index = 0; index < vCount ; index++) 
		{
			// Each Destroy is wrapped separately so that one failure does not stop the rest from
			// being destroyed.
			try
			{
				Destroy(vObject.GetGameObjectByIndex(index));
			}catch(Exception e)
			{
				Debug.LogError("Destroy Error!!!!"+e.ToString());
			}
		}
		//make Current Step back and Clear Array
		vObject.CurrentStep = -1;
		// Clearing TempInfo resets the index base that Start and RunNextEffect compute from.
		vObject.ClearArry();
		Debug.Log("Destroy Success");
		string vDebugString = string.Format("{0} electment's Count is {1}",nElectment,EffectCombination[nElectment].Count().ToString());
		Debug.Log(vDebugString);
	}

	public void ReSetFinishTime(int nElementIndex,int nCCoun,float vnewTime,bool vbCancelPreviousEffect = true)
	{
		EffectCombination[nElementIndex].PrefabEffectObject[nCCoun].ReturnCurrentLogic().ReSetTime(vnewTime,vbCancelPreviousEffect);
	}

	public void ReSetFinishTime_Add(int nElementIndex,int nCCoun,float vAddTime,bool vbCancelPreviousEffect = true)
	{
		EffectCombination[nElementIndex].PrefabEffectObject[nCCoun].ReturnCurrentLogic().AddFinishTime(vAddTime,vbCancelPreviousEffect);
	}
	//Check the index electment's combination count

	private int GetComboCount(int nElementIndex)
	{
		// The combo count is the template count, so StartEffect always runs up to the last
		// template.
		return EffectCombination[nElementIndex].PrefabEffectObject.Count;
	}

	#endregion

	#region GC CallBack CGCallBackFunction
	private void GCCallBackFunction(GCCallBackStruct vSturct)
	{
		Debug.Log("Calling GCCallBackFunction and Current Key is:" + vSturct.nKey);
		
		int vCurrentCount = vSturct.nCurrentCount;
		int vTotalCount = vSturct.nComboCount;
		int vElementIndex = vSturct.nElementIndex;
		// With a chain of 3, the callbacks for steps 0 and 1 start steps 1 and 2. The callback for
		// step 2 ends the element: it stops it, marks it not playing, destroys its instances and
		// notifies the listener.
		if(vCurrentCount < vTotalCount-1)
		{
			vCurrentCount++;
			EffectCombination[vElementIndex].RunNextEffect(vCurrentCount,vTotalCount);
		}
		else
		{
			StopEffect(vElementIndex);
			EffectCombination[vElementIndex].IsPlaying = false;
			//Destroy the electment after finish
			DestoryElectmentObject(vElementIndex);
			// The outer listener receives the finished element index.
			if(SendMessageObject != null)
			{
				SendMessageObject.SendMessage(SendMessageFunction,vElementIndex);
			}
		}
	}
	#endregion
}
