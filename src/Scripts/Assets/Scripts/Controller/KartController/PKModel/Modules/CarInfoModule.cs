/*
 * Fills the car name, four stat labels, car picture and modify-level sprite of the
 * challenge-creation screen. For a new match the data comes from the current user's car through
 * BaseItem helpers. When continuing, it comes from Model.createInfo.carInfo.
 */
using UnityEngine;


//CreateChallengeMatchPanel利用的子元件(要使用自己車子跟配件資訊)
public class CarInfoModule : BaseItem
{
    public UILabel CarName = null;

    public UILabel Speed = null;
    public UILabel Attack = null;
    public UILabel HP = null;
    public UILabel Oil = null;

    public UILabel CoplitSpeed = null;
    public UILabel CoplitAttack = null;
    public UILabel CoplitHP = null;
    public UILabel CoplitOil = null;
    public UISprite CarModifyLevel = null;

    public UISprite CarPic = null; 

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each stat label gets the base value from the car property first, then has the user's added
    /// bonus text appended; the Oil label shows property.defense. Both branches pass false to the
    /// GetUserAdding helpers: the first passes isPlayContinue, which is false there, and the second
    /// passes !isPlayContinue, which is also false there.
    /// </summary>
    public void InitCarInfoModule(CompititionMatchItemModel vModel,bool isPlayContinue = false)
    {
        // Model is stored before any label is written because the continue branch reads
        // Model.createInfo directly.
        Model = vModel;

        if (!isPlayContinue)
        {
            _baseFunction_SetLabelText(ref CarName,GetCurrentCarModel().name);
            _baseFunction_SetLabelText(ref Speed,GetCurrentCarModel().property.maxSpeed.ToString());
            _baseFunction_AddLabelText(ref Speed, GetUserAddingSpeed(vModel,isPlayContinue));
            _baseFunction_SetLabelText(ref Attack,GetCurrentCarModel().property.attack.ToString());
            _baseFunction_AddLabelText(ref Attack, GetUserAddingAttack(vModel, isPlayContinue));
            _baseFunction_SetLabelText(ref HP,GetCurrentCarModel().property.hp.ToString());
            _baseFunction_AddLabelText(ref HP, GetUserAddingHp(vModel, isPlayContinue));
            _baseFunction_SetLabelText(ref Oil,GetCurrentCarModel().property.defense.ToString());
            _baseFunction_AddLabelText(ref Oil, GetUserAddingDefense(vModel, isPlayContinue));
            _baseFunction_SetSpriteName(ref CarPic,GetCurrentCarModel().pk,true);
            _baseFunction_SetSpriteName(ref CarModifyLevel, GetCurrentUserModifyLevelSpriteName(), true);
        }
        else
        {
            // In continue mode the car shown is the one recorded at match creation rather than the
            // user's current car.
            _baseFunction_SetLabelText(ref CarName, Model.createInfo.carInfo.name);
            _baseFunction_SetLabelText(ref Speed, Model.createInfo.carInfo.property.maxSpeed.ToString());
            _baseFunction_AddLabelText(ref Speed, GetUserAddingSpeed(vModel,!isPlayContinue));
            _baseFunction_SetLabelText(ref Attack, Model.createInfo.carInfo.property.attack.ToString());
            _baseFunction_AddLabelText(ref Attack, GetUserAddingAttack(vModel, !isPlayContinue));
            _baseFunction_SetLabelText(ref HP, Model.createInfo.carInfo.property.hp.ToString());
            _baseFunction_AddLabelText(ref HP, GetUserAddingHp(vModel, !isPlayContinue));
            _baseFunction_SetLabelText(ref Oil, Model.createInfo.carInfo.property.defense.ToString());
            _baseFunction_AddLabelText(ref Oil, GetUserAddingDefense(vModel, !isPlayContinue));
            _baseFunction_SetSpriteName(ref CarPic, Model.createInfo.carInfo.pk,  true);
            // The level sprite name comes from the model here, while the new-match branch takes it
            // from the current user.
            _baseFunction_SetSpriteName(ref CarModifyLevel, GetUserModifyLevelSpriteName(Model), true);
        }
        

    }
}
