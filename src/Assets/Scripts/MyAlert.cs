/*
 * Sets up one alert prefab instance in one of four looks, chosen by styleIndex. Style 0 shows a
 * bare body with everything hidden. Style 1 shows an animated loading indicator. Style 2 shows a
 * fixed two-button panel with the fail title. Style 3 shows a notice with a title, a body and one
 * or two buttons. init switches child objects and the loading scale tween and spin together, so
 * whenever the loading objects are hidden their animations are turned off too. Button handlers sit
 * in two public delegates, and each is cleared after it fires. Remove rewinds the loading
 * animation for the next show.
 */
using UnityEngine;

public class MyAlert : MonoBehaviour {
	//alert 2 component:	
	public UISprite blackBg;
	public GameObject mBody;//主体
	public GameObject mLoad;
		public GameObject mLoadFg;
		
	public UISprite failTitle;//失败标题
	public GameObject bg;//中间主要背景
		public UILabel mContent;//内容
		public UILabel mTitle;
	public GameObject leftBtn;
	public GameObject rightBtn;
		public UISprite leftBtnTit;
		public UISprite rightBtnTit;

	/// <summary>
	/// Called by leftBtnOnClick. Because it is nulled after firing, it has to be assigned again
	/// before each show.
	/// </summary>
	public MyTools.btnActionDelegate onLeftBtnActionEvent;
	public MyTools.btnActionDelegate onRightBtnActionEvent;
	
	/// <summary>
	/// A styleIndex other than 0 to 3 leaves every child as it was. msgTit is read only by style 3.
	/// </summary>
	public void init(string strContent,int styleIndex,int btnCount,string[] btnTits,string msgTit=""){
		if(styleIndex==1){//正在加载
			mBody.SetActive(true);
			bg.SetActive(false);
			failTitle.gameObject.SetActive(false);
			
			// Styles 0 and 1 hide the dimming background. Styles 2 and 3 leave it as
			// ShowAlertBlackBg last set it.
			blackBg.enabled=false;
			
			mLoad.SetActive(true);
			mLoadFg.gameObject.SetActive(true);
				// Only this branch enables the scale tween and spin. Every other branch, and
				// Remove, disables them.
				mLoad.GetComponent<TweenScale>().enabled=true;
				mLoadFg.GetComponent<Spin>().enabled=true;
			leftBtn.gameObject.SetActive(false);
			rightBtn.gameObject.SetActive(false);
				mContent.gameObject.SetActive(false);
				mTitle.gameObject.SetActive(false);
		}else if(styleIndex==2){//联网设置
			mBody.SetActive(true);
			bg.SetActive(true);
			failTitle.gameObject.SetActive(true);
			mLoad.GetComponent<TweenScale>().enabled=false;
			mLoadFg.GetComponent<Spin>().enabled=false;
			mLoad.SetActive(false);
			mLoadFg.gameObject.SetActive(false);
			leftBtn.gameObject.SetActive(true);
			rightBtn.gameObject.SetActive(true);
				mContent.gameObject.SetActive(false);
				mTitle.gameObject.SetActive(false);
		}else if(styleIndex==3){//consequence
			
		
			// In this style the body root is hidden and the notice is shown under bg instead.
			mBody.SetActive(false);
			failTitle.gameObject.SetActive(false);
			
			mLoad.GetComponent<TweenScale>().enabled=false;
			mLoadFg.GetComponent<Spin>().enabled=false;
			mLoad.SetActive(false);
			mLoadFg.gameObject.SetActive(false);
			
			//custom notice
			bg.SetActive(true);
			string str=string.Empty;
			// A known key replaces both the title and the body with texts from the text file and
			// ignores strContent; for example, "no_gem" reads the no-gem title and tips entries.
			// Any other non-empty msgTit becomes the literal title, with strContent as the body.
			if(msgTit!=null && msgTit!=string.Empty){
				
				if(msgTit == "no_gold"){
					str = XMLTools.ReadItemText("MenuSceneStr/AlertMsgNoGoldTit");
					mContent.text=XMLTools.ReadItemText("MenuSceneStr/BuyWhenNoGoldTipsStr");
				}else if(msgTit=="no_gem"){
					str = XMLTools.ReadItemText("MenuSceneStr/AlertMsgNoGemTit");
					mContent.text=XMLTools.ReadItemText("MenuSceneStr/BuyWhenNoGemTipsStr");
				}else if(msgTit=="no_carparts"){
					str = XMLTools.ReadItemText("MenuSceneStr/AlertMsgNoPartsTit");
					mContent.text=XMLTools.ReadItemText("MenuSceneStr/UpdateCarNoCarPartsTips");
				}else if(msgTit=="no_tili"){
					str = XMLTools.ReadItemText ("MenuSceneStr/AlertMsgNoTiliTit");
					mContent.text = XMLTools.ReadItemText ("MenuSceneStr/EnterFubenWhenNoTiliTipsStr");
				}else{
					str=msgTit;
					mContent.text=strContent;
				}
				
				mTitle.text=str;
			}else{
				// A null or empty msgTit falls back to the generic fail title from the text file.
				str = XMLTools.ReadItemText("MenuSceneStr/AlertMsgFailTit");
				mTitle.text=str;
				mContent.text=strContent;
			}
			// When relativeSize.y is above 1, the text is anchored at the top-left corner;
			// otherwise it is anchored at top centre.
			if(mContent.relativeSize.y > 1f){
				mContent.pivot= UIWidget.Pivot.TopLeft;
			}else{
				mContent.pivot= UIWidget.Pivot.Top;
			}
			
			
				mContent.gameObject.SetActive(true);
				mTitle.gameObject.SetActive(true);
			
			// With two buttons, the left one goes to x = 116 and the right one to x = -116, each
			// keeping its y and z. Any other count shows only the left button, centred at x = 0,
			// so a count of 0 behaves like 1.
			if(btnCount==2){
				leftBtn.gameObject.SetActive(true);
				rightBtn.gameObject.SetActive(true);
				leftBtn.gameObject.transform.localPosition=new Vector3(116f,leftBtn.gameObject.transform.localPosition.y,leftBtn.gameObject.transform.localPosition.z);
				rightBtn.gameObject.transform.localPosition=new Vector3(-116f,rightBtn.gameObject.transform.localPosition.y,rightBtn.gameObject.transform.localPosition.z);
			

			}else if(btnCount==1){
				leftBtn.gameObject.SetActive(true);
				rightBtn.gameObject.SetActive(false);
				leftBtn.gameObject.transform.localPosition=new Vector3(0f,leftBtn.gameObject.transform.localPosition.y,leftBtn.gameObject.transform.localPosition.z);

			}else{
				leftBtn.gameObject.SetActive(true);
				rightBtn.gameObject.SetActive(false);
				leftBtn.gameObject.transform.localPosition=new Vector3(0f,leftBtn.gameObject.transform.localPosition.y,leftBtn.gameObject.transform.localPosition.z);
			}
			// With two or more titles, index 0 "Ok" gives OT_CN_queren and anything else gives
			// OT_CN_again. Index 1 "Cancel" gives OT_CN_delet and anything else gives OT_CN_quit.
			// A single title sets only the left sprite. A null or empty array gives OT_CN_again
			// and OT_CN_quit.
			if(btnTits!=null){
				if(btnTits.Length>1){
					if(btnTits[0]=="Ok"){
						leftBtnTit.spriteName="OT_CN_queren";
					}else{
						leftBtnTit.spriteName="OT_CN_again";
					}
					if(btnTits[1]=="Exit"){
						rightBtnTit.spriteName="OT_CN_quit";
					}else if(btnTits[1]=="Cancel"){
						rightBtnTit.spriteName="OT_CN_delet";
					}else{
						rightBtnTit.spriteName="OT_CN_quit";
					}
				}else if(btnTits.Length == 1){
					if(btnTits[0]=="Ok"){
						leftBtnTit.spriteName="OT_CN_queren";
					}else if(btnTits[0]=="Retry"){
						leftBtnTit.spriteName="OT_CN_again";
					}else if(btnTits[0]=="Exit"){
						leftBtnTit.spriteName="OT_CN_quit";
					}else if(btnTits[0]=="Cancel"){
						leftBtnTit.spriteName="OT_CN_delet";
					}else{
						leftBtnTit.spriteName="OT_CN_queren";
					}
				}else{
					leftBtnTit.spriteName="OT_CN_again";
					rightBtnTit.spriteName="OT_CN_quit";
				}
			}else{
				leftBtnTit.spriteName="OT_CN_again";
				rightBtnTit.spriteName="OT_CN_quit";
			}

			// The sprite names were just changed, so both caption sprites are resized to the
			// native pixel size of their new sprite.
			leftBtnTit.MakePixelPerfect();
			rightBtnTit.MakePixelPerfect();
		}else if(styleIndex==0){
			mBody.SetActive(true);
			bg.SetActive(false);
			failTitle.gameObject.SetActive(false);
			
			blackBg.enabled=false;
			
			mLoad.SetActive(false);
			mLoadFg.gameObject.SetActive(false);
			mLoad.GetComponent<TweenScale>().enabled=false;
			mLoadFg.GetComponent<Spin>().enabled=false;
			leftBtn.gameObject.SetActive(false);
			rightBtn.gameObject.SetActive(false);
				mContent.gameObject.SetActive(false);
				mTitle.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// The clicked object passed in is ignored. The handler is cleared after one call, so another
	/// click does nothing until a new handler is assigned.
	/// </summary>
	private void leftBtnOnClick(GameObject obj){
		if(onLeftBtnActionEvent!=null){
			onLeftBtnActionEvent();
			onLeftBtnActionEvent=null;
		}
	}
	private void rightBtnOnClick(GameObject obj){
		if(onRightBtnActionEvent!=null){
			onRightBtnActionEvent();
			onRightBtnActionEvent=null;
		}
	}
	public void Remove(){
		// Rewinds the scale tween and sets both the current scale and the tween's start value to
		// zero, so the next style 1 show grows from nothing.
		mLoad.GetComponent<TweenScale>().Reset();
		mLoad.transform.localScale=Vector3.zero;
		mLoad.GetComponent<TweenScale>().from=Vector3.zero;
		
		mLoad.GetComponent<TweenScale>().enabled=false;
		mLoadFg.GetComponent<Spin>().enabled=false;
	}
	public void ShowAlertBlackBg(bool isShow){
		blackBg.enabled=isShow;
	}
}
