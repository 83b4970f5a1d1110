using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardDialogLogic : BaseItem_Copilot {

	/// <summary>
    /// The current random draw type.
    /// </summary>
    public CurrentRandomDrawType CurrentRandomDrawType;
    
    /// <summary>
    /// The ary data.
    /// </summary>
    private ArrayList AryData;

    /// <summary>
    /// The gold reward background.
    /// </summary>
    public string GoldRewardBackGround = "icon_gold";
    
    /// <summary>
    /// The name of the try again sprite.
    /// </summary>
    public string TryAgainSpriteName = "OT_CN_onemore";
    
    /// <summary>
    /// The name of the next one sprite.
    /// </summary>
    public string NextOneSpriteName = "OT_CN_next";

    #region Check is get what random draw Reward
    
    /// <summary>
    /// Determines whether this instance is get copilot the specified vData.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is get copilot the specified vData; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='vData'>
    /// If set to <c>true</c> v data.
    /// </param>
    public bool isGetCopilot(CUserBugRandomItem vData)
    {
        return _baseCheck(vData, vData.prizeCopilotNum);
    }

    /// <summary>
    /// Determines whether this instance is get car the specified vData.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is get car the specified vData; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='vData'>
    /// If set to <c>true</c> v data.
    /// </param>
    public bool isGetCar(CUserBugRandomItem vData)
    {
        return _baseCheck(vData, vData.prizeCarNum);
    }

    /// <summary>
    /// Determines whether this instance is get part the specified vData.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is get part the specified vData; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='vData'>
    /// If set to <c>true</c> v data.
    /// </param>
    public bool isGetPart(CUserBugRandomItem vData)
    {
        return _baseCheck(vData, vData.prizeCarpartsNum);
    }

    /// <summary>
    /// Determines whether this instance is get gold the specified vData.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is get gold the specified vData; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='vData'>
    /// If set to <c>true</c> v data.
    /// </param>
    public bool isGetGold(CUserBugRandomItem vData)
    {
        return _baseCheck(vData, vData.prizeGoldNum);
    }
    #endregion

    /// <summary>
    /// Switchs the name of the try again or next one sprite.
    /// </summary>
    /// <param name='vsprite'>
    /// Vsprite.
    /// </param>
    /// <param name='nCount'>
    /// If set to <c>true</c> n count.
    /// </param>
    public void SwitchTryAgainOrNextOneSpriteName(ref UISprite vsprite, int nCount)
    {
        if (nCount > 1)
        {
            _baseFunction_SetSpriteName(ref vsprite, NextOneSpriteName);
        }
        if (nCount == 1)
        {
            _baseFunction_SetSpriteName(ref vsprite, TryAgainSpriteName);
        }
    }
    
    /// <summary>
    /// Gets the car list.
    /// </summary>
    /// <param name='vData'>
    /// V data.
    /// </param>
    public void GetCarList(CUserBugRandomItem vData)
    {
        InitArrayList();
        if (isGetCar(vData) == true)
        {
            AryData = (ArrayList)vData.userCarList.Clone();
        }
    }

    /// <summary>
    /// Gets the total number about reward.
    /// </summary>
    /// <returns>
    /// The total number about reward.
    /// </returns>
    /// <param name='vData'>
    /// V data.
    /// </param>
    public int GetTotalNumberAboutReward(CUserBugRandomItem vData)
    {
        int nResult = 0;
        nResult += ParseStringToInt(vData.prizeCarNum);
        nResult += ParseStringToInt(vData.prizeCarpartsNum);
        nResult += ParseStringToInt(vData.prizeCopilotNum);
        nResult += (isGetGold(vData)) ? 1 : 0;
        return nResult;
    }

    /// <summary>
    /// Gets the copilt list.
    /// </summary>
    /// <param name='vData'>
    /// V data.
    /// </param>
    public void GetCoplitList(CUserBugRandomItem vData)
    {
        InitArrayList();
        if (isGetCopilot(vData) == true)
        {
            AryData = (ArrayList)vData.userCopilotList.Clone();
        }
    }

    /// <summary>
    /// Gets the car part list.
    /// </summary>
    /// <param name='vData'>
    /// V data.
    /// </param>
    public void GetCarPartList(CUserBugRandomItem vData)
    {
        InitArrayList();
        if (isGetPart(vData) == true)
        {
            AryData = (ArrayList)vData.prizeCarpartsList.Clone();
        }
    }

    /// <summary>
    /// Gets the I array list object by index.
    /// </summary>
    /// <returns>
    /// The I array list object by index.
    /// </returns>
    /// <param name='vData'>
    /// V data.
    /// </param>
    /// <param name='vType'>
    /// V type.
    /// </param>
    /// <param name='nIndex'>
    /// N index.
    /// </param>
    public object GetIArrayListObjectByIndex(CUserBugRandomItem vData, CurrentRandomDrawType vType, int nIndex = 0)
    {
        object IArrayListObject = null;
        ArrayList Temp = new ArrayList();
        switch (vType)
        {
            case CurrentRandomDrawType.Car:
            {
                if (isGetCar(vData) == true)
                {
                    GetCarList(vData);
                    IArrayListObject = _baseGetArrayItemObjectByIndex(ref AryData, nIndex);
                }
                else{ }
                break;
            }
            case CurrentRandomDrawType.Copilot:
            {
                if (isGetCopilot(vData) == true)
                {
                    GetCoplitList(vData);
                    IArrayListObject = _baseGetArrayItemObjectByIndex(ref AryData, nIndex);
                }
                else{ }
                break;
            }
            case CurrentRandomDrawType.Part:
            {
                if (isGetPart(vData) == true)
                {
                    GetCarPartList(vData);
                    IArrayListObject = _baseGetArrayItemObjectByIndex(ref AryData, nIndex);
                }
                else{ }
                break;
            }
            case CurrentRandomDrawType.Gold:
            {
                IArrayListObject = GetGold(vData);
                break;
            }
            default:
            {
                IArrayListObject = null;
                break;
            }
        }
        return IArrayListObject;
    }

    /// <summary>
    /// Gets the gold.
    /// </summary>
    /// <returns>
    /// The gold.
    /// </returns>
    /// <param name='vData'>
    /// V data.
    /// </param>
    public string GetGold(CUserBugRandomItem vData)
    {
        if(!isRandomModelDataStringvalid(vData, vData.prizeCopilotNum))
        {
            Debug.LogError("[RewardDialogLogic][GetGold] data is error");
            return string.Empty;
        }
        return vData.prizeGoldNum;
    }

    /// <summary>
    /// Sets the note.
    /// </summary>
    /// <param name='vData'>
    /// V data.
    /// </param>
    /// <param name='vLabel'>
    /// V label.
    /// </param>
    public void SetNote(CUserBugRandomItem vData, ref UILabel vLabel)
    {
        if (isGetGold(vData) == true)
        {
            _baseFunction_SetLabelText(ref vLabel, string.Format(XMLTools.ReadItemText("MenuSceneStr/ReceiveGold"), vData.prizeGoldNum));
        }
    }
    
    /// <summary>
    /// Checks the type of the random.
    /// </summary>
    /// <returns>
    /// The random type.
    /// </returns>
    /// <param name='vData'>
    /// V data.
    /// </param>
    public CurrentRandomDrawType CheckRandomType(CUserBugRandomItem vData)
    {
        if (isGetCar(vData) == true)
        {
            return CurrentRandomDrawType.Car;
        }
        
        if (isGetCopilot(vData) == true)
        {
            return CurrentRandomDrawType.Copilot;
        }
        
        if (isGetPart(vData) == true)
        {
            return CurrentRandomDrawType.Part;
        }
        
        return CurrentRandomDrawType.Gold;
    }

    #region Local Private function

    /// <summary>
    /// Determines whether this instance is random model data null the specified vData.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is random model data null the specified vData; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='vData'>
    /// If set to <c>true</c> v data.
    /// </param>
    private bool isRandomModelDataNull(CUserBugRandomItem vData)
    {
        return (vData == null)  ? true : false;
    }

    /// <summary>
    /// Determines whether this instance is model data string null the specified vDataString.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is model data string null the specified vDataString; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='vDataString'>
    /// If set to <c>true</c> v data string.
    /// </param>
    private bool isModelDataStringNull(string vDataString)
    {
        return (vDataString == null) ? true : false;
    }

    /// <summary>
    /// Determines whether this instance is random model data stringvalid the specified vData vstrData.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is random model data stringvalid the specified vData vstrData; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='vData'>
    /// If set to <c>true</c> v data.
    /// </param>
    /// <param name='vstrData'>
    /// If set to <c>true</c> vstr data.
    /// </param>
    private bool isRandomModelDataStringvalid(CUserBugRandomItem vData, string vstrData)
    {
        if (isRandomModelDataNull(vData) == true)
        {
            return false;
        }
        
        if (isModelDataStringNull(vstrData) == true)
        {
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Parses the string to int.
    /// </summary>
    /// <returns>
    /// The string to int.
    /// </returns>
    /// <param name='strNumber'>
    /// String number.
    /// </param>
    private int ParseStringToInt(string strNumber)
    {
        try
        {
            return int.Parse(strNumber);
        }
        catch (System.Exception _exception)
        {
            Debug.LogError("[ParseStringToInt] Parse string Error:" + _exception.ToString());
            return -1;
        }
    }
    
    /// <summary>
    /// Checks the instance _base.
    /// </summary>
    /// <returns>
    /// The _base.
    /// </returns>
    /// <param name='vData'>
    /// V data.
    /// </param>
    /// <param name='strData'>
    /// String data.
    /// </param>
    private bool _baseCheck(CUserBugRandomItem vData, string strData)
    {
        if (!isRandomModelDataStringvalid(vData, strData))
        {
            return false;
        }
        
        if (ParseStringToInt(strData) > 0 )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Inits the array list.
    /// </summary>
    private void InitArrayList()
    {
        if (AryData != null)
        {
            AryData.Clear();
        }
        
        AryData = new ArrayList();
        AryData = null;
    }
    
    /// <summary>
    /// Gets the array list data.
    /// </summary>
    /// <returns>
    /// The array list data.
    /// </returns>
    public ArrayList GetArrayListData()
    {
        return AryData;
    }
    
    /// <summary>
    /// Gets the instance of the _base array item.
    /// </summary>
    /// <returns>
    /// The _base array item.
    /// </returns>
    /// <param name='vList'>
    /// V list.
    /// </param>
    /// <param name='nIndex'>
    /// N index.
    /// </param>
    public object _baseGetArrayItemObjectByIndex(ref ArrayList vList, int nIndex = 0)
    {
        if (vList == null)
        {
            Debug.LogError("[RewardDialogLogic][_baseGetArrayItemObjectByIndex] List is Null!!");
            return null;
        }
        
        if (nIndex < 0) 
        {
            Debug.LogError("[RewardDialogLogic][_baseGetArrayItemObjectByIndex] nIndex is Wrong Data!!");
            return null;
        }
        
        if (vList.Count < (nIndex+1))
        {
            Debug.LogError("[RewardDialogLogic][_baseGetArrayItemObjectByIndex] The following table cross-border!!");
            return null;
        }
        
        return vList[nIndex];        
    }
    #endregion
}
