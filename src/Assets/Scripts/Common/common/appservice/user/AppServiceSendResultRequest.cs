/*
 * Shared payload for sending a play result: user id, token and name, fuben pk and play key,
 * copilot, win flag, scores and collected counts. Subclasses add mode-specific fields and call
 * base.fillWithJsonData first. usedPropList is not read from JSON; it is built through
 * addUsedPropItem.
 */
using System.Collections;
using LitJson;

public class AppServiceSendResultRequest : AppServiceRequest{
	public string fubenPk;
	public string playSkey;
	public string userId;
	public string userToken;
	public string userName;
	public string copilotPk;
	public bool isWin;
	public int fenshu;
	public int killCount;
	public string passOil;
	public int gold;
	public int goldCoinCount;
	public int gemCount;
	public int prizeCount;
	/// <summary>
	/// Created lazily by addUsedPropItem, so it stays null until the first prop is added.
	/// </summary>
	public ArrayList usedPropList;
	public AppServiceSendResultRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("fubenPk", jData);
		setFieldFromJsonData<string>("playSkey", jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("userToken", jData);
		setFieldFromJsonData<string>("userName", jData);
		setFieldFromJsonData<string>("copilotPk", jData);
		setFieldFromJsonData<bool>("isWin", jData);
		setFieldFromJsonData<int>("fenshu", jData);
		setFieldFromJsonData<int>("killCount", jData);
		setFieldFromJsonData<string>("passOil", jData);
		setFieldFromJsonData<int>("gold", jData);
		setFieldFromJsonData<int>("goldCoinCount", jData);
		setFieldFromJsonData<int>("gemCount", jData);
		setFieldFromJsonData<int>("prizeCount", jData);
	}

	/// <summary>
	/// Appends one entry per call without merging, so adding the same pk twice gives two entries.
	/// The count is stored as text, so popNum 3 becomes "3".
	/// </summary>
	public void addUsedPropItem(string popPk, int popNum)
	{
		if(usedPropList == null)
		{
			usedPropList = new ArrayList();
		}
		PlayRallyResultUsedPropListItem item = new PlayRallyResultUsedPropListItem();
		item.pk = popPk;
		item.num = popNum + "";
		usedPropList.Add(item);
	}
}
