/*
 * Draws one rally group row from vModel and reports clicks to a chosen object: fixItemView sets
 * the title, icon and state sprite and text, and itemOnClick sends functionName to target with
 * this row as the argument.
 */
using UnityEngine;

public class MyMenuRallyGroupItem : MonoBehaviour {

    public RallyGroupItemListModel vModel;
    public GameObject target;
    public string functionName;
    public UISprite itemIcon;
    public UILabel name;
    public UILabel note;
    public UILabel stateTit;
    public UISprite stateIcon;
    public TweenPosition tweenAction;

    public void fixItemView()
    {
        if (vModel == null)
        {
            return;
        }
        name.text = vModel.title;
        itemIcon.spriteName = vModel.pic;
        // Falls back to a default sprite when the atlas has no sprite named by vModel.pic.
        if (itemIcon.GetAtlasSprite() == null)
        {
            itemIcon.spriteName = "icon_cup";
        }
        itemIcon.MakePixelPerfect();
      
        string tString = string.Empty;
        // A state other than the three checked leaves the state text empty; a state sprite missing
        // from the atlas also falls back.
        if (vModel.state == "open")
        {
            stateIcon.spriteName = "icon_green";
            tString = XMLTools.ReadItemText("MenuSceneStr/GroupOpen");
        }
        else if (vModel.state == "close")
        {
            stateIcon.spriteName = "icon_gary";
            tString = XMLTools.ReadItemText("MenuSceneStr/GroupClose");
        }
        else if (vModel.state == "wait")
        {
            stateIcon.spriteName = "icon_blue";
            tString = XMLTools.ReadItemText("MenuSceneStr/GroupNoOpen");
        }
        else
        {
            stateIcon.spriteName = "icon_blue";            
        }
        if (stateIcon.GetAtlasSprite() == null)
        {
            stateIcon.spriteName = "icon_blue";
        }
        stateTit.text = tString;
        stateIcon.MakePixelPerfect();
    }

    void itemOnClick()
    {
        // No method name means no message; a null target falls back to this row itself.
        if(string.IsNullOrEmpty(functionName))
        {
            return;
        }
        if(target == null)
        {
            target = this.gameObject;
        }
        target.SendMessage(functionName, this.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
