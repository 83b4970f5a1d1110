/*
 * Panel for joining an existing challenge. Show passes the model to the score, car comparison and
 * prop-buying modules. Cancel clears cloned prop items, resets the level sprites and closes the
 * panel, and start joins the match through UIController.
 */
using UnityEngine;


//選擇對戰Panel
public class AcceptChallengePanel : MonoBehaviour
{
    public ScoreModule ScoreModuleObject = null;
    public BuyPropsModule BuyPropsModuleObject = null;
    public CarPkModule CarPkModuleObject = null;
    public UIController UIController = null;

    private CompititionMatchItemModel m_Model;//模型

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

    public void Show(CompititionMatchItemModel vModel,bool isArena = false)
    {
        Model = vModel;
        ScoreModuleObject.InitScoreModel(vModel);
        // isArena is forwarded so that in arena mode the opposing slot shows the user's own car.
        CarPkModuleObject.InitCarPKModel(vModel,isArena);
        BuyPropsModuleObject.InitScoreModel(vModel);
    }

    /// <summary>
    /// 重新購買道具按鈕(將placeholder的東西給清掉)
    /// </summary>
    public void OnCanCelButtonClick()
    {
        BuyPropsModuleObject.CleanCloneBetItem();
        CarPkModuleObject.ReSetModifyPicPos();
        // Placeholder items and sprite positions are reset before closing so the next Show starts
        // clean.
        BaseStackSequences_Controller.DoCloseObjectStatic();

        if (this.UIController != null)
        {        
            this.UIController.OnCompititionClose();
        }

    }

    /// <summary>
    /// 開始按鈕
    /// </summary>
    public void OnStartButtonClick(GameObject vobject)
    {
        // UIController is used without a null check here, unlike in cancel; the pressed button's
        // position becomes the path end point.
        if (this.UIController.mainController.DynamicPathCtrl != null)
        {
            this.UIController.mainController.DynamicPathCtrl.DynamicEndPos = vobject.transform.position;
        }
        this.UIController.OnJoinPkMatch(Model);
    }
}
