/*
 * Receives clicks from arena and challenge list rows and opens the panel or dialog that fits the
 * match. OnArenaItemClick opens AcceptChallengePanel unless the match is finished.
 * OnMyChallengeItemClick sends revenge matches that are still in the Challenge state down the
 * arena path. Everything else goes to GetMyChallengeItemState, which shows the auto-finish dialog
 * or the results panel for finished matches and a wait or not-finished dialog for open ones. The
 * last clicked model is kept in m_Model, and each panel goes through
 * BaseStackSequences_Controller.DoShowObjectStatic before it is activated and filled.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ItemMessageController : MonoBehaviour 
{
	public AcceptChallengePanel			AcceptChallengePanel;
	public CreateChallengeMatchPanel	CreateChallengeMatchPanel;
	public ViewChallengeResultsPanel	ViewChallengeResultsPanel;
	public MCCDialogManagement			MCCDialogManagement_Wait;
	public MCCDialogManagement			MCCDialogManagement_NotFinish;
	public MCCDialogManagement_AutoFinish	MCCDialogManagement_AutoFinish;

	// MyModel
	CompititionMatchItemModel    m_Model;

	private void OnArenaItemClick(object vObject)
	{
		// The argument must be a CompititionMatchItemModel or null, since any other type throws on
		// the cast.
		this.m_Model = (CompititionMatchItemModel)vObject;
		if( this.m_Model == null)
		{
			Debug.LogError("Model is Null!!!");
			return;
		}
		// Finished matches cannot be accepted, so clicks on them do nothing.
		if(this.IsMatchEnd(this.m_Model))
			return;
		// 做动画
		BaseStackSequences_Controller.DoShowObjectStatic(this.AcceptChallengePanel.gameObject);
		this.AcceptChallengePanel.gameObject.SetActive(true);	
		this.AcceptChallengePanel.Show(this.m_Model, true);
	}

	private void OnMyChallengeItemClick(object vObject)
	{
		this.m_Model = (CompititionMatchItemModel)vObject;
		if( this.m_Model == null)
		{
			Debug.LogError("Model is Null!!!");
			return;
		}

		// 如果自己上次输了，就表示可以挑战某个人的时候
		BaseItem tmpBaseItem = new BaseItem();
		// A temporary BaseItem is created only for its model checks.
		if(tmpBaseItem.isRevengeMode(this.m_Model))
		{
			PKMatchSate      matchSate = tmpBaseItem.CheckState(this.m_Model);
			if(matchSate == PKMatchSate.Challenge)
			{
				// Passes the original object on, so OnArenaItemClick casts and stores it again and
				// also applies the finished check.
				this.OnArenaItemClick(vObject);
				return;
			}	
		}

		this.GetMyChallengeItemState(this.m_Model);
	}

	// Go to ArenaItem Judjement Function.
	private bool IsMatchEnd(CompititionMatchItemModel vModel)
	{
		// Only the exact text "1" counts as finished, so "0" or any other value means the match is
		// still open.
		if( !vModel.finish.Equals("1") )
		{
			return false;
		}
		return true;
	}

	private PKMatchState4Dialog GetCurrentMatchState(CompititionMatchItemModel vModel)
	{
		if(vModel == null)
		{
			return PKMatchState4Dialog.Error;
		}

		// WaitGameUser is the result when no rule below applies, for example a DefaultUser or
		// WeiChatFriends match with stat "0".
		PKMatchState4Dialog			rMatchState = PKMatchState4Dialog.WaitGameUser;
		PKMatchUserType				tmpUserType = this.GetPKMatchType(vModel);

		BaseItem					tmpBaseItem = new BaseItem();

		// user in wechat
		if(tmpUserType == PKMatchUserType.WeiChat)
		{
			// model is prepare
			if(vModel.stat.Equals("0"))
			{
				// Picks the AddIn variant while the other side has no user data yet.
				rMatchState = tmpBaseItem.isOtherSideUserDataNull(vModel)?PKMatchState4Dialog.WaitWeiCharAddIn:PKMatchState4Dialog.WaitWeiChar;
			}
		}
		
		// user in Game
		if(tmpUserType == PKMatchUserType.GamePlayer)
		{
			// model is Prepare
			if(vModel.stat.Equals("0"))
			{
				rMatchState = tmpBaseItem.isOtherSideUserDataNull(vModel)?PKMatchState4Dialog.WaitSomeOneAddIn:PKMatchState4Dialog.WaitGameUser;
			}
		}

		// Stat "1" overrides the type checks and gives UserNotFinish for every type, so type "2"
		// with stat "1" gives UserNotFinish rather than a WeiChar state.
		if(vModel.stat.Equals("1"))
		{
			rMatchState = PKMatchState4Dialog.UserNotFinish;
		}
		
		return rMatchState;
	}

	/* 获取我的挑战状态，根据状态获取对应的弹窗
	*/
	private void GetMyChallengeItemState(CompititionMatchItemModel vModel)
	{
		if(vModel == null)
		{
			Debug.LogError("[BaseItem][GetMyChallengeItemState_PicAndText] vModel is Null!!!");
			return ;
		}
		BaseItem		tmpBaseItem = new BaseItem();

		// Match Finish
		if(this.IsMatchEnd(vModel))
		{
			// If the opponent has no data or no score, the auto-finish dialog opens and is told
			// whether the current user won. Otherwise the full results panel opens.
			if(tmpBaseItem.isOtherSideUserDataNull(vModel)	||
				tmpBaseItem.isOtherSideUserScoreNull(vModel))
			{
				BaseStackSequences_Controller.DoShowObjectStatic(this.MCCDialogManagement_AutoFinish.gameObject);
				if(!this.MCCDialogManagement_AutoFinish.gameObject.activeSelf)
					this.MCCDialogManagement_AutoFinish.gameObject.SetActive(true);

				this.MCCDialogManagement_AutoFinish.ShowDialogAutoFinish(ref vModel, tmpBaseItem.IsCurrentUserWin(vModel));
				return ;
			}

			BaseStackSequences_Controller.DoShowObjectStatic(this.ViewChallengeResultsPanel.gameObject);
			this.ViewChallengeResultsPanel.gameObject.SetActive(true);
			this.ViewChallengeResultsPanel.Show(vModel);
			return ;
		}

		// Match NotFinish
		PKMatchState4Dialog		tmpMatchState = this.GetCurrentMatchState(vModel);

		// GetCurrentMatchState can return four wait states and UserNotFinish for a non-null model,
		// and each has a case here. Error arises only for null, which was ruled out above.
		switch(tmpMatchState)
		{
		case PKMatchState4Dialog.WaitGameUser:
		case PKMatchState4Dialog.WaitSomeOneAddIn:
		case PKMatchState4Dialog.WaitWeiChar:
		case PKMatchState4Dialog.WaitWeiCharAddIn:
			if(this.MCCDialogManagement_Wait == null)
			{
				Debug.LogError("[ItemMessageController][GetMyChallengeItemState] MCCDialogManagement_Wait is Null");
				return ;
			}

			BaseStackSequences_Controller.DoShowObjectStatic(this.MCCDialogManagement_Wait.gameObject);
			if(!this.MCCDialogManagement_Wait.gameObject.activeSelf)
				this.MCCDialogManagement_Wait.gameObject.SetActive(true);

			this.MCCDialogManagement_Wait.ShowDialog(tmpMatchState, vModel, false);
			break;


		case PKMatchState4Dialog.UserNotFinish:
			if(this.MCCDialogManagement_NotFinish == null)
			{
				Debug.LogError("[ItemMessageController][GetMyChallengeItemState] MCCDialogManagement_NotFinish is Null");
				return ;
			}
			
			BaseStackSequences_Controller.DoShowObjectStatic(this.MCCDialogManagement_NotFinish.gameObject);
			if(!this.MCCDialogManagement_NotFinish.gameObject.activeSelf)
				this.MCCDialogManagement_NotFinish.gameObject.SetActive(true);
			
			this.MCCDialogManagement_NotFinish.ShowDialog(tmpMatchState, vModel, false);
			break;

		default:
			return;
		}
			
		
	}

	private PKMatchUserType GetPKMatchType(CompititionMatchItemModel vModel)
	{
		// Unknown codes map to Error, which GetCurrentMatchState treats like DefaultUser:
		// WaitGameUser unless stat is "1".
		switch(vModel.type)
		{
		case "0":      return PKMatchUserType.DefaultUser;

		case "1":      return PKMatchUserType.GamePlayer;

		case "2":      return PKMatchUserType.WeiChat;

		case "3":      return PKMatchUserType.WeiChatFriends;

		default:       return PKMatchUserType.Error;
		}
	}

	private bool IsCreateUserEqualCurrentUser(CompititionMatchItemModel vModel)
	{
		// Compares the match creator's id with the current user's id from AppUserDataManager.
		if(vModel.createInfo.userId.Equals(this.GetCurrentID()))
		{
			return true;
		}
		return false;
	}

	private string GetCurrentID()
	{
		return AppUserDataManager.curUserDataInfo().userModel.id;
	} 
}
