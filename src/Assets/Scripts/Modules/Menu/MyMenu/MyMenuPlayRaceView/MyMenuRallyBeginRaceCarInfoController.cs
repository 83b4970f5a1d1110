/*
 * Fills a car info panel from vModel, with optional bonuses from cPModel: four stat labels, the
 * car name, a level icon and a car icon. Callers assign vModel, and cPModel if bonuses apply,
 * before calling fixItemView. With no vModel it only logs a warning and leaves the panel
 * untouched. When cPModel is set, each non-empty bonus string is appended to its base stat.
 */
using UnityEngine;

public class MyMenuRallyBeginRaceCarInfoController : MonoBehaviour
{
	public UIController UIController;

	public MainController mainController;

	public UILabel speLabel;

	public UILabel attLabel;

	public UILabel hpLabel;

	public UILabel youliangLabel;

	public UILabel carName;

	public UISprite carIcon;

	public UISprite carLevelIcon;

	public CarModel vModel;

	public CopilotEffectCarPropertyModel cPModel;

	public MyMenuRallyBeginRaceCarInfoController()
	{
	}

	public void fixItemView()
	{
		if (this.vModel == null)
		{
			Debug.LogWarning("display model is Null!!!!");
			return;
		}
		int hp;
		int maxSpeed;
		int attack;
		int defense;
		// A missing property object shows zero for all four stats instead of failing.
		if (this.vModel.property != null)
		{
			hp = this.vModel.property.hp;
			maxSpeed = this.vModel.property.maxSpeed;
			attack = this.vModel.property.attack;
			defense = this.vModel.property.defense;
		}
		else
		{
			hp = 0;
			maxSpeed = 0;
			attack = 0;
			defense = 0;
			Debug.LogWarning(string.Concat("cur show carModel property obj is null!!!", this.vModel.name));
		}
		Debug.Log(string.Concat(new object[] { "car hp :", hp, " car spe :", maxSpeed, " car att :", attack, " car gaizhuang :", this.vModel.gaizhuangLevel }));
		if (this.cPModel == null)
		{
			this.hpLabel.text = hp.ToString();
			this.speLabel.text = maxSpeed.ToString();
			this.attLabel.text = attack.ToString();
			this.youliangLabel.text = defense.ToString();
		}
		else
		{
			Debug.LogWarning(string.Concat(new object[] { this.cPModel.hp, "__", this.cPModel.attack, "__", this.cPModel.defense, "__", this.cPModel.maxSpeed }));
			// A bonus is appended only when it is neither empty nor null; for example, hp 120 with
			// bonus "15" shows "120 +15", otherwise just "120".
			if (this.cPModel.hp != string.Empty && this.cPModel.hp != null)
			{
				this.hpLabel.text = string.Concat(hp, " +", this.cPModel.hp.ToString());
			}
			else
			{
				this.hpLabel.text = hp.ToString();
			}
			if (this.cPModel.maxSpeed != string.Empty && this.cPModel.maxSpeed != null)
			{
				this.speLabel.text = string.Concat(maxSpeed, " +", this.cPModel.maxSpeed.ToString());
			}
			else
			{
				this.speLabel.text = maxSpeed.ToString();
			}
			if (this.cPModel.attack != string.Empty && this.cPModel.attack != null)
			{
				this.attLabel.text = string.Concat(attack, " +", this.cPModel.attack.ToString());
			}
			else
			{
				this.attLabel.text = attack.ToString();
			}
			if (this.cPModel.defense != string.Empty && this.cPModel.defense != null)
			{
				this.youliangLabel.text = string.Concat(defense, " +", this.cPModel.defense.ToString());
			}
			else
			{
				this.youliangLabel.text = defense.ToString();
			}
		}
		this.carName.text = this.vModel.name;
		// The label's on-screen width is its x scale times its relative x size; it places the
		// level icon after the name.
		float nameWidth = this.carName.transform.localScale.x * this.carName.relativeSize.x;
		// Levels outside 0 to 3 leave the icon's previous sprite in place.
		switch (this.vModel.gaizhuangLevel)
		{
			case 0:
				{
					this.carLevelIcon.spriteName = "icon_G_0";
					break;
				}
			case 1:
				{
					this.carLevelIcon.spriteName = "icon_B_1";
					break;
				}
			case 2:
				{
					this.carLevelIcon.spriteName = "icon_P_2";
					break;
				}
			case 3:
				{
					this.carLevelIcon.spriteName = "icon_Y_3";
					break;
				}
		}
		// The icon sits 5 units past the name's width, so a width of 80 gives x = 85, with y and z
		// reset to 0.
		this.carLevelIcon.transform.localPosition = new Vector3(nameWidth + 5f, 0f, 0f);
		this.carIcon.spriteName = this.vModel.pk;
		// If the atlas has no sprite named by pk, a generic sprite is used, and MakePixelPerfect
		// then sizes the icon to the chosen sprite.
		if (this.carIcon.GetAtlasSprite() == null)
		{
			this.carIcon.spriteName = "vehicle_mini";
		}
		this.carIcon.MakePixelPerfect();
	}
}
