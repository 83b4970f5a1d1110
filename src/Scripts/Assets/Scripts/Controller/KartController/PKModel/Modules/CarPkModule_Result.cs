/*
 * Fills the match result card for creator and joiner, including scores and win or lose medals.
 * Nested null checks guard each side's stat labels, and each score is prefixed with the localized
 * "MenuSceneStr/Get" text. After the pictures and level sprites are set, each name and level
 * sprite pair is repositioned from BackUpCarPkModuleSpriteAndLabelPos. The medals are chosen by
 * whether the creator won.
 */
using UnityEngine;


public class CarPkModule_Result : BaseItem
{
    public UILabel CarName = null;
    public UILabel UserName = null;
    public UILabel Speed = null;
    public UILabel Attack = null;
    public UILabel HP = null;
    public UILabel Oil = null;
    public UILabel Score = null;

    public UILabel JoinCarName = null;
    public UILabel JoinUserName = null;
    public UILabel JoinSpeed = null;
    public UILabel JoinAttack = null;
    public UILabel JoinHP = null;
    public UILabel JoinOil = null;
    public UILabel JoinScore = null;


    public UISprite CarPic = null;
    public UISprite CarModifyLevel = null;
    public UISprite UserMedal = null;  

    public UISprite JoinCarPic = null;
    public UISprite JoinCarModifyLevel = null;
    public UISprite JoinUserMedal = null;

    

    // Update is called once per frame
    void Update()
    {

    }

 
    public void InitCarPKModel(CompititionMatchItemModel vModel)
    {
        // Model is assigned even when vModel is null, before the early return.
        Model = vModel;

        //因為有時候自己贏了的話，rival資訊可能會是空白
        if (vModel == null)
        {
            return;
        }

        //**發起者**//
        if (IsObjectTypeNull<CompititionMatchItemUserInfoModel>(vModel.createInfo) == false)
        {
            // Stats are written only when userInfo, carInfo and property are all non-null;
            // otherwise these labels keep whatever text they already had.
            if (IsObjectTypeNull<CarModel>(vModel.createInfo.carInfo) == false)
            {
                if (IsObjectTypeNull<CarPropertyModel>(vModel.createInfo.carInfo.property) == false)
                {
                    this._baseFunction_SetLabelText(ref CarName, vModel.createInfo.carInfo.name);
                    this._baseFunction_SetLabelText(ref UserName, vModel.createInfo.userName);
                    this._baseFunction_SetLabelText(ref Speed, vModel.createInfo.carInfo.property.maxSpeed.ToString());
                    this._baseFunction_SetLabelText(ref Attack, vModel.createInfo.carInfo.property.attack.ToString());
                    this._baseFunction_SetLabelText(ref HP, vModel.createInfo.carInfo.property.hp.ToString());
                    this._baseFunction_SetLabelText(ref Oil, vModel.createInfo.carInfo.property.defense.ToString());
                }
            }
        }

        // Unlike the stats, the creator score is read without the createInfo check, so createInfo
        // must be non-null here.
        this._baseFunction_SetLabelText(ref Score, vModel.createInfo.userScore.ToString());
        // The localized prefix is placed directly before the score with no separator, so a score
        // of 120 shows as the prefix text followed by "120".
        this.Score.text = string.Format("{0}{1}", XMLTools.ReadItemText("MenuSceneStr/Get"), this.Score.text);

        //**參與者**//
        if (IsObjectTypeNull<CompititionMatchItemUserInfoModel>(vModel.joinInfo) == false)
        {
            // Same three-level guard for the joining side; a blank rival leaves the join stat
            // labels untouched.
            if (IsObjectTypeNull<CarModel>(vModel.joinInfo.carInfo) == false)
            {
                if (IsObjectTypeNull<CarPropertyModel>(vModel.joinInfo.carInfo.property) == false)
                {

                    this._baseFunction_SetLabelText(ref JoinCarName, vModel.joinInfo.carInfo.name);
                    this._baseFunction_SetLabelText(ref JoinUserName, vModel.joinInfo.userName);
                    this._baseFunction_SetLabelText(ref JoinSpeed, vModel.joinInfo.carInfo.property.maxSpeed.ToString());
                    this._baseFunction_SetLabelText(ref JoinAttack, vModel.joinInfo.carInfo.property.attack.ToString());
                    this._baseFunction_SetLabelText(ref JoinHP, vModel.joinInfo.carInfo.property.hp.ToString());
                    this._baseFunction_SetLabelText(ref JoinOil, vModel.joinInfo.carInfo.property.defense.ToString());

                }
            }
        }

        // The join score is written only when joinInfo exists, with the same prefix format as the
        // creator score.
        if (IsObjectTypeNull<CompititionMatchItemUserInfoModel>(vModel.joinInfo) == false)
        {
            this._baseFunction_SetLabelText(ref JoinScore, vModel.joinInfo.userScore.ToString());
            this.JoinScore.text = string.Format("{0}{1}", XMLTools.ReadItemText("MenuSceneStr/Get"), this.JoinScore.text);
        }
        //------------

        this._baseFunction_SetSpriteName(ref CarPic, vModel.createInfo.carInfo.pk, true);
        // The creator picture on the line above reads createInfo.carInfo unguarded, so the
        // creator's car must exist when a result is shown.
        this._baseFunction_SetSpriteName(ref CarModifyLevel,base.GetCarModifyLevelSpriteName(vModel), true);
        // The join picture needs both joinInfo and its carInfo; if either is missing the sprite
        // keeps its previous image.
        if (IsObjectTypeNull<CompititionMatchItemUserInfoModel>(vModel.joinInfo) == false && IsObjectTypeNull<CarModel>(vModel.joinInfo.carInfo) == false)
        {
            this._baseFunction_SetSpriteName(ref JoinCarPic, vModel.joinInfo.carInfo.pk, true);
        }
        // The join level sprite is set even without joinInfo, since the helper receives the whole
        // model rather than joinInfo.
        this._baseFunction_SetSpriteName(ref JoinCarModifyLevel,base.GetCarModifyLevelSpriteName(vModel, true), true);
        //------------

        //主角與對手的名字都要動態的去配置距離
        this.DynamicPosForLabelAndSprite(ref CarName, ref CarModifyLevel,BackUpCarPkModuleSpriteAndLabelPos, 3f);
        // Both pairs use the same stored positions with a spacing of 3, so they are laid out
        // identically.
        this.DynamicPosForLabelAndSprite(ref JoinCarName, ref JoinCarModifyLevel, BackUpCarPkModuleSpriteAndLabelPos,3f);

        //----判斷輸贏----//
        if (IsCreateUserWin(vModel) == true)
        {
            // The outcome is judged from the creator's side, and the two medals are always
            // opposite: a creator win gives creator MedalWin and joiner MedalFailure, and any
            // other result swaps them.
            this._baseFunction_SetSpriteName(ref UserMedal, MedalWin, false);
            this._baseFunction_SetSpriteName(ref JoinUserMedal, MedalFailure, false);
        }
        else
        {
            this._baseFunction_SetSpriteName(ref UserMedal, MedalFailure, false);
            this._baseFunction_SetSpriteName(ref JoinUserMedal, MedalWin, false);
        }



    }



}
