/*
 * Groups the widget references for one player's result card into one Serializable class, so the
 * group can be set in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class CompititionUserInfoItem  {
	public UISprite cIcon;
	public UILabel cUserTit;
	public UILabel cUserName;
	public UILabel cUserLevel;
	public UILabel cUserScore;
	public UILabel cUserCarName;
	public UISprite cUserCarIcon;
	public UISprite cUserCarNameBg;
	
}
