/*
 * Fills a PK match result panel with both players' names, levels, scores, cars and win or lose
 * titles, plus the current user's gold and result titles, then shows the panel. show runs initData
 * on the server model and only then activates the GameObject, so the labels are filled before they
 * appear. The creator side uses the c-prefixed widgets and the joiner side the j-prefixed ones,
 * and the same steps run for each. Localized text comes from XMLTools keys under MenuSceneStr, and
 * each key is chosen by comparing player ids with winUserId.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompititionResultController : MonoBehaviour {
	
	public UISprite		cIcon;
	public UILabel		cUserTit;
	public UILabel 		cUserName;
	public UILabel		cUserLevel;
	public UILabel		cUserScore;
	public UILabel		cUserCarName;
	public UISprite 	cUserCarIcon;	
	public UISprite     cUserCarNameBg;

	public UISprite		jIcon;
	public UILabel		jUserTit;
	public UILabel 		jUserName;
	public UILabel		jUserLevel;
	public UILabel		jUserScore;
	public UILabel		jUserCarName;
	public UISprite 	jUserCarIcon;	
	public UISprite     jUserCarNameBg;
	
	public UILabel  	resultTit;
	public UILabel		goldTit;

	public List<CompititionUserInfoItem> ArryListUser;
	public int ListCount;
	/// <summary>
	/// Does nothing when model is null, so a panel shown with null keeps whatever text it held
	/// before.
	/// </summary>
	private void initData(MyReceiveFromServerModel model) {
		if(model == null)
			return;
		
        cUserName.text = model.createPkMatchUserName;
        cUserLevel.text = model.createPkMatchUserLevel.ToString();
        cUserScore.text = model.createPkMatchUserScore.ToString();
		float tempScaleX;
		string tempStr;
		// A car level above 1 adds a "+N" suffix with N = level - 1. For example, "GT" at level 3
		// becomes "GT+2", and the background width is 4 characters times the label's x scale, so a
		// scale of 20 gives 80. At level 1 or lower the plain name is widened by 1.5 instead, so
		// "GT" gives 2 × 20 × 1.5 = 60.
		if(model.createPkMatchUserCarLevel>1)
		{string tempLevel=(model.createPkMatchUserCarLevel-1).ToString();
			cUserCarName.text=model.createPkMatchUserCarName+"+"+tempLevel;
			tempScaleX=cUserCarName.text.Length*cUserCarName.transform.localScale.x;
		}
		else
		{
		    cUserCarName.text=model.createPkMatchUserCarName;
		    tempScaleX=cUserCarName.text.Length*cUserCarName.transform.localScale.x*1.5f;
		}
		cUserCarNameBg.transform.localScale=new Vector3(
		tempScaleX
		,cUserCarNameBg.transform.localScale.y,
		cUserCarNameBg.transform.localScale.z);
		// If the server's car key has no sprite in the atlas, the generic "vehicle_mini" sprite is
		// used instead.
		cUserCarIcon.spriteName = model.createPkMatchUserCarPK;
		if(cUserCarIcon.GetAtlasSprite()==null)
		{
			cUserCarIcon.spriteName="vehicle_mini";
		}
		cUserCarIcon.MakePixelPerfect();
		// Each side is marked as winner only when its own id equals winUserId, so when neither id
		// matches, both sides show the lost title and icon.
		if(model.winUserId == model.createPkMatchUserId) {
			tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchWinTit");
			cUserTit.text=tempStr;
			cIcon.spriteName="win_icon";
		}else {
			tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchLostTit");
			cUserTit.text=tempStr;
			cIcon.spriteName="lose_icon";
		}
		cIcon.MakePixelPerfect();
		
        jUserName.text = model.joinPkMatchUserName;
        jUserLevel.text = model.joinPkMatchUserLevel.ToString();
        jUserScore.text = model.joinPkMatchUserScore.ToString();
		if(model.joinPkMatchUserCarLevel>1)
		{string tempLevel=(model.joinPkMatchUserCarLevel-1).ToString();
			jUserCarName.text=model.joinPkMatchUserCarName+"+"+tempLevel;
			tempScaleX=jUserCarName.text.Length*jUserCarName.transform.localScale.x;
		}
		else
		{
		    jUserCarName.text=model.joinPkMatchUserCarName;
		    tempScaleX=jUserCarName.text.Length*jUserCarName.transform.localScale.x*1.5f;
		}
		jUserCarNameBg.transform.localScale=new Vector3(
		tempScaleX
		,jUserCarNameBg.transform.localScale.y,
		jUserCarNameBg.transform.localScale.z);

        jUserCarIcon.spriteName = model.joinPkMatchUserCarPK;
		if(jUserCarIcon.GetAtlasSprite()==null)
		{
			jUserCarIcon.spriteName="vehicle_mini";
		}
		jUserCarIcon.MakePixelPerfect();
        if(model.winUserId == model.joinPkMatchUserId) {
            tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchWinTit");
			jUserTit.text=tempStr;
			jIcon.spriteName="win_icon";
		}else {
			tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchLostTit");
			jUserTit.text=tempStr;
			jIcon.spriteName="lose_icon";
		}
		jIcon.MakePixelPerfect();
		// The gold and result titles depend on isUserWin, not on the id comparison above; any
		// value other than win or lost leaves both labels unchanged. matchGold is passed into the
		// {0} slot of the localized format string.
		if(model.isUserWin==CompititionResultType.win)
		{
           tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchWinResultGoldTit");
			goldTit.text=string.Format(tempStr,model.matchGold.ToString());;
			tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchWinResultTit");
			resultTit.text=tempStr;
		}else if(model.isUserWin==CompititionResultType.lost)
		{
			tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchLostResultGoldTit");
			goldTit.text=string.Format(tempStr,model.matchGold.ToString());;
			tempStr= XMLTools.ReadItemText("MenuSceneStr/PKMatchLostResultTit");
			resultTit.text=tempStr;
		}

	}
	
	/// <summary>
	/// Entry point for callers; the panel becomes visible only after initData has returned.
	/// </summary>
	public void show(MyReceiveFromServerModel model) {
		
		initData(model);
		this.gameObject.SetActive(true);
	}
	
	public void hide() {
		this.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Cancel and retry both only hide the panel.
	/// </summary>
	private void cancelBtnOnClick(GameObject obj) {
		hide();
	}
	
	private void retryBtnOnClick(GameObject obj) {
		hide();
	}
}
