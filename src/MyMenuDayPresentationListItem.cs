/*
 * Fills one daily reward row from its model. It picks frame and tag sprites and a status text by
 * the type "old", "cur" or "new", writes the gem and gold counts, then lays the reward labels and
 * icons out left to right from their rendered widths. itemOnClick forwards a click by method name
 * to target.
 */
using UnityEngine;

public class MyMenuDayPresentationListItem : MonoBehaviour
{
    public UserDayPresentListItemModel itemListModel;

    public GameObject target;
    public string functionName;
    public TweenPosition tweenAction;

    public UISprite bg;
    public UISprite itemIcon;
    public UILabel title;
    public UISprite titleBg;
    
    //奖励
    public UILabel contentTitle;

    public UILabel gemLabel;
    public Transform gemPoivt;
    public UISprite gemIcon;

    public UILabel goldLabel;
    public Transform goldPoivt;
    public UISprite goldIcon;

    public UISprite tagIcon;
    public UILabel tagTitle;

    public void fixItemView()
    {
        if (itemListModel == null)
        {
            return;
        }
        
        itemIcon.spriteName = "itemGift";
        itemIcon.MakePixelPerfect();

        title.text = itemListModel.msg;
        string _tardDoTitleStr = string.Empty;
        // Any other type leaves the sprites unchanged and sets the tag text to empty.
        if (itemListModel.type == "old")
        {
            bg.spriteName = "UI_Frame_blue_38-40-18-26";
            titleBg.spriteName = "UI_Frame_blue_17-18";
            tagIcon.spriteName = "icon_gary";
            _tardDoTitleStr = XMLTools.ReadItemText("MenuSceneStr/GotReWard");
        }
        else if (itemListModel.type == "cur")
        {
            bg.spriteName = "UI_Frame_yellow_38-40-18-26";
            titleBg.spriteName = "UI_Frame_yellow_17-18";
            tagIcon.spriteName = "icon_green";
            _tardDoTitleStr = XMLTools.ReadItemText("MenuSceneStr/CurReWard");
        }
        else if (itemListModel.type == "new")
        {
            bg.spriteName = "UI_Frame_blue_38-40-18-26";
            titleBg.spriteName = "UI_Frame_blue_17-18";
            tagIcon.spriteName = "icon_gary";
            _tardDoTitleStr = XMLTools.ReadItemText("MenuSceneStr/NotReWard");
        }
        tagTitle.text = _tardDoTitleStr;

        gemLabel.text = itemListModel.gem.ToString();
        goldLabel.text = itemListModel.gold.ToString();


        // tmpA accumulates x positions. The gem label goes after contentTitle's rendered width
        // (scale × relativeSize) plus 45; the gem pivot follows the gem label's width plus 6. For
        // example, a width of 80 puts the label at 125, and a label width of 40 then puts the
        // pivot at 171.
        float tmpA = (contentTitle.transform.localScale.x * contentTitle.relativeSize.x) + 45;
        gemLabel.transform.localPosition = new Vector3(tmpA,gemLabel.transform.localPosition.y,gemLabel.transform.localPosition.z);

        tmpA += (gemLabel.transform.localScale.x * gemLabel.relativeSize.x + 6);
        gemPoivt.transform.localPosition =new Vector3(tmpA,gemPoivt.transform.localPosition.y,gemPoivt.transform.localPosition.z);

        // This step adds the product of gemIcon's and gemPoivt's x scales, plus 45, before the
        // gold label. The gold pivot then follows the gold label's width plus 6.
        tmpA += (gemIcon.transform.localScale.x * gemPoivt.transform.localScale.x + 45);
        goldLabel.transform.localPosition = new Vector3(tmpA, goldLabel.transform.localPosition.y, goldLabel.transform.localPosition.z);

        tmpA += (goldLabel.transform.localScale.x * goldLabel.relativeSize.x + 6);
        goldPoivt.transform.localPosition = new Vector3(tmpA,goldPoivt.transform.localPosition.y,goldPoivt.transform.localPosition.z);
        
    }

    private void itemOnClick()
    {
        // With an empty functionName, clicks do nothing. Rows filled by pushListContent get an
        // empty name, so they stay inert.
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }
        if (target == null)
        {
            // With no target set, the message is sent to the row itself.
            target = this.gameObject;
        }
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
