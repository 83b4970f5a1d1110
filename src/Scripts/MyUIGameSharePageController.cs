/*
 * Builds a score card and shares a screenshot of it. show fills in the score, player name, car,
 * copilot head and mode icon, activates the page and calls SendImgToWechatAction 0.13 s later.
 * That call captures the screen as PNG and hands it to GameDelegate. Awake hides the back and
 * share buttons, and nothing here shows them again. isOnSendImgIng blocks a second send until the
 * result callback calls backBtnOnClick, which clears both flags and closes the page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyUIGameSharePageController : MonoBehaviour {
	public MyUI uicontroller;
	public UIAtlas fujiaAtlas;
	public UIAtlas gameShareAtlas;
	public GameObject backBtn;
	public GameObject shareBtn;
	public GameObject topRecordTit;
	public UILabel fenshuLabel;
	public UISprite fujiaHead;
	public UISprite carPic;
	public UISprite carGaiZhangLevel;
	public UILabel carName;
	public UILabel userName;
	public Transform userNameTitle;
	public bool isOnSendImgIng =false;
	public UISprite gameModeIcon;

	private bool isOnSnapShotImg = false;
	void Awake () {
		topRecordTit.SetActive(false);
		backBtn.SetActive(false);
		shareBtn.SetActive(false);
	}
	
	public void show(string fenshu){
		setFenShu(fenshu);
		setUser();
		setCar();
		setFuJia();
		setModoIcon();
		gameObject.SetActive(true);
		Invoke("SendImgToWechatAction",0.13f);
	}
	
	void setModoIcon(){
		switch(GameInfo.curGameModeType){
			case GameInfo.GameModeType.Compitition:
				// Race mode uses the rank icon; competition and all other modes use the challenge
				// icon.
				gameModeIcon.spriteName = "score_challege";	
				break;
			case GameInfo.GameModeType.Race:
				gameModeIcon.spriteName = "score_rank";	
				break;
			default:
				gameModeIcon.spriteName = "score_challege";	
				break;
		}
	}
	
	void setFenShu(string fenshu){
		fenshuLabel.text = MyFunc.InsertStrPerIndex(fenshu,3,",");
	}
	
	void setCar(){
		CarModel tCar = AppUserDataManager.curUserDataInfo().curCarModel;
		
		string carPicSpr = string.Empty; 
		string gaizhuangLevel = string.Empty; 
		string name = string.Empty; 
		// With no current car, fixed fallback sprite, level and name values are shown.
		if(tCar == null){
			Debug.LogWarning("AppUserDataManager.curUserDataInfo ().curCarModel is null");
			carPicSpr = "vehicle_mini";
			gaizhuangLevel = "icon_G_0";
			name = "mini";
		}else{
			carPicSpr = tCar.pk;
			// Only levels 0 to 3 are mapped; any other level leaves the sprite name empty.
			switch(tCar.gaizhuangLevel){
				case 0 :
					gaizhuangLevel = "icon_G_0";
					break;
				case 1 :
					gaizhuangLevel = "icon_B_1";
					break;
				case 2 :
					gaizhuangLevel = "icon_P_2";
					break;
				case 3 :
					gaizhuangLevel = "icon_Y_3";
					break;
			}
			name = tCar.name;
		}
		
		carName.text = name;
		carGaiZhangLevel.spriteName = gaizhuangLevel;
		carPic.spriteName = carPicSpr;
		carGaiZhangLevel.MakePixelPerfect();
		carPic.MakePixelPerfect();
		// Places the name 30 units past the car picture's drawn width, then the level icon 10
		// units past the name. For example, a picture scale of 200 with relativeSize 1 puts the
		// name at 230; a name width of 120 then puts the icon at 360.
		float x = carPic.transform.localScale.x * carPic.relativeSize.x +30;
		carName.transform.localPosition = new Vector3(x,carName.transform.localPosition.y,carName.transform.localPosition.z);
		x+=carName.transform.localScale.x * carName.relativeSize.x+10;
		carGaiZhangLevel.transform.localPosition = new Vector3(x,carGaiZhangLevel.transform.localPosition.y,carGaiZhangLevel.transform.localPosition.z);
	}
	
	void setUser(){
		UserInfoModel userInfo = AppUserDataManager.curUserDataInfo().userModel;
		string userNameStr = string.Empty;
		if(userInfo == null){
			Debug.LogWarning("AppUserDataManager.curUserDataInfo ().userModel is null");
			userNameStr = "Test user";
		}else{
			userNameStr = userInfo.name;
		}
		
		userName.text = userNameStr;
		// The name's x position is the title's x scale plus 30; its y and z positions are kept.
		float x = userNameTitle.localScale.x + 30;
		userName.transform.localPosition = new Vector3(x,userName.transform.localPosition.y,userName.transform.localPosition.z);
	}
	
	void setFuJia(){
		CarModel tCar = AppUserDataManager.curUserDataInfo().curCarModel;
		string fuJiaHead = string.Empty;
		if(tCar != null){
			// The copilot is looked up by the car's id and pk; a missing car or copilot leaves the
			// head name empty.
			CopilotInfoModel fuJiaModel = AppUserDataManager.curUserCopilotList().getCopilotInfoByCarIdPk(tCar.id,tCar.pk);
			if(fuJiaModel != null){
				fuJiaHead = fuJiaModel.head;
			}
		}
		
		// An empty head name switches the sprite to the share atlas's "coach" image.
		if(fuJiaHead != string.Empty){
			fujiaHead.atlas = fujiaAtlas;
			fujiaHead.spriteName = fuJiaHead;
		}else{
			fujiaHead.atlas = gameShareAtlas;
			fujiaHead.spriteName = "coach";
		}
		fujiaHead.MakePixelPerfect();
		
	}
	
	public void backBtnOnClick(GameObject obj){
		// Clears both flags so another share can start; the result callback also comes through
		// here.
		isOnSnapShotImg = false;
		isOnSendImgIng = false;
		gameObject.SetActive(false);
	}
	
	void shareBtnOnClick(GameObject obj){
		
	}

	public void SendImgToWechatAction()
	{
		StartCoroutine(Snapshot());
	}
	
	IEnumerator Snapshot()
	{
		if(isOnSnapShotImg)
		{
			yield return 0;
		}
		isOnSnapShotImg = true;
		// Waits for the end of the frame so the card is fully drawn before ReadPixels copies the
		// screen.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		tex.ReadPixels( new Rect(0,0,width,height), 0, 0, true );
		tex.Apply();

		byte[] img = tex.EncodeToPNG();
		// The snapshot flag is cleared before the send, so a new capture can begin while the send
		// flag is still set.
		isOnSnapShotImg = false;
		SendToWechat(img);
	}
	
	void SendToWechat(byte[] sImg)
	{
		// Sends only when no send is pending and the image exists. The result delegate is
		// registered before the send so that the reply reaches sendShareImgToWeChatResult.
		if(isOnSendImgIng == false && sImg!=null)
		{
			isOnSendImgIng = true;
			GameDelegate.RegisterSendResultDelegate(new GameDelegate.WechatSendResultDelegate(sendShareImgToWeChatResult));
			GameDelegate.SendImageToWechat(sImg, sImg.Length,true);
		}
	}
	
	void sendShareImgToWeChatResult(string argResult)
	{
		// Both outcomes close the page in the same way; the result string only selects which
		// branch runs.
		if(argResult == "Success")
		{
			backBtnOnClick(null);
		}
		else
		{
			backBtnOnClick(null);
		}
	}

}
