/*
 * Shows one car-part entry in the warehouse list: its sprite, title, progress and combine-state
 * tag come from a MyCarPartShopModel through the base-class helpers. Whether enough parts are
 * owned is decided once at init and stored. A click uses that stored result to open either the
 * combination dialog or the view dialog, passing the model and the message center.
 */
using UnityEngine;
using ASGameCore;

public class MyWareHouseItem : BaseItem_WareHouse
{
    /// <summary>
    /// 小车Sprite
    /// </summary>
    public UISprite CarPic;

    /// <summary>
    /// 用户拥有CarPart的Sprite
    /// </summary>
    public UISprite Tag;

    /// <summary>
    /// 用户拥有的小车Part数量
    /// </summary>
    public UILabel CurrentProgressLabel;

    /// <summary>
    /// 合成小车的名字
    /// </summary>
    public UILabel WarehouseName;
    
    [HideInInspector]
    public MyWarehouseDialog MyWarehouseDialog_View;

    [HideInInspector]
    public MyWarehouseDialog MyWarehouseDialog_Combination;
    
    /// <summary>
    /// Item的Model
    /// </summary>
    private MyCarPartShopModel _Model;

    /// <summary>
    /// Cached at init time, so a click uses the owned count as it was when the item was built.
    /// </summary>
    private bool IsConbine;

    public void InitMyWareHouseItem(object vObject)
    {

        // The value must be a MyCarPartShopModel; a null value is logged and leaves the item
        // unset.
        MyCarPartShopModel vCarPartShopModel = (MyCarPartShopModel)vObject;

        if (vCarPartShopModel == null)
        {
            Debug.LogError("[MyWareHouseItem][InitMyWareHouseItem] model is Null!!!");
            return;
        }
        _Model = vCarPartShopModel;

        // The car sprite is looked up by carPk, so the atlas needs a sprite with that name.
        _baseFunction_SetSpriteName(ref CarPic, _Model.carPk, true);
        _baseFunction_SetLabelText(ref WarehouseName, _Model.title);
        _baseFunction_SetLabelText(ref CurrentProgressLabel, GetCurrentProgressByModel(_Model));

        _baseFunction_SetSpriteName(ref Tag, GetCurrentStateByNumberByModel(_Model), true);
        // Uses the same comparison as the tag sprite, so the dialog choice matches the tag shown.
        IsConbine = IsCarPartsNumMoreThanCanCombinedNumberByModel(_Model);

    }

    //按钮事件
    private void OnMyCarPartItemClick()
    {
        // The check stops only when both dialogs are missing.
        if (MyWarehouseDialog_View == null && MyWarehouseDialog_Combination==null)
        {
            Debug.LogError("[MyWareHouseItem][OnMyCarPartItemClick] MyWarehouseDialog is Null!!!");
            return;
        }

        object mObject = _Model;
		GameObject vGameObject=null;
        // Each branch shows the dialog through the stack controller, makes sure it is active, and
        // then initializes it with the model.
        if (IsConbine)
        {
            vGameObject = MyWarehouseDialog_Combination.gameObject;
            BaseStackSequences_Controller.DoShowObjectStatic(vGameObject);
            CheckAndSetGameObjectActive(ref vGameObject);
            // The message center is handed over before InitDialog, so the dialog has it when it
            // builds its content.
            MyWarehouseDialog_Combination.WareHouseMessageCenter = WareHouseMessageCenter;
            MyWarehouseDialog_Combination.InitDialog(mObject); 
        }
        else
        {
            vGameObject = MyWarehouseDialog_View.gameObject;
            BaseStackSequences_Controller.DoShowObjectStatic(vGameObject);
            CheckAndSetGameObjectActive(ref vGameObject);
            MyWarehouseDialog_View.WareHouseMessageCenter = WareHouseMessageCenter;
            MyWarehouseDialog_View.InitDialog(mObject);
        }
    }
}
