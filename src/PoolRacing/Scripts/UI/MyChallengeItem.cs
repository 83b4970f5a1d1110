/*
 * Shows one of the current user's own challenges as a list row and passes clicks on it along.
 * InitMyChallengeItem stores the model, resets its state, and fills in both scores, the opponent's
 * name, car and modify level, the state tag and the bonus. OnItemClick sends the stored model by
 * name to the object tagged MessageCenter, but only while ErrorCount equals -1. Each failed init
 * step adds one to ErrorCount, which blocks the click.
 */
using UnityEngine;

public class MyChallengeItem : BaseItem 
{
	public UILabel		Name;
	public UILabel		TaScore;
	public UILabel		MyScore;
	public UILabel		Bonus;
	public UISprite		CarPic;
	public UISprite		CarModifyLevel;
	public UISprite		BonusPic;
	public UISprite		StateSprite;
	public UILabel		StateLabel;
	[HideInInspector]
	public GameObject			CallBackObject;
	public string				CallBackFunction;
	private CompititionMatchItemModel		m_Model;

	public CompititionMatchItemModel Model
	{
		get
		{
			return this.m_Model;
		}
		set
		{
			this.m_Model = value;
		}
	}

	public void InitMyChallengeItem(CompititionMatchItemModel vModel)
	{
		this.CallBackObject = GameObject.FindGameObjectWithTag("MessageCenter");
		if( vModel == null)
		{
			Debug.LogError("[InitArenaItem] Model is Null!!!");
			this.ErrorCount ++;
			return;
		}

		this.m_Model = vModel;

		// Passes the stored field by reference, so the reset can change m_Model before OnItemClick
		// sends it, while the fills below read the vModel argument.
		this.ReSetModelState(ref this.m_Model);

		// Score  
		_baseFunction_SetLabelText(ref this.MyScore, string.Format( XMLTools.ReadItemText(this.XMLPath_MyScore), this.GetMyGrades(vModel)));
		_baseFunction_SetLabelText(ref this.TaScore, string.Format( XMLTools.ReadItemText(this.XMLPath_TaScore), this.GetTaGrades(vModel)));

		//Name
		_baseFunction_SetLabelText(ref this.Name, this.GetOtherSideName(vModel));

		//State
		CheckStateAndSetTag(ref this.StateLabel, ref this.StateSprite, vModel);

		//CarPic
		_baseFunction_SetSpriteName(ref CarPic, this.GetOtherSideCarPK(vModel), true);

		//CarModifyLevel
		_baseFunction_SetCarModifyLevel(ref this.CarModifyLevel, vModel, false, true);

		//Gold
		this.SetBonusValue(ref this.Bonus, vModel);

		//GoldPic
		_baseFunction_SetSpriteName(ref this.BonusPic, this.GetSpriteNameAboutGoldOrGem(vModel, true), false);

		if(this.CallBackObject == null)
		{
			Debug.LogError("[InitMyChallengeItem] CallBackObject is Null!!!");
			this.ErrorCount ++;
			return;
		}
	}

	/*
	 * OnItemClick()我需要做的
	 * 点击传值给 CallBackObject的CallBackFunction(传Model....)
	 */
	private void OnItemClick()
	{
		// Blocks the click after any failed init step, so SendMessage never gets a null receiver
		// or model.
		if(this.ErrorCount != -1)
		{
			Debug.LogError("[InitArenaItem][OnItemClick] Error!!!");
			return;
		}

		object tmpObject = this.m_Model;
		this.CallBackObject.SendMessage(this.CallBackFunction, tmpObject);
	}
}
