/*
 * Shows one open arena match as a list row and passes clicks on it along. InitArenaItem stores the
 * match model, fills in name, best score, bonus, car picture and modify level, and then lays out
 * the bonus label beside its icon. OnItemClick later sends the stored model by method name to the
 * object tagged MessageCenter. The two share ErrorCount: each failed init step adds one to it, and
 * a click is passed on only while it equals -1.
 */
using UnityEngine;

public class ArenaItem : BaseItem
{
	public UILabel		UserName;
	public UILabel		Rank;
	public UILabel		Bonus;
	public UISprite		CarPic;
	public UISprite		CarModifyLevel;
	public UISprite		BonusPic;
	public GameObject	InfomationObject;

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

	void Update()
	{
	} 

	/// <summary>
	/// Name of the method that SendMessage calls on CallBackObject, with the model passed as
	/// object.
	/// </summary>
	public GameObject CallBackObject;
	public string CallBackFunction;
	public Vector3 BonusPicPos;

	public void InitArenaItem(CompititionMatchItemModel vModel)
	{
		// This lookup runs before the model check, but a missing receiver is reported only after
		// all labels are filled.
		this.CallBackObject = GameObject.FindGameObjectWithTag("MessageCenter");
		if( vModel == null)
		{
			Debug.LogError("[InitArenaItem] Model is Null!!!");
			this.ErrorCount ++;
			return;
		}

		this.m_Model = vModel;

		// 定义BaseItem_Copilot变量，实用BaseItem_copilot的函数来初始化
		BaseItem_Copilot tmpClass = new BaseItem_Copilot();

		// Display Picpos
		((BaseItem_Copilot)tmpClass).ReSetSpritePos(ref this.BonusPic, this.BonusPicPos);

		_baseFunction_SetLabelText(ref UserName, vModel.createInfo.userName);
		_baseFunction_SetLabelText(ref Rank, this.ReadXml4Dynamic(this.XMLPath_BestScore, vModel.createInfo.userBestScore));
		// The rank text is still written, but the label is then hidden.
		if(this.Rank.gameObject.activeSelf)
			this.Rank.gameObject.SetActive(false);
		_baseFunction_SetLabelText(ref Bonus, this.ReadXml4Dynamic( this.XMLPath_Bonus, this._baseFunction_GetTotalValue (vModel)));
		_baseFunction_SetSpriteName(ref CarPic, vModel.createInfo.carInfo.pk, true);
		_baseFunction_SetCarModifyLevel(ref this.CarModifyLevel, vModel, true, true);
		_baseFunction_SetSpriteName(ref BonusPic, this.GetSpriteNameAboutGoldOrGem(vModel, true), false);

		if(this.CallBackObject == null)
		{
			Debug.LogError("[InitArenaItem] CallBackObject is Null!!!");
			this.ErrorCount ++;
			return;
		}

		// Skipped when no receiver was found, so the bonus label and icon keep the positions set
		// above.
		DynamicPosForLabelAndSprite(ref Bonus, ref BonusPic, 3f);
	}

	/*
	 * OnItemClick()我需要做的
	 * 点击传值给 CallBackObject的CallBackFunction(传Model....)
	 */
	private void OnItemClick()
	{
		// Any increment from InitArenaItem blocks the click, which keeps SendMessage off a null
		// receiver or model.
		if(this.ErrorCount != -1)
		{
			Debug.LogError("[InitArenaItem][OnItemClick] Error!!!");
			return;
		}

		object tmpObject = this.m_Model;
		this.CallBackObject.SendMessage(this.CallBackFunction, tmpObject);
	}

	/// <summary>
	/// Moves BonusPic back to the BonusPicPos set in the Inspector.
	/// </summary>
	private void ReSet_BonusPicPos()
	{
		this.BonusPic.transform.localPosition = this.BonusPicPos;
	}
}
