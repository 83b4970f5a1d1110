/*
 * Loads alert instances from the UI/UI_MyAlert_01 resource on first use and reuses them
 * afterwards. There is one general alert and a separate exit-game alert, each placed under the
 * given parent transform at a local position. Show sets up the general alert through MyAlert.init
 * and records in isOnShow that it is up; Remove hides it and clears that flag. The exit-game pair
 * works the same way, but it takes its button handlers per call and never touches isOnShow.
 */
using UnityEngine;

public class MyAlertController : MonoBehaviour {
	public MyTools.btnActionDelegate onRetryBtnActionEvent;
	public MyTools.btnActionDelegate onExitBtnActionEvent;
	public GameObject mAlert;
	public GameObject mExitGameAlert;
	/// <summary>
	/// Set by Show and cleared only by Remove. While it is true, styles 0 and 1 are blocked.
	/// </summary>
	private bool isOnShow=false;
	
	public void ShowMyAlertBlackBackGroup(bool isShow){
		if(mAlert != null){
			mAlert.GetComponent < MyAlert > ().ShowAlertBlackBg(isShow);
		}
	}
	public void ShowExitGameAlert(Transform pt,Vector3 pos, string strContent, int styleIndex, int btnCount=2,string[] btnTits=null,string strTitle="",MyTools.btnActionDelegate okBtnFunc=null,MyTools.btnActionDelegate cancelBtnFunc=null){
		if(mExitGameAlert == null){
			mExitGameAlert = (GameObject)Instantiate(Resources.Load("UI/UI_MyAlert_01"));		
			mExitGameAlert.layer = pt.gameObject.layer;
			// Iterating a Transform visits direct children only, so deeper descendants keep the
			// prefab's layer.
			foreach (Transform t in mExitGameAlert.transform){
				t.gameObject.layer = mExitGameAlert.layer;
			}
			mExitGameAlert.transform.parent=pt;
			mExitGameAlert.transform.localScale=new Vector3(1f,1f,1f);
			mExitGameAlert.transform.localPosition=pos;
		}

		mExitGameAlert.GetComponent < MyAlert > ().onLeftBtnActionEvent =okBtnFunc;
		mExitGameAlert.GetComponent < MyAlert > ().onRightBtnActionEvent = cancelBtnFunc;
		
		mExitGameAlert.GetComponent < MyAlert > ().ShowAlertBlackBg(true);
		mExitGameAlert.GetComponent < MyAlert > ().init(strContent,styleIndex,btnCount,btnTits,strTitle);
		
		mExitGameAlert.transform.parent=pt;
		mExitGameAlert.transform.localPosition=pos;
		
		mExitGameAlert.SetActive(true);
	}
	public void CloseExitGameAlert(){
		if(mExitGameAlert != null){
			mExitGameAlert.GetComponent < MyAlert > ().Remove();
			mExitGameAlert.SetActive(false);
		}
	}
	public GameObject Show(Transform pt,Vector3 pos, string strContent, int styleIndex, int btnCount=2,string[] btnTits=null,string strTitle=""){
		// While an alert is showing, styles 0 and 1 return null and change nothing. Styles 2 and 3
		// always set up the same instance again.
		if(!isOnShow || styleIndex>1){
			if(mAlert == null){
				mAlert = (GameObject)Instantiate(Resources.Load("UI/UI_MyAlert_01"));		
				mAlert.layer = pt.gameObject.layer;
				foreach (Transform t in mAlert.transform){
					t.gameObject.layer = mAlert.layer;
				}
				mAlert.transform.parent=pt;
				mAlert.transform.localScale=new Vector3(1f,1f,1f);
				mAlert.transform.localPosition=pos;
				
				// Handlers are assigned on every show because MyAlert clears each one after it
				// fires.
				mAlert.GetComponent < MyAlert > ().onLeftBtnActionEvent = onRetryBtnActionEvent;
				mAlert.GetComponent < MyAlert > ().onRightBtnActionEvent = onExitBtnActionEvent;
				mAlert.GetComponent < MyAlert > ().init(strContent,styleIndex,btnCount,btnTits,strTitle);
				
				isOnShow=true;
			}else {
				mAlert.GetComponent < MyAlert > ().onLeftBtnActionEvent = onRetryBtnActionEvent;
				mAlert.GetComponent < MyAlert > ().onRightBtnActionEvent = onExitBtnActionEvent;
				mAlert.GetComponent < MyAlert > ().init(strContent,styleIndex,btnCount,btnTits,strTitle);
				
				mAlert.transform.parent=pt;
				mAlert.transform.localPosition=pos;
				
				mAlert.SetActive(true);
				isOnShow=true;
			}
			return mAlert;
		}else{
			return null;
		}	
	}
	public void Remove(){
		if(mAlert != null){
			mAlert.GetComponent < MyAlert > ().Remove();
			mAlert.SetActive(false);
		
			isOnShow=false;
		}
	}
	
}
