using UnityEngine;
using System.Collections.Generic;

public class NotificationButtonInterface : MonoBehaviour {
	
	public NotificationButtonStyle NotificationStyle;
	public GameObject ControllerObject;
	public int DefaultCheckButtonIndex;
	public GameObject NotificationTip;
	public Vector3 NotificationTipInButtonPos;
	private List <GameObject> ButtonAry = new List<GameObject>();
	
	/// <summary>
	/// Static, so the value is shared by every instance and readable through
	/// GetTabIndex/SetTabIndex without an instance.
	/// </summary>
	private static int _CheckIndex;
	private int _currentIndex;
	private int _ButtonAryCount;
	private int _ErrorCount;
	private Transform _TipPos;
	private UIController _uiController;
	
	private void Start(){
		Debug.Log("Here is a start function");
		_currentIndex = DefaultCheckButtonIndex;
		// Without ControllerObject, InitMember never runs and ButtonAry stays empty.
		if(ControllerObject == null){
			Debug.LogError("UIController is null");
			return;
		}
		_uiController = ControllerObject.GetComponent<UIController>();
		InitMember(DefaultCheckButtonIndex);
	}
	
	public void OnTabButtonClick(GameObject vObject){
		int vComPareIndex=0;
		switch(NotificationStyle){
			case NotificationButtonStyle.CheckBox :
													vComPareIndex = _baseCompearGameObject(vObject);
													_baseSetPos(vComPareIndex);
													_CheckIndex = vComPareIndex;
													break;
		}
		
		// Only reacts when the selection changes. _currentIndex is updated after dispatch, so
		// repeating a click on the same tab does nothing.
		if(_CheckIndex!=_currentIndex){
			
			Debug.Log("OnTabButtonClick!!!!");
			
			if(_uiController == null){
				return;
			}
			
			_baseSetPos(_CheckIndex);
		// Only indices 0 and 1 trigger a UIController action. Other indices still move the tip and
		// update _currentIndex.
		switch (_CheckIndex) {
		case 0:
			_uiController.JingjiBtnOnClick(null);
			break;
		case 1:
			_uiController.myChallengeBtnOnClick(null);
			break;

		}
			
			_currentIndex = _CheckIndex;
		}
	}
	#region public::Static
	/// <summary>
	/// Gets the index of the tab.
	/// </summary>
	/// <returns>The tab index.</returns>
	public static int GetTabIndex(){
		return _CheckIndex;
	}
	/// <summary>
	/// Sets the index of the tab.
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public static void SetTabIndex(int nIndex){
		_CheckIndex = nIndex;
	}
	#endregion
	#region private
	/// <summary>
	/// Inits the member.
	/// </summary>
	/// <param name="nCheckIndex">N check index.</param>
	private void InitMember(int nCheckIndex){
		_CheckIndex = nCheckIndex;
		// Buttons are the direct children in sibling order, so a tab index equals a child index.
		int vCount = this.gameObject.transform.GetChildCount();
		Transform _ParentTransform = this.gameObject.transform;
		for(int i=0;i<vCount;i++){
			ButtonAry.Add(_ParentTransform.GetChild(i).gameObject);
		}
		_ButtonAryCount = ButtonAry.Count;
		
		// _baseSetPos needs _TipPos, which is assigned only when NotificationTip is set.
		if(NotificationTip == null){
			_ErrorCount++;
			return;
		}
		
		_TipPos = NotificationTip.transform;
		_TipPos.localPosition = Vector3.zero;
	
		_baseSetPos(_CheckIndex);
	}
	#endregion
	
	#region public
	/// <summary>
	/// Moves the notification tip onto the button at the index.
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public void _baseSetPos(int nIndex){
		// Negative indices are ignored. An index at or above the button count throws
		// ArgumentOutOfRangeException.
		if(nIndex<0){
			return;
		}
		_TipPos.parent = ButtonAry[nIndex].transform;
		_TipPos.localPosition = NotificationTipInButtonPos;
	}
	/// <summary>
	/// Compares the game object.
	/// </summary>
	/// <returns>The index of the button with the same name.</returns>
	/// <param name="vObject">V object.</param>
	private int _baseCompearGameObject(GameObject vObject){
		// Matches by name, so duplicate names resolve to the first button. If no name matches, it
		// returns _ButtonAryCount.
		int i=0;
		for(;i<_ButtonAryCount;i++){
			if(ButtonAry[i].name.Equals(vObject.name)){
				break;
			}
		}
		return i;
	}
	
	public void SetCurrentIndex(int nCount){
		_currentIndex = nCount;
	}
	#endregion
}
