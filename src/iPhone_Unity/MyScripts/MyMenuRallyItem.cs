/*
 * Fills one row from itemModel: name, fenshu and paiming labels, an icon for small paiming values,
 * a name background that marks the row whose userId matches the one passed in, and a car icon
 * named by carPk with a fallback sprite.
 */
using UnityEngine;

public class MyMenuRallyItem : MonoBehaviour {

    public RallyItemListModel itemModel;
    public TweenPosition tweenAction;
    public GameObject target;
    public string functionName;
    public UILabel fenshuLabel;
    public UILabel nameLabel;
    public UILabel paimingLabel;
    public UISprite carIcon;
    public UISprite nameBg;
    public UISprite paimingIcon;

    public void fixItemView(string userId)
    {
        if (itemModel == null)
        {
            return;
        }
      
        // Hidden first so it shows only for paiming below 4, whatever state it had before.
        paimingIcon.gameObject.SetActive(false);
        if (itemModel.paiming < 4)
        {
            // Values 1, 2 and 3 get their own sprite; any other value below 4, such as 0, takes
            // the third one.
            switch (itemModel.paiming)
            {
                case 1:
                    paimingIcon.spriteName = "modal_1st";
                    break;
                case 2:
                    paimingIcon.spriteName = "modal_2nd";
                    break;
                case 3:
                    paimingIcon.spriteName = "modal_3rd";
                    break;
                default:
                    paimingIcon.spriteName = "modal_3rd";
                    break;
            }
            paimingIcon.MakePixelPerfect();
            paimingIcon.gameObject.SetActive(true);
        }
        nameLabel.text = itemModel.name;
        fenshuLabel.text = itemModel.fenshu.ToString();
        paimingLabel.text = itemModel.paiming.ToString();

        if (userId == itemModel.userId)
        {
            nameBg.spriteName = "frame_rank_orange_20";
        }else
        {
            nameBg.spriteName = "frame_rank_blue_20";
        }
        carIcon.spriteName = itemModel.carPk;
        if (carIcon.GetAtlasSprite() == null || itemModel.carPk == null)
        {
            carIcon.spriteName = "vehicle_mini";
        }
        // The icon's scale is set from the inner width and height of the sprite finally chosen,
        // after the fallback.
        carIcon.transform.localScale = new Vector3(carIcon.GetAtlasSprite().inner.width, carIcon.GetAtlasSprite().inner.height, 1);
    }

}
