/*
 * Fills a two-sided head-to-head card. The left side always comes from vModel.createInfo. The
 * right side comes from vModel.joinInfo, or in arena mode from the current user's own car and
 * name. Once each name and modify-level sprite is set, DynamicPosForLabelAndSprite places the
 * sprite relative to its name label with a spacing of 3. ReSetModifyPicPos moves both sprites back
 * to CarModifyPosBackUp so the next card starts from the same layout.
 */
using UnityEngine;


public class CarPkModule : BaseItem
{
    public UILabel CarName = null;
    public UILabel UserName = null;
    public UILabel Speed = null;
    public UILabel Attack = null; 
    public UILabel HP = null;          
    public UILabel Oil = null;

    public UILabel JoinCarName = null;
    public UILabel JoinUserName = null;
    public UILabel JoinSpeed = null;
    public UILabel JoinAttack = null;
    public UILabel JoinHP = null;
    public UILabel JoinOil = null;

    public UISprite CarPic = null;
    public UISprite CarModifyLevel = null;

    public UISprite JoinCarPic = null;
    public UISprite JoinCarModifyLevel = null;

    /// <summary>
    /// One stored position serves as the reset point for both level sprites; it stays Vector3.zero
    /// unless set in the inspector.
    /// </summary>
    public Vector3 CarModifyPosBackUp = Vector3.zero;//CarModifyLevel的位置

	// Update is called once per frame
	void Update () {
	
	}

    public void InitCarPKModel(CompititionMatchItemModel vModel,bool isArena = false)
    {
        Model = vModel;


        // Creator side; createInfo and its carInfo and property are read without null checks, so
        // they must be present. Oil shows property.defense.
        this._baseFunction_SetLabelText(ref CarName, vModel.createInfo.carInfo.name);
        this._baseFunction_SetLabelText(ref UserName, vModel.createInfo.userName);
        this._baseFunction_SetLabelText(ref Speed, vModel.createInfo.carInfo.property.maxSpeed.ToString());
        this._baseFunction_SetLabelText(ref Attack, vModel.createInfo.carInfo.property.attack.ToString());
        this._baseFunction_SetLabelText(ref HP, vModel.createInfo.carInfo.property.hp.ToString());
        this._baseFunction_SetLabelText(ref Oil, vModel.createInfo.carInfo.property.defense.ToString());

        
        this._baseFunction_SetSpriteName(ref CarPic, vModel.createInfo.carInfo.pk, true);
        // The level-sprite helper is called here without the second argument and for the join side
        // with true.
        this._baseFunction_SetSpriteName(ref CarModifyLevel, base.GetCarModifyLevelSpriteName(vModel), true);
        // Positioning runs only after both the name text and the sprite are set, so it works on
        // their final contents.
        this.DynamicPosForLabelAndSprite(ref CarName, ref CarModifyLevel,3f);
        //----------

        if (!isArena)
        {
            // Normal mode reads joinInfo unguarded, so a match shown here needs a joining player.
            this._baseFunction_SetLabelText(ref JoinCarName, vModel.joinInfo.carInfo.name);
            this._baseFunction_SetLabelText(ref JoinUserName, vModel.joinInfo.userName);
            this._baseFunction_SetLabelText(ref JoinSpeed, vModel.joinInfo.carInfo.property.maxSpeed.ToString());
            this._baseFunction_SetLabelText(ref JoinAttack, vModel.joinInfo.carInfo.property.attack.ToString());
            this._baseFunction_SetLabelText(ref JoinHP, vModel.joinInfo.carInfo.property.hp.ToString());
            this._baseFunction_SetLabelText(ref JoinOil, vModel.joinInfo.carInfo.property.defense.ToString());

            
            this._baseFunction_SetSpriteName(ref JoinCarPic, vModel.joinInfo.carInfo.pk, true);
            this._baseFunction_SetSpriteName(ref JoinCarModifyLevel, base.GetCarModifyLevelSpriteName(vModel, true), true);
        }
        else
        {
            // In arena mode the join slot shows the current user's own car and name, so the user
            // fills the joiner's place against the creator.
            this._baseFunction_SetLabelText(ref JoinCarName, GetCurrentCarModel().name);
            this._baseFunction_SetLabelText(ref JoinUserName, base.GetCurrentUserName());
            this._baseFunction_SetLabelText(ref JoinSpeed, GetCurrentCarModel().property.maxSpeed.ToString());
            this._baseFunction_SetLabelText(ref JoinAttack, GetCurrentCarModel().property.attack.ToString());
            this._baseFunction_SetLabelText(ref JoinHP, GetCurrentCarModel().property.hp.ToString());
            this._baseFunction_SetLabelText(ref JoinOil, GetCurrentCarModel().property.defense.ToString());


            this._baseFunction_SetSpriteName(ref JoinCarPic, GetCurrentCarModel().pk, true);
            this._baseFunction_SetSpriteName(ref JoinCarModifyLevel, base.GetCurrentUserModifyLevelSpriteName(), true);
        }


        // The join pair is positioned after whichever branch filled it, so both modes get the same
        // layout step.
        this.DynamicPosForLabelAndSprite(ref JoinCarName, ref JoinCarModifyLevel, 3f);
    }

    public void ReSetModifyPicPos()
    {
        // Both sprites return to the same stored position regardless of where
        // DynamicPosForLabelAndSprite moved them.
        CarModifyLevel.transform.localPosition = CarModifyPosBackUp;
        JoinCarModifyLevel.transform.localPosition = CarModifyPosBackUp;
    }
}
