/*
 * Holds a server match model and writes the creator's details into a CompititionUserInfoItem
 * widget group. It builds text keys from format templates such as "MenuSceneStr/PKMatch{0}Tit"
 * filled with "Win" or "Lost". MatchUserInfo must be set before the private fill methods run,
 * because they read _MatchUserInfo directly.
 */
using UnityEngine;
using LitJson;

public class CompititionResultLogicController {
	private MyReceiveFromServerModel _MatchUserInfo;
	private string m_spriteName="vehicle_mini";
	private string m_XMLReadString="MenuSceneStr/PKMatch{0}Tit";
	private string m_XMLReadWLGold= "MenuSceneStr/PKMatch{0}ResultGoldTit";
	private string m_XMLReadWLTit= "MenuSceneStr/PKMatch{0}ResultTit";
	public CompititionResultLogicController()
	{
		
	}
	
	public MyReceiveFromServerModel MatchUserInfo
	{set{_MatchUserInfo=value;}
	 get{return _MatchUserInfo;
		}
	}
	
	public void InitUserData(CompititionUserType vType,ref CompititionUserInfoItem vUser)
	{
	
	}
	
	/// <summary>
	/// Returns early while no match model is set. Otherwise it fills name, level and score, appends
	/// the car level suffix, and then sets the title and icon through _ReadXML.
	/// </summary>
	private void _SetCompititionCreateUserInfo(ref CompititionUserInfoItem vUser,ref UILabel vgoldTit)
	{
		if(_MatchUserInfo==null)
			return;
        vUser.cUserName.text = _MatchUserInfo.createPkMatchUserName;
        vUser.cUserLevel.text = _MatchUserInfo.createPkMatchUserLevel.ToString();
        vUser.cUserScore.text = _MatchUserInfo.createPkMatchUserScore.ToString();
		vUser.cUserCarName.text=_MatchUserInfo.createPkMatchUserCarName+_SetCarPicInfo(_MatchUserInfo.createPkMatchUserCarLevel);
		// The background width here always uses the 1.5 factor, whether or not a "+N" suffix was
		// added.
		vUser.cUserCarNameBg.transform.localScale=new Vector3(vUser.cUserCarName.text.Length*vUser.cUserCarName.transform.localScale.x*1.5f,
		vUser.cUserCarNameBg.transform.localScale.y,
		vUser.cUserCarNameBg.transform.localScale.z);
		_ReadXML(vUser.cUserTit,vUser.cIcon,vgoldTit);
	}
	
	private void _SetCompititionDownUserInfo(ref CompititionUserInfoItem vUser)
	{
	
	}
	
	/// <summary>
	/// Converts a car level into a display suffix. Level 3 gives "+2", and levels 1 and lower give
	/// an empty string.
	/// </summary>
	private string _SetCarPicInfo(int vCarlevel)
	{
		vCarlevel-=1;
		try
		{
		if(vCarlevel>0)
		{
		return string.Format("+{0}",vCarlevel.ToString());
		}
		}catch(System.Exception e)
		{
			Debug.LogError("_SetCarPicInfo Error"+e.ToString());
		}
		return string.Empty;
	}

	/// <summary>
	/// Sets the sprite name on vsprite. If the atlas has no sprite under that name, it writes the
	/// default vehicle sprite name into vUser.cUserCarIcon and then resizes vsprite.
	/// </summary>
	private void _SetIcon(ref CompititionUserInfoItem vUser,UISprite vsprite,string vSpriteName)
	{
		vsprite.spriteName=vSpriteName;
		if(vsprite.GetAtlasSprite()==null)
		{
			vUser.cUserCarIcon.spriteName=m_spriteName;
		}
		vsprite.MakePixelPerfect();
	}
	

	

	
	/// <summary>
	/// The outcome is judged from the creator's id only. A win reads the "PKMatchWinTit" key and
	/// sets the "win_icon" sprite, and a loss uses "Lost", which gives "lost_icon".
	/// </summary>
	private void _ReadXML(UILabel vUseTit,UISprite vIcon,UILabel vgoldTit)
	{
		string tempStr=string.Empty;
		string iconStr=string.Empty;
		if(_MatchUserInfo.winUserId==_MatchUserInfo.createPkMatchUserId)
		{
			iconStr=XMLTools.ReadItemText(string.Format(m_XMLReadString,"Win"));
			tempStr="Win".ToLower();
		}else
		{
			iconStr=XMLTools.ReadItemText(string.Format(m_XMLReadString,"Lost"));
			tempStr="Lost".ToLower();
		}

		vUseTit.text=iconStr;
		vIcon.spriteName=string.Format("{0}_icon",tempStr);
		vIcon.MakePixelPerfect();
	}
}
