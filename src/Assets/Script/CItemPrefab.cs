using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


/// <summary>
/// Fills this prefab's labels and sprites from a model. CitemPrefab_Logic keys ArrayLabel entries
/// first, then ArraySprite, and writes the unpacked strings by key, so the inspector order must
/// match the order in which the unpacking method adds strings.
/// </summary>
public class CItemPrefab : MonoBehaviour 
{
	//ITem Data
	public int ArrayLabelCount;
	public List<CItemLabel> ArrayLabel;
	public int ArraySpriteCount;
	public List<CItemSprite> ArraySprite;

	private int m_Key;
	private ArrayList m_Array;
	private Hashtable m_ArrayTable;
	private int m_hastTableCount;
	private CompititionMatchItemModel m_Model;
	public CompititionMatchItemModel GetModel
	{
		set
		{
			m_Model = value;
		}
		get{return m_Model;}
	}
	private bool isDebug;
	//logic
	private CitemPrefab_Logic m_logic = new CitemPrefab_Logic();
	//1.UnPackingModel
	private CyvobexCarGameUnpacking_Logic mUnpacking = new CyvobexCarGameUnpacking_Logic();

	public UIController m_UIController;


	//------------------------------------Arena
	public CompititionResultInterface	ComResultUI;//if null,don't use the Arena Panel
	//------------------------------------MyChallenege
	bool isMyChallenge;
	TimerController mTimeController;
	public UISprite CurrentFlagSprite;
	public UILabel  CurrentUserScore;
	public UISprite RivalFlagSprite;
	public UILabel RivalUserScore;
	public string WinIcon;
	public string LostIcon;

	//------------------------------------gold or gem
	public UISprite ArenaItemGoldSprite;
	public string ArenaItemGoldIcon;
	public string ArenaItemGemIcon;

	//------------------------------------for MyChallenge
	public UISprite MyChallenegeItemStateBackGround;
	public UISprite MyChallenegeItemGoldPic;
	public string 	GreenStateString;
	public string 	PinkStateString;
	public string 	BlueStateString;

	/// <summary>
	/// Init This Prefab Object.
	/// </summary>
	/// <param name="vmodel">CompititionMatchItemModel.</param>
	public void InitDataArenaItem(object vmodel, CompititionResultInterface vCom)
	{
		//1.Init Data fromm component's array and key
		m_logic.InitCitemPrefab(ref ArrayLabel,ref ArraySprite);
		//2. Unpacking model and transform the vector and assignment the value
		m_Model = (CompititionMatchItemModel)vmodel;

		// SetAndInitArena yields 5 strings, so ArrayLabel plus ArraySprite may hold at most 5
		// entries. The unpacker's list is never cleared and values are read from index 0, so only
		// the first Init call on this instance decides what is shown.
		List<string> vUnpacking = mUnpacking.SetAndInitArena(ref m_Key,vmodel);
		ComResultUI = vCom;
		m_logic.AssignmentValue(ref vUnpacking);
		//3.set the icon gold or gem.
		if(m_Model.gem == 0)
			ArenaItemGoldSprite.spriteName = ArenaItemGoldIcon;
		else
			ArenaItemGoldSprite.spriteName = ArenaItemGemIcon;

		//4. Set the Click Event REF:CompititionMainContentManager's UpdateDataSucess()
		UIButtonMessage msgInfo = gameObject.GetComponent<UIButtonMessage>();
		// OnItemClick is private and is reached by name through SendMessage, so renaming it means
		// updating this string.
		msgInfo.target = gameObject;
		msgInfo.functionName = "OnItemClick";
	}

	//ArenaItem Click Event
	private void OnItemClick()
	{
		// The model is handed to ComResultUI on every tab. Only tab 0 with finish equal to "0"
		// opens the Challenge panel.
		int index = NotificationButtonInterface.GetTabIndex();
		if(ComResultUI != null)
			ComResultUI.m_Model = m_Model;
		if(index == 0)
		{
			//Arena
			if(ComResultUI == null)
				return;
			if(m_Model.finish.Equals("0"))
				ComResultUI.show(CompititionPanelResultType.Challenge);//Open joiner UI
		}
	}

	/// <summary>
	/// Init This Prefab Object.
	/// </summary>
	/// <param name="vmodel">CompititionMatchItemModel.</param>
	public void InitDataMyChallengeItem(object vmodel, CompititionResultInterface vCom)
	{
		//1.Init Data fromm component's array and key
		m_logic.InitCitemPrefab(ref ArrayLabel,ref ArraySprite);
		//2. Unpacking model and transform the vector and assignment the value
		m_Model = (CompititionMatchItemModel)vmodel;
		// Only 3 strings here, so the labels and sprites must total at most 3.
		List<string> vUnpacking = mUnpacking.SetAndInitMyChallenge(ref m_Key,vmodel);
		ComResultUI = vCom;
		m_logic.AssignmentValue(ref vUnpacking);

		//3. Compere time.
		mTimeController = gameObject.GetComponent<TimerController>();
		// Without a TimerController the row keeps the labels already written, but it gets no icon,
		// state color or click handler.
		if(mTimeController == null)
		{
			Debug.LogError("TimerController is Null");
			return;
		}
		mTimeController.Duration = 1;
		mTimeController.StartTime = 300;

		// ItemType is read right after these calls and again on click, so they must run first.
		mTimeController.StartSetState(m_Model);

		mTimeController.StartToCalculateTime(m_Model);
		//4.set the icon gold or gem.
		if(m_Model.gem == 0)
			MyChallenegeItemGoldPic.spriteName = ArenaItemGoldIcon;
		else
			MyChallenegeItemGoldPic.spriteName = ArenaItemGemIcon;
		//5.Set MyChallengeItem state color
		switch(mTimeController.ItemType)
		{
		// Close and JoinerContinue leave the background sprite as the prefab has it.
		case MyChallengeItemType.Finish:
			MyChallenegeItemStateBackGround.spriteName = BlueStateString;
			break;
		case MyChallengeItemType.Wait:
			MyChallenegeItemStateBackGround.spriteName = GreenStateString;
			break;
		case MyChallengeItemType.CreaterContinue:
			MyChallenegeItemStateBackGround.spriteName = PinkStateString;
			break;
		default:
			break;

		}
		//6. Set the Click Event REF:CompititionMainContentManager's UpdateDataSucess()
		UIButtonMessage msgInfo = gameObject.GetComponent<UIButtonMessage>();
		msgInfo.target = gameObject;
		msgInfo.functionName = "OnMyChallengeItemClick";
	}

	//MyChallengeItemType Click Event
	private void OnMyChallengeItemClick()
	{
		Debug.Log ("[CItemPrefab][OnMyChallengeItemClick] is Into");
		// ComResultUI and mTimeController are used unchecked. This handler is wired only at the
		// end of InitDataMyChallengeItem, after mTimeController was found.
		ComResultUI.m_Model = m_Model;
		string curUserId = AppUserDataManager.curUserId;
		string creater = m_Model.createInfo.userId;
		switch(mTimeController.ItemType)
		{
		case MyChallengeItemType.Close:
		case MyChallengeItemType.Finish:
			ComResultUI.show(CompititionPanelResultType.ViewResults);
			break;
		// The creator may only continue in CreaterContinue. In JoinerContinue and Wait the creator
		// gets nothing, and anyone else opens Challenge.
		case MyChallengeItemType.CreaterContinue:
			if(curUserId.Equals(creater))
				ComResultUI.show(CompititionPanelResultType.CreateChallenge);
			break;

		case MyChallengeItemType.JoinerContinue:
			if(curUserId.Equals(creater))
				return;
			ComResultUI.show(CompititionPanelResultType.Challenge);
			break;
		case MyChallengeItemType.Wait:
			if(curUserId.Equals(creater))
				return;
			ComResultUI.show(CompititionPanelResultType.Challenge);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Init the Car Info.
	/// </summary>
	public void InitDataCarInfo()
	{
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		//1.Init Data fromm component's array and key
		m_logic.InitCitemPrefab(ref ArrayLabel,ref ArraySprite);
		//2. Unpacking model and transform the vector and assignment the value
		CarModel vCarModel= AppUserDataManager.curUserDataInfo().curCarModel;
		// Six strings: car name, maxSpeed, attack, hp, defense, pk.
		List<string> vUnpacking = mUnpacking.SetAndInitCarInfo(ref m_Key,vCarModel);
		m_logic.AssignmentValue(ref vUnpacking);
	}
	/// <summary>
	/// Inits the data car PK info.
	/// </summary>
	/// <param name="vmodel">Vmodel.</param>
	public void InitDataCarPKInfo(object vmodel)
	{
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		//1.Init Data fromm component's array and key
		m_logic.InitCitemPrefab(ref ArrayLabel,ref ArraySprite);
		//2. Unpacking model and transform the vector and assignment the value
		bool isLookResult = false;
		// isLookResult comes back true only when a joiner car exists and finish is not "0".
		List<string> vUnpacking = mUnpacking.SetAndInitCarPKinfo(ref m_Key,vmodel,ref isLookResult);
		//3.Init Score lable
		CompititionMatchItemModel vModel = (CompititionMatchItemModel)vmodel;
		string sScore = XMLTools.ReadItemText("MenuSceneStr/Get");
		// There is no separator: the "MenuSceneStr/Get" text is followed directly by the score
		// digits.
		string vCurrentScore = string.Format ("{0}{1}",sScore,vModel.createInfo.userScore.ToString());
		CurrentUserScore.text = vCurrentScore;

		//3.Init flag and Rival score
		if(isLookResult )
		{
			// Only CurrentFlagSprite's state is checked, because both flags are activated together
			// and hidden together below.
			if(!CurrentFlagSprite.gameObject.activeSelf)
			{
				CurrentFlagSprite.gameObject.SetActive(true);
				RivalFlagSprite.gameObject.SetActive(true);
			}
			if( !RivalUserScore.gameObject.activeSelf)
			{
				RivalUserScore.gameObject.SetActive(true);
			}
			//4. Set Rival.Score
			string vRivalScore = string.Format ("{0}{1}",sScore,vModel.joinInfo.userScore.ToString());
			RivalUserScore.text = vRivalScore;
			//5. Set Win or Lost flag Picture
			if(vModel.createInfo.userId.Equals(vModel.winUserId))
			{
				// Any winUserId other than the creator's, including an empty one, shows the
				// creator as lost.
				CurrentFlagSprite.spriteName = WinIcon;
				RivalFlagSprite.spriteName = LostIcon;
			}
			else
			{
				CurrentFlagSprite.spriteName = LostIcon;
				RivalFlagSprite.spriteName = WinIcon;
			}
		}
		else
		{
			CurrentFlagSprite.gameObject.SetActive(false);
			RivalFlagSprite.gameObject.SetActive(false);
			RivalUserScore.gameObject.SetActive(false);
		}
		m_logic.AssignmentValue(ref vUnpacking);
	}



}
