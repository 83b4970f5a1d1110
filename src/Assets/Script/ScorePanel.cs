/*
 * Shows a match's reward amount in a label and picks a gold or gem icon for it.
 */
using UnityEngine;

public class ScorePanel : MonoBehaviour {
	public UILabel	Score;
	public string	CurrentUserID;
	public UISprite Gold;
	public string GoldPicName;
	public string GemPicName;

	public void InitDataScorePanel(object vmod)
	{
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		CompititionMatchItemModel vModel = (CompititionMatchItemModel)vmod;
		CurrentUserID = AppUserDataManager.curUserDataInfo().userId;
		// Each branch sets the same text from GetGold.
		if(vModel.winUserId.Equals(string.Empty))
		{
			
			Score.text = GetGold(vModel);
		}else if(CurrentUserID.Equals(vModel.winUserId) 
		         &&CurrentUserID.Equals(vModel.createInfo.userId))
		{
			
			Score.text = GetGold(vModel);
		}else
		{
			Score.text = GetGold(vModel);
		}
		CheckGoldPic(vModel);
	}
	private void CheckGoldPic(CompititionMatchItemModel vModel)
	{
		// A non-zero gem selects the gem icon even when GetGold has shown the gold amount.
		if(vModel.gem != 0)
			Gold.spriteName = GemPicName;
		else
			Gold.spriteName = GoldPicName;
	}

	/// <summary>
	/// Gold is used when it is non-zero, then gem; when both are zero the label text is set to
	/// null.
	/// </summary>
	private string GetGold(CompititionMatchItemModel vModel)
	{
		if(vModel.gold != 0)
			return vModel.gold.ToString();
		if(vModel.gem != 0)
			return vModel.gem.ToString();
		return null;
	}



}
