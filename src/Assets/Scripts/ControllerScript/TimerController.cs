/*
 * Drives one challenge-match row. StartSetState turns the match model's finish and stat strings
 * into an ItemType and a localized status label. StartToCalculateTime either starts a repeating
 * countdown shown in LabelCurrentTime or, for a finished match, shows the gold or gem won or lost.
 * The countdown runs through InvokeRepeating on StartCalculateTime, which lowers StartTime by
 * Duration on each tick and cancels itself when the shown value reaches -1. StartTime and Duration
 * are used with whatever values they hold when the countdown starts.
 */
using UnityEngine;

public class TimerController : MonoBehaviour
{
    public float StartTime;
    public float Duration;
    public float CurrentTime;
    public UILabel LabelCurrentTime;
    public UILabel LabelCurrentState;
	private MyChallengeItemType ItemResult;
	public MyChallengeItemType ItemType
	{
		get { return ItemResult; }
		set { ItemResult = value;}
	}
    private void Start()
    {

    }
    /********************************************************************************
    * Method:StartToCalculateTime                                                  *
    * Date:4.13.2015                                                                 *
    * Description:开始计时                                                           *
    /*******************************************************************************/
    public void StartToCalculateTime(CompititionMatchItemModel vModel)
    {
        bool IsFinish = CurrentItemState(vModel);
        if (!IsFinish)
        {
            // The first tick runs at once, then once every Duration seconds, until
            // StartCalculateTime cancels the repeat.
            InvokeRepeating("StartCalculateTime", 0, Duration);
        }
        else
        {
            string CreatorId = vModel.createInfo.userId;
            string CurrentUserId = AppUserDataManager.curUserId;
            // The sign shows whether the current user won. Gold is shown when it is nonzero,
            // otherwise gem: with gold 0 and gem 5, the winner sees "+5" and anyone else sees
            // "-5".
            if (CurrentUserId.Equals(vModel.winUserId))
            {
                if (vModel.gold != 0)
                {
                    LabelCurrentTime.text = string.Format("+{0}", vModel.gold.ToString());
                }
                else
                {
                    LabelCurrentTime.text = string.Format("+{0}", vModel.gem.ToString());
                }
            }
            else
            {
                if (vModel.gold != 0)
                {
                    LabelCurrentTime.text = string.Format("-{0}", vModel.gold.ToString());
                }
                else
                {
                    LabelCurrentTime.text = string.Format("-{0}", vModel.gem.ToString());
                }
            }
        }
    }
    /********************************************************************************
    * Method:StartSetState                                                  *
    * Date:4.14.2015                                                                 *
    * Description:设置目前是否需要继续                                                *
    /*******************************************************************************/
    public void StartSetState(CompititionMatchItemModel vModel)
    {
        string CreatorId = vModel.createInfo.userId;
        string CurrentUserId = AppUserDataManager.curUserId;
        // A finished match takes priority, and the win or lose title depends only on winUserId,
        // not on who created the match.
        if (vModel.finish.Equals("1"))
        {
            ItemResult = MyChallengeItemType.Finish;
            if (CurrentUserId.Equals(vModel.winUserId))
            {
                LabelCurrentState.text = XMLTools.ReadItemText("MenuSceneStr/PKMatchWinTit");
            }
            else
            {
                LabelCurrentState.text = XMLTools.ReadItemText("MenuSceneStr/PKMatchLoseTit");
            }
        }
        else
        {
            // Open matches are split by role. The creator sees stat "1" as continue and "2" as
            // wait; other users see only stat "3" as continue. Any other combination leaves
            // ItemResult and the label unchanged.
            if (CurrentUserId.Equals(CreatorId))
            {
                if (vModel.stat.Equals("1"))
                {
                    ItemResult = MyChallengeItemType.CreaterContinue;
                    LabelCurrentState.text = XMLTools.ReadItemText("MenuSceneStr/CreateContinue");
                }
                if (vModel.stat.Equals("2"))
                {
                    ItemResult = MyChallengeItemType.Wait;
                    LabelCurrentState.text = XMLTools.ReadItemText("MenuSceneStr/Wait");
                }
            }
            else
            {
                if (vModel.stat.Equals("3"))
                {
                    ItemResult = MyChallengeItemType.JoinerContinue;
                    LabelCurrentState.text = XMLTools.ReadItemText("MenuSceneStr/JoinContinue");
                }
            }
        }
    }
    /********************************************************************************
    * Method:StartCalculateTime                                                  *
    * Date:4.13.2015                                                                 *
    * Description:开始倒数计时                                                        *
    /*******************************************************************************/
    private void StartCalculateTime()
    {
        // Each tick subtracts Duration. For example, StartTime 3 with Duration 1 shows 2, 1 and 0,
        // then the value -1 stops the repeat and the label displays 0.
        StartTime = StartTime - Duration;
        CurrentTime = StartTime;
        string ShowCurrentStartTime = CurrentTime.ToString();
        // The stop test compares the value's text form, so the repeat ends only on a tick whose
        // value prints exactly as -1.
        if (ShowCurrentStartTime.Equals("-1"))
        {
            //取消Incoke的调用
            CancelInvoke("StartCalculateTime");
            //显示当前计时器为0;
            LabelCurrentTime.text = "0";
        }
        else
        {
            LabelCurrentTime.text = ShowCurrentStartTime;
        }
    }
	/********************************************************************************
	* Method:CurrentItemState                                                        *
	* Date:4.16.2015                                                                 *
	* Description:获取目前按钮的状态                                                  *
	/*******************************************************************************/
	private bool CurrentItemState(CompititionMatchItemModel vModel)
	{
		// Only the exact string "1" means finished; any other value means the match is still
		// running.
		if (vModel.finish.Equals("1"))
		{
			return true;
		}
		return false;
	}
}
