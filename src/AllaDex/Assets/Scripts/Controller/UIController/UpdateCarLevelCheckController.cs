/*
 * Runs a modal confirm dialog with either two buttons (confirm and cancel) or a single acknowledge
 * button. Each show overload fills in the text, sets the button captions and layout, and registers
 * the dialog with BaseStackSequences_Controller. Either button hides the dialog through that same
 * controller and then invokes the delegate the caller assigned.
 */
using UnityEngine;

//产品确认界面

public class UpdateCarLevelCheckController : MonoBehaviour {

	public UILabel content;
	public UILabel title;
	public GameObject okBtn;
	public UISprite okBtnTit;
	public GameObject cancelBtn;
	public UISprite cancelBtnTit;
	
	public MyTools.btnActionDelegate okBtnActionEvent;
	public MyTools.btnActionDelegate cancelBtnActionEvent;

	//type：1 改装材料； 2 升级道具
	public void show(int type , string msg , string tit = "")
	{
		content.text = msg;
		title.text = tit;
		cancelBtnTit.spriteName = "OT_CN_delet_y";
		cancelBtnTit.MakePixelPerfect();

		if (type == 1) 
		{
			okBtnTit.spriteName = "OT_CN_repack";
		}
		else if(type == 2)
		{
			okBtnTit.spriteName = "OT_CN_update";
		}
		okBtnTit.MakePixelPerfect();

		okBtn.SetActive(true);
		// With two buttons, cancel moves to x -100 to make room for the confirm button.
		cancelBtn.transform.localPosition = new Vector3(-100f ,cancelBtn.transform.localPosition.y , cancelBtn.transform.localPosition.z);

		BaseStackSequences_Controller.DoShowObjectStatic(this.gameObject);
		this.gameObject.SetActive(true);
	}

	//仅有一个按钮
	public void show(string msg , string tit = "")
	{
		content.text = msg;
		title.text = tit;
		
		okBtn.SetActive(false);
		// In the one-button layout, cancel is centred at x 0 and acts as the acknowledge button.
		cancelBtn.transform.localPosition = new Vector3(0f ,cancelBtn.transform.localPosition.y , cancelBtn.transform.localPosition.z);

		cancelBtnTit.spriteName = "OT_CN_queren";
		cancelBtnTit.MakePixelPerfect();

		BaseStackSequences_Controller.DoShowObjectStatic(this.gameObject);
		this.gameObject.SetActive(true);
	}

	public void hide()
	{
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		this.gameObject.SetActive(false);
	}

	void okBtnOnClick(GameObject obj)
	{
		// The dialog is hidden before the callback runs, so a callback that calls show again
		// leaves the dialog open.
		this.hide();
		if (okBtnActionEvent != null) 
		{
			okBtnActionEvent.Invoke();
		}
	}
	void cancelBtnOnClick(GameObject obj)
	{
		this.hide();
		if (cancelBtnActionEvent != null) 
		{
			cancelBtnActionEvent.Invoke();
		}
	}


}
