/*
 * Picks which result-screen button group to show and handles their clicks. ShowResultButton checks
 * four object references, stores the model, hides all three groups and then shows one. A winner
 * who already received the reward gets Default, a winner who has not gets GetBonus, and anyone
 * else gets ReChallenge. The click handlers forward to UIController; the bonus callback marks the
 * stored model's reward as taken, then closes the panel the same way Default does.
 */
using UnityEngine;

//ViewChallengeResultsPanel底下的ResultsButtonModule的Module
public class ResultsButtonModuleManagement : MonoBehaviour
{
    public GameObject PanelObject = null;

    public GameObject Default = null;
    public GameObject GetBonus = null;
    public GameObject ReChallenge = null;

    public UIController UIController = null;

    public UISprite CurrentSprite = null;
    public UISprite RivalSprite = null;

    private bool _IsGetBonus = false;

    /// <summary>
    /// The model shared by the click handlers; it is only set by ShowResultButton, so clicks before
    /// any Show see null.
    /// </summary>
    private CompititionMatchItemModel _Model;


    public bool IsGetBonus
    {
        get { return _IsGetBonus; }
    }

    /// <summary>
    /// 挑選按鈕
    /// </summary>
    /// <param name="vModel"></param>
    public void ShowResultButton(ref CompititionMatchItemModel vModel)
    {
        // Any missing reference logs and returns before _Model is stored, leaving the previous
        // model in place.
        if (PanelObject == null)
        {
            Debug.LogError("[ResultsButtonModuleManagement][ShowResultButton] PanelObject is Null");
            return;
        }

        if (Default == null)
        {
            Debug.LogError("[ResultsButtonModuleManagement][ShowResultButton] Default is Null");
            return;
        }

        if (GetBonus == null)
        {
            Debug.LogError("[ResultsButtonModuleManagement][ShowResultButton] GetBonus is Null");
            return;
        }

        if (ReChallenge == null)
        {
            Debug.LogError("[ResultsButtonModuleManagement][ShowResultButton] ReChallenge is Null");
            return;
        }

        _Model = vModel;

        // A fresh BaseItem serves only as a holder of helper methods; no model is given to it.
        BaseItem baseItem = new BaseItem();
        // All three groups are hidden first so exactly one is active once the choice below is
        // made.
        baseItem.SetGameObjectActive(ref ReChallenge, false);
        baseItem.SetGameObjectActive(ref GetBonus, false);
        baseItem.SetGameObjectActive(ref Default, false);
        // Examples: won with the reward taken shows Default, won with the reward not taken shows
        // GetBonus, and lost or not yet decided shows ReChallenge.
        if (baseItem.IsCurrentUserWin(vModel) == true)
        {
            if (baseItem.IsWinUserReceiveAwards(vModel) == true)
            {
                baseItem.SetGameObjectActive(ref Default, true);
            }
            else
            {
                baseItem.SetGameObjectActive(ref GetBonus, true);
            }
        }
        else
        {
            baseItem.SetGameObjectActive(ref ReChallenge, true);
        }
    }

    private void OnDefaultButtonClick()
    {
        BaseItem baseItem = new BaseItem();
        baseItem.SetGameObjectActive(ref ReChallenge, false);
        baseItem.SetGameObjectActive(ref GetBonus, false);
        baseItem.SetGameObjectActive(ref Default, false);
        // The top stacked object is closed before UIController is told the competition screen
        // ended.
        BaseStackSequences_Controller.DoCloseObjectStatic();

        if (this.UIController != null)
        {
            this.UIController.OnCompititionClose();
        }
    }

    /// <summary>
    /// 領取獎勵按鈕
    /// </summary>
    private void OnGetBonusButtonClick()
    {
        // The callback is named as a string and called on this GameObject, so renaming
        // OnGetBonusButtonClick_CallBackFunction breaks the reward flow.
        UIController.OnGetPKMatchReward(_Model, this.gameObject, "OnGetBonusButtonClick_CallBackFunction");
        
    }

    /// <summary>
    /// 領取獎勵按鈕的回調
    /// </summary>
    private void OnGetBonusButtonClick_CallBackFunction()
    {
        this.UIController.myChallengeBtnOnClick(null);
        MySound.mySound.playActionMusic(6);          
            // Marks the reward as received on the shared model object, then closes the panel as
            // the Default button would.
            _Model.winnerReward = "Y";
            OnDefaultButtonClick();
    }

    /// <summary>
    /// 再次挑戰按鈕
    /// </summary>
    private void OnReChallengeButtonClick(GameObject vObject)
    {
        // The pressed button's world position becomes the end point of the dynamic path before the
        // revenge match starts.
        if(this.UIController.mainController.DynamicPathCtrl != null)
        {
            this.UIController.mainController.DynamicPathCtrl.DynamicEndPos = vObject.transform.position;
        }
        this.UIController.OnRevengePkMatch(_Model);
    }

    /// <summary>
    /// 當ViewChallengeResultsPanel這個Panel被關閉時後
    /// </summary>
    public void OutPut_OnCloseButtonClick()
    {
        BaseItem baseItem = new BaseItem();
        // Sprite positions are restored before the panel is hidden so the next display starts from
        // the stored layout.
        baseItem.Re_SetSpritePos(ref CurrentSprite);
        baseItem.Re_SetSpritePos(ref RivalSprite);
        PanelObject.gameObject.SetActive(false);
    }


}
