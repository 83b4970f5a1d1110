/*
 * Drives the car level-up panel. fixViews shows the panel and requests the next level's stats and
 * cost for curUpdateModel. The success callback stores carToValProperty and curCostModel and then
 * calls updateViews, which shows the current stats, the target stats and the gold cost. The
 * level-up button forwards the next car level to the UIController component until the car reaches
 * maxLevel.
 */
using UnityEngine;

//改装界面
public class UpdateCarLevelController : MonoBehaviour {

	public CarModel curUpdateModel;//当前改装模型
	public CarPropertyModel carToValProperty;//改装能到达效果
	public UpdateCarCostModel curCostModel;

	public GameObject UIController;

	public UILabel carName;
	public UILabel gzLevel;//改造 界面上的等级;
	public UILabel gzLevelTit;
	public UISprite carGZIcon;

	public GameObject speedLabel;
	public GameObject attackLabel;
	public GameObject hpLabel;
	public GameObject youliangLabel;
	public UISlider speedProgress;
	public UISlider attackProgress;
	public UISlider hpProgress;
	public UISlider youliangProgress;

	public GameObject nextNeedGoldLabel;

	public GameObject tospeedLabel;
	public GameObject toattackLabel;
	public GameObject tohpLabel;
	public GameObject toyouliangLabel;
	
	public UIButton updateLevelBtn;

	//改装界面弹出时 直接刷新所有界面
	public void fixViews()
	{
		if (curUpdateModel != null) 
		{
			this.gameObject.SetActive(true);
			getCarUpLevelInfoAction(curUpdateModel.pk,curUpdateModel.level.ToString(),curUpdateModel.gaizhuangLevel.ToString());
		} 
		else 
		{
			Debug.LogWarning("curUpdateModel is null!!!");
		}
	}
	//刷新部分界面
	void updateViews()
	{
		if (curUpdateModel != null)
		{
			carName.GetComponent<ValueController>().setValue(curUpdateModel.name);
			Vector3 relatePos = carName.transform.localScale;
			float namePreferWidth = relatePos.x * carName.relativeSize.x;
			// Each modification level from 0 to 3 selects an icon; other values keep the current
			// sprite.
			switch (curUpdateModel.gaizhuangLevel)
			{
				case 0:
					carGZIcon.spriteName = "icon_G_0";
					break;
				case 1:
					carGZIcon.spriteName = "icon_B_1";
					break;
				case 2:
					carGZIcon.spriteName = "icon_P_2";
					break;
				case 3:
					carGZIcon.spriteName = "icon_Y_3";
					break;
				default:
					break;
			}
			// Places the icon 5 units after the name's width, then the title and the level text 60
			// units apart each.
			carGZIcon.transform.localPosition = new Vector3(namePreferWidth+5f, 0, 0);
			gzLevelTit.transform.localPosition = new Vector3(carGZIcon.transform.localPosition.x+60f, 0, 0);
			gzLevel.text = curUpdateModel.level+"/"+curUpdateModel.maxLevel;
			gzLevel.transform.localPosition = new Vector3(gzLevelTit.transform.localPosition.x+60f, 0, 0);
			
			speedLabel.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.maxSpeed);
			attackLabel.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.attack);
			hpLabel.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.hp);
			youliangLabel.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.defense);

			// The sliders use fixed caps (350, 3000, 3000, 80). For example, an attack of 1500
			// fills half the bar.
			speedProgress.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.maxSpeed/350f);
			attackProgress.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.attack/3000f);
			hpProgress.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.hp/3000f);
			youliangProgress.GetComponent<ValueController>().setValue(0.2f,curUpdateModel.property.defense/80f);

			// Only the gold cost is shown here. Without a cost model, the label keeps its previous
			// value.
			if (curCostModel != null) 
			{
				nextNeedGoldLabel.GetComponent<ValueController>().setValue(0.2f,curCostModel.gold);
			}
		
			if (carToValProperty != null) 
			{
				tospeedLabel.GetComponent<ValueController>().setValue(0.2f,carToValProperty.maxSpeed);
				toattackLabel.GetComponent<ValueController>().setValue(0.2f,carToValProperty.attack);
				tohpLabel.GetComponent<ValueController>().setValue(0.2f,carToValProperty.hp);
				toyouliangLabel.GetComponent<ValueController>().setValue(0.2f,carToValProperty.defense);
			}
		}
	}
	//设置改装按钮可点击
	public void setUpdateBtnCanClick(bool canClick)
	{
		updateLevelBtn.collider.enabled = canClick;
	}

	void levelupBtnOnClick(GameObject obj)
	{
		if (curUpdateModel == null) 
		{
			return;
		}
		// Stops at maxLevel, so the level sent is at most maxLevel. For example, level 9 of 10
		// requests level 10.
		if (curUpdateModel.level >= curUpdateModel.maxLevel) 
		{
			Debug.Log("car level is full");	
			return;
		}
		UIController.GetComponent<UIController>().doUpdateCarLevelAction(curUpdateModel.id,curUpdateModel.level+1);
		Debug.Log("update car level " + (curUpdateModel.level+1) + " !");
	}
	
	
	private void getCarUpLevelInfoAction(string carPK , string carLevel,string gaizhuangLevel)
	{
		Debug.Log("getCarUpLevelInfoAction");
		AppServiceGetCarUpLevelInfoRequest request = new AppServiceGetCarUpLevelInfoRequest();
		request.carPk = carPK;
		request.carLevel = carLevel;
		request.gaizhuangLevel = gaizhuangLevel;
		new AppActions.GetCarUpLevelInfo(this)
		{
			request = request,
			successCallBackFunc = getCarUpLevelInfoActionSuccess,
			failCallBackFunc = getCarUpLevelInfoActionFail
		}.run();
	}
	private void getCarUpLevelInfoActionSuccess(MyControllerAction action)
	{
		AppServiceGetCarUpLevelInfoRespone resultRespone = action.resultObj as AppServiceGetCarUpLevelInfoRespone;
		if (resultRespone.action != null && resultRespone.action != string.Empty) 
		{
			Debug.LogWarning(resultRespone.action);
		}

		if (resultRespone.nextLevelCarProperty != null) 
		{
			carToValProperty = resultRespone.nextLevelCarProperty;
		}
		
		// This panel reads nextLevelCost, not the modification cost. A null field keeps the
		// earlier cost.
		if (resultRespone.nextLevelCost != null) 
		{
			curCostModel = resultRespone.nextLevelCost;
		}

		updateViews();
	}
	
	private void getCarUpLevelInfoActionFail(MyControllerAction action)
	{
		// Logs the response's action text if it has one, or else its message.
		AppServiceGetCarUpLevelInfoRespone resultRespone = action.resultObj as AppServiceGetCarUpLevelInfoRespone;
		if (resultRespone.action != null && resultRespone.action != string.Empty) 
		{
			Debug.LogWarning(resultRespone.action);
		}
		else
		{
			Debug.LogWarning(resultRespone.getMsg());
		}
	}
}
