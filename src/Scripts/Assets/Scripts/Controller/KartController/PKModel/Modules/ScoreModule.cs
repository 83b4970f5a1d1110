/*
 * Writes the reward and entry-price labels of a match. SetModel picks the bonus text by outcome:
 * the win template when the user won, the lose template when the match ended without a win, and
 * otherwise the plain total followed by its type.
 */
using UnityEngine;


public class ScoreModule : BaseItem
{
    public UILabel BonusLabel = null;
    public UILabel IntoGamePriceLabel = null;

    // Update is called once per frame
    void Update()
    {

    }


    public void InitScoreModel(CompititionMatchItemModel vModel)
    {
        Model = vModel;
        SetModel(vModel); 

        //進場物品費用
        if (IntoGamePriceLabel != null)
        {
            // The entry price is formatted as value, one space, type, for example "50" then a
            // space then the type text.
            IntoGamePriceLabel.text
                = string.Format("{0} {1}", _baseFunction_GetBonusValue(vModel), GetTypeString(vModel));
        }
    }

    private void SetModel(CompititionMatchItemModel vModel)
    {
        string BonusString = string.Empty;
        //如果是贏了
        if (IsCurrentUserWin(vModel) == true)
        {
            BonusString =
                string.Format(XMLTools.ReadItemText(XMLPath_WinBonus), _baseFunction_GetTotalValue(vModel), GetTypeString(vModel));
        }
        //輸了
        else if (IsMatchEnd(vModel) == true)
        {
            BonusString =
                string.Format(XMLTools.ReadItemText(XMLPath_LoseBonus), _baseFunction_GetTotalValue(vModel),GetTypeString(vModel));
        }
        else
        {
            // In an unfinished match the total and type are joined with no separator and no
            // template text.
            BonusString = _baseFunction_GetTotalValue(vModel) + GetTypeString(vModel);
        }

        _baseFunction_SetLabelText(ref BonusLabel, BonusString);
    }
}
