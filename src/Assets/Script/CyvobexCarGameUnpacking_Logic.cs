using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Turns a model into the ordered string list that CitemPrefab_Logic writes by key. Every method
/// appends to the same m_ReturnString, which nothing here clears, and returns that list itself.
/// </summary>
public class CyvobexCarGameUnpacking_Logic
{
	//Arena Modle
	private CompititionMatchItemModel m_model;
	private CompititionMatchItemModel m_modelCarinfo;//Use the CarPk Class
	private CarModel m_CurrentModel;//Use for car info class;
	private List<string> m_ReturnString = new List<string>();

	/// <summary>
	/// Sets and init arena.
	/// </summary>
	/// <returns>The and init arena.</returns>
	public List<string> SetAndInitArena(ref int vKey,object vmodel)
	{
		// Arena order is creator name, the fixed text "??", car name, bonus, pk. vKey gets the
		// match id.
		m_model = vmodel as CompititionMatchItemModel;
		//userInfo sprite(name)
		m_ReturnString.Add(m_model.createInfo.userName);
		//userInfo sprite(Level)
		m_ReturnString.Add("??");
		//carinfo sprite name(CarName)
		m_ReturnString.Add(ConbineCarName(m_model.createInfo.carInfo.name,m_model.createInfo.carInfo.gaizhuangLevel));
		//carinfo sprite gold or Gem
		m_ReturnString.Add(GetBonus(m_model));
		//carinfo Althelm sprite
		m_ReturnString.Add(m_model.createInfo.carInfo.pk);
		//setKey		
		vKey = m_model.id;
		return m_ReturnString;
	}

	/// <summary>
	/// Sets and init my challenge.
	/// </summary>
	/// <returns>The and init my challenge.</returns>
	/// <param name="vmodel">Vmodel.</param>
	public List<string> SetAndInitMyChallenge(ref int vKey,object vmodel)
	{
		// Three entries: car name, bonus, pk.
		m_model = vmodel as CompititionMatchItemModel;
		//carinfo sprite name(CarName)
		m_ReturnString.Add(ConbineCarName(m_model.createInfo.carInfo.name,m_model.createInfo.carInfo.gaizhuangLevel));
		//carinfo sprite gold or Gem
		m_ReturnString.Add(GetBonus(m_model));
		//carinfo Althelm sprite
		m_ReturnString.Add(m_model.createInfo.carInfo.pk);
		vKey = m_model.id;
		return m_ReturnString;

	}

	/// <summary>
	/// Sets the and init car info.
	/// </summary>
	/// <returns>The and init car info.</returns>
	/// <param name="vmodel">V car model.</param>
	public List<string> SetAndInitCarInfo(ref int vKey,object vmodel)
	{
		// vKey is left untouched here, as it is in SetAndInitCarPKinfo.
		m_CurrentModel = vmodel as CarModel;
		//CarInfo
		//Sprite(name)
		m_ReturnString.Add(ConbineCarName(m_CurrentModel.name,m_CurrentModel.gaizhuangLevel));
		//Level
		m_ReturnString.Add(m_CurrentModel.property.maxSpeed.ToString());
		//Attack
		m_ReturnString.Add(m_CurrentModel.property.attack.ToString());
		//Hp
		m_ReturnString.Add(m_CurrentModel.property.hp.ToString());
		//Def
		m_ReturnString.Add(m_CurrentModel.property.defense.ToString());
		//Sprite(Althem)
		m_ReturnString.Add(m_CurrentModel.pk);
		return m_ReturnString;
	}
	/// <summary>
	/// Sets the and init car PK info.
	/// </summary>
	/// <returns>The and init car PK info.</returns>
	/// <param name="vCurrentmodel">V car model.</param>
	public List<string> SetAndInitCarPKinfo(ref int vKey, object vCurrentmodel,ref bool isLookResult)
	{		
		// The creator's car comes first: name, maxSpeed, attack, hp, defense. With a joiner car
		// its five values follow, giving 12 entries. Without one, the current player's car and
		// name fill in, giving 13 entries and pushing both pk values one slot later, to 11 and 12.
		m_modelCarinfo = vCurrentmodel as CompititionMatchItemModel;
		//CarInfo
		//Sprite(name)
		m_ReturnString.Add(ConbineCarName(m_modelCarinfo.createInfo.carInfo.name,m_modelCarinfo.createInfo.carInfo.gaizhuangLevel));
		//Level
		m_ReturnString.Add(m_modelCarinfo.createInfo.carInfo.property.maxSpeed.ToString());
		//Attack
		m_ReturnString.Add(m_modelCarinfo.createInfo.carInfo.property.attack.ToString());
		//Hp
		m_ReturnString.Add(m_modelCarinfo.createInfo.carInfo.property.hp.ToString());
		//Def
		m_ReturnString.Add(m_modelCarinfo.createInfo.carInfo.property.defense.ToString());

		string strRivalAlthelm = string.Empty;
		// A null joiner car means the current player is shown as rival and the result stays
		// hidden.
		if(m_modelCarinfo.joinInfo.carInfo == null)
		{
			//UserInfo
			string nCurrentUserName = AppUserDataManager.curUserDataInfo().userModel.name;
			CarModel curmodel = AppUserDataManager.curUserDataInfo().curCarModel;
			//CarInfo
			//Sprite(name)
			m_ReturnString.Add(ConbineCarName(curmodel.name,curmodel.gaizhuangLevel));
			//Level
			m_ReturnString.Add(curmodel.property.maxSpeed.ToString());
			//Attack
			m_ReturnString.Add(curmodel.property.attack.ToString());
			//Hp
			m_ReturnString.Add(curmodel.property.hp.ToString());
			//Def
			m_ReturnString.Add(curmodel.property.defense.ToString());
			//UserName
			m_ReturnString.Add(nCurrentUserName);
			strRivalAlthelm = curmodel.pk;
			//this is fake Rival ,So...
			isLookResult = false;
		}else
		{
			//CarInfo
			//Sprite(name)
			m_ReturnString.Add(ConbineCarName(m_modelCarinfo.joinInfo.carInfo.name,m_modelCarinfo.joinInfo.carInfo.gaizhuangLevel));
			//Level
			m_ReturnString.Add(m_modelCarinfo.joinInfo.carInfo.property.maxSpeed.ToString());
			//Attack
			m_ReturnString.Add(m_modelCarinfo.joinInfo.carInfo.property.attack.ToString());
			//Hp
			m_ReturnString.Add(m_modelCarinfo.joinInfo.carInfo.property.hp.ToString());
			//Def
			m_ReturnString.Add(m_modelCarinfo.joinInfo.carInfo.property.defense.ToString());
			// finish is compared as text, so any value other than "0" counts as finished.
			if(m_modelCarinfo.finish.Equals("0"))
				isLookResult = false;
			else
				isLookResult = true;
		}


		m_ReturnString.Add(m_modelCarinfo.createInfo.carInfo.pk);
		//Althelm
		if(m_modelCarinfo.joinInfo.carInfo == null)
		{
			m_ReturnString.Add(strRivalAlthelm);
		}else
			m_ReturnString.Add(m_modelCarinfo.joinInfo.carInfo.pk);

		return m_ReturnString;
	}

	/// <summary>
	/// Conbines the the name of the car.
	/// </summary>
	/// <returns>The car name.</returns>
	private string ConbineCarName(string vUserCarName, int vUserCarLevle)
	{
		// Name plus level suffix: "X" at level 3 gives "X+2", and at level 1 it gives just "X".
		string vstrLeve = vUserCarName + _BaseCarLevel(vUserCarLevle);
		return vstrLeve;
	}

	/// <summary>
	/// Gets the gold or gem.
	/// </summary>
	/// <returns>The bouns.</returns>
	/// <param name="vmodel">Vmodel.</param>
	private string GetBonus(CompititionMatchItemModel vmodel)
	{
		// Gold is used when positive. Otherwise the gem amount is shown, even when it is 0.
		if(vmodel.gold>0)
			return vmodel.gold.ToString();
		return vmodel.gem.ToString();
	}

	private bool CompearJoinWin(string JionWin)
	{
		if(JionWin.Equals("Y"))
			return false;
		return true;
	}

	private string GetTime(CompititionMatchItemModel vmodel)
	{
		float vTime = 0;
		string vStrTimeMin =( vTime/60.0f).ToString();
		string vStrTimeSem = (vTime%60).ToString();
		return string.Format("{0}:{1}",vStrTimeMin,vStrTimeSem);
	}

	/// <summary>
	/// Bases the car level.
	/// </summary>
	/// <returns>The car level.</returns>
	private string _BaseCarLevel(int nCarLevel)
	{
		// Level 1 or lower gets no suffix. Above that, the suffix is one less than the level.
		nCarLevel--;
		try
		{
			if(nCarLevel > 0)
			{
				return string.Format("+{0}",nCarLevel.ToString());
			}
		}catch(Exception e)
		{
			Debug.LogError("_SetCarPicInfo Error"+e.ToString());
		}
		return string.Empty;
	}


}
