/*
 * Shows a dialog whose mode picks one child panel and a title sprite, and lets the player step
 * through bonus groups before asking the controller to create a match. SetModeShow runs first: it
 * caches the title sprite, hides the children and sets the type that GetGoldList, the title and
 * OnButtonClick switch on. SetChallengeBonus supplies the list, Show displays entry 0, and the Add
 * and Minus buttons move a clamped index.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DialogInterface : MonoBehaviour
{
    CompititionDialogType DialogType;
    public GameObject DialogObject;
    public GameObject TitleObject;
    public List<GameObject> ChildObject;
    public GameObject TimeOutSendMessageObject;
    public string TimeOutFunctionName;
    public GameObject ChallengeSendMessageObject;
    public string ChallengeFunctionName;
    public GameObject AcceptChallengeSendMessageObject;
    public string AcceptChallengeFunctionName;
    
    public UIController UIController;

    public GameObject TotalBonusLabelObject;

    Transform _DialogObjectTransform;
    /// <summary>
    /// Counts missing required references. Nothing in this class lowers it, so one failed check
    /// blocks the bonus label and the confirm action from then on.
    /// </summary>
    int _Effectiveness;
    float _ExternalInterfaceTotalBonus;
    UILabel _TotalBonusShowLabel;
    UISprite _TitleSprite;

    /// <summary>
    /// Holds the caller's ArrayList itself, not a copy, and its entries are cast to
    /// CompititionGroupModel.
    /// </summary>
    ArrayList _BonusArry;

    int ArryListTotalCount;
    int ArryListCurrentIndex;
    /// <summary>
    /// The entry last shown; OnButtonClick sends this one.
    /// </summary>
    int _SaveIndex;

    public void SetModeShow(int vtype,bool isShow = true )
    {
        _InitDialog();
        if (ChildObject == null)
        {
            return;
        }
        _SetType(vtype);
        // vtype indexes ChildObject and also becomes the dialog type, so the child at index N is
        // the panel shown for type N.
        ChildObject[vtype].SetActive(isShow);
        _SetTitle();
    }

    public void GetGoldList()
    {
        int nType = (int)DialogType;
        if (nType == 1)
        {
            UIController.loadPKGroupList();
        }
    }

    public void Show()
    {
        // Reads entry 0 directly, so SetChallengeBonus must already have supplied a non-empty
        // list.
        ArryListCurrentIndex = 0;
        _ShowBonusItem(0);
    }

    public void SetChallengeBonus(ArrayList vList)
    {
        _BonusArry = vList;
        ArryListTotalCount = vList.Count;
        ArryListCurrentIndex = 0;
    }

    void _InitDialog()
    {
        // A missing object raises _Effectiveness and returns before the children are hidden or the
        // title sprite is cached.
        if (DialogObject == null)
        {
            _Effectiveness++;
            return;
        }
        if (TotalBonusLabelObject == null)
        {
            _Effectiveness++;
            return;
        }
        _DialogObjectTransform = DialogObject.transform;
        _TitleSprite = TitleObject.GetComponent<UISprite>();

        int ds = -1;
        // A null list or element is logged; children after a failing element keep their state.
        try
        {
            ds = ChildObject.Count;
            for (int i = 0; i < ds; i++)
            {
                ChildObject[i].SetActive(false);
            }
        }
        catch (Exception ex)
        {
            
            Debug.LogError("The Arrary is Empty,please re-set it" + ex.ToString());
        }

    }

    void _CheckGameObjectNull(ref int nCount)
    {
        // Adds one to _Effectiveness for each missing send-message target; nCount itself is not
        // changed.
        _CheckGameObjectNull(ref TimeOutSendMessageObject, ref _Effectiveness);
        _CheckGameObjectNull(ref ChallengeSendMessageObject, ref _Effectiveness);
        _CheckGameObjectNull(ref AcceptChallengeSendMessageObject, ref _Effectiveness);
    }

    void _SetTitle()
    {
        if(TitleObject == null){
            return;
        }
        int nType = (int)DialogType;
        switch (nType)
        {
            case 1:
                _TitleSprite.spriteName = "title_newchallenge";
            break;

            case 2:
            _TitleSprite.spriteName = "title_challenge";
            break;
        }
        // Types other than 1 and 2 keep the previous sprite name. A named sprite is scaled to its
        // atlas inner size, so a 200x40 sprite gives a scale of (200, 40, 1).
        if(_TitleSprite.spriteName != string.Empty)
        {
            _TitleSprite.transform.localScale = new Vector3(_TitleSprite.GetAtlasSprite().inner.width,
                                                            _TitleSprite.GetAtlasSprite().inner.height, 1);
        }
    }

    void _CheckGameObjectNull(ref GameObject vObject, ref int nCount) {
        if (vObject == null)
        {
            nCount++;
        }
    }

    void OnCancelButtonClick()
    {
        // Empties the bonus list, so the next Show needs a new SetChallengeBonus.
        _ReSetValue();
        DialogObject.SetActive(false);
    }

    void OnButtonClick()
    {
        if (_Effectiveness > 0)
        {
            Debug.LogError("Any Object is null,please set it in right way");
            return;
        }
        int nType = (int)DialogType;
        switch (nType)
        {
            case 0:

                Debug.Log("TimeOut Send");
                
            break;

            case 1:
            Debug.Log("Challenge Send");
             Debug.Log("_SaveIndex is " + _SaveIndex.ToString());
            // Uses the saved index of the entry on screen.
            CompititionGroupModel model = (CompititionGroupModel)_BonusArry[_SaveIndex];
            UIController.OnCreatePkMatch(model);
            break;

            case 2:
            Debug.Log("AcceptChallenge Send");
            break;
        }
        // Hides the dialog for every type, including 0 and 2, which only log.
        DialogObject.SetActive(false);
    }

    void OnAddingOrMinusClick(GameObject vSendObject)
    {
        Debug.Log("into OnAddingOrMinusClick function");
        string nTempString = vSendObject.name;
        switch (nTempString)
        {
            case "AddButton":
              _baseChallengeCalculation();
            break;

            case "MinusButton":
            _baseChallengeCalculation(false);
            break;
        }
    }

    void _baseChallengeCalculation(bool bAdd = true )
    {
        // Keeps the index within 0..count-1. With 3 entries, Add at 2 stays at 2 and Minus at 0
        // stays at 0, and the entry is shown again either way.
        if (ArryListCurrentIndex + 1 < ArryListTotalCount && bAdd)
        {
            ArryListCurrentIndex = ArryListCurrentIndex + 1;
        }
        if(!bAdd && ArryListCurrentIndex - 1 >= 0)
        {
            ArryListCurrentIndex = ArryListCurrentIndex - 1;
        }
        Debug.Log("ArryListCurrentIndex is :"+ArryListCurrentIndex.ToString());
        _ShowBonusItem(ArryListCurrentIndex);
    }

    void _SetBonus(string vString){
        if (_Effectiveness == 0)
        {
            TotalBonusLabelObject.GetComponent<UILabel>().text = vString;
        }
    }

    void _ShowBonusItem(int nIndex)
    {
        // Records ArryListCurrentIndex rather than nIndex; every caller passes the current index,
        // so the two agree.
        _SaveIndex = ArryListCurrentIndex;
        CompititionGroupModel maper = (CompititionGroupModel)_BonusArry[nIndex];
        _SetBonus(maper.title); 
    }

    void _ReSetValue()
    {
        if (_BonusArry != null)
        {
            // Clear also empties the list that was passed to SetChallengeBonus, because the field
            // holds that same object.
            _BonusArry.Clear();
        }
        _BonusArry = null;
        ArryListTotalCount = 0;
        ArryListCurrentIndex = 0;
        _SaveIndex = 0;
    }

    void _SetType(int nType)
    {
        DialogType = (CompititionDialogType)nType;
    }

}
