/*
 * Shows one rally prop slot: a price label from the shop model, an icon named by its pk, and an
 * owned count shown as at most 99. A click forwards this GameObject to the target's functionName
 * through SendMessage. updateUserDaoJuOwnNum then raises the shown count as units are queued.
 */
using UnityEngine;
using LitJson;

public class MyMenuRallyBeginRaceDaoJu : MonoBehaviour
{
	public UserPropListItemModel itemListModel;//user DaoJu item Model.
	
	public ShopItemListModel shopItemListModel;//shop item model.
	
	public GameObject target;
	public string functionName;
	
	public UISprite itemIcon;
    public UILabel name;
	public TweenPosition tweenAction;

    public UILabel count;
    public UISprite itemTag;

	private int userDisplayNum;
	
	
	private void itemOnClick()
	{
		// An empty functionName makes clicks do nothing; a missing target falls back to this
		// GameObject.
		if (string.IsNullOrEmpty(functionName))
		{
			return ;
		}

		if (target == null)
		{
			target = gameObject;
		}

		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		return ;
	}
	
	public void updateUserDaoJuOwnNum(int num)
	{
		// Starts from the owned count stored by fixItemView, which is not capped, so the shown
		// text can exceed 99.
		userDisplayNum += num;
		
		this.count.text = userDisplayNum.ToString();
		
        this.itemTag.spriteName = "UI_NO_Frame_15_17";
	}
	
	public void fixItemView()
	{
		if(this.shopItemListModel == null )
		{
			return ;
		}
		
		string typeStr = string.Empty;
		// Uses the first positive of gold price, gem and money; when all are zero, the label keeps
		// its earlier text.
		if(this.shopItemListModel.price > 0)
		{
            typeStr = XMLTools.ReadItemText("MenuSceneStr/Gold");
			name.text = shopItemListModel.price.ToString() + typeStr;
		}
		else if(this.shopItemListModel.gem > 0)
		{
            typeStr = XMLTools.ReadItemText("MenuSceneStr/Gem");
			name.text = shopItemListModel.gem.ToString() + typeStr;
		}
		else if(this.shopItemListModel.money > 0)
		{
            typeStr = XMLTools.ReadItemText("MenuSceneStr/RMB");
			name.text = shopItemListModel.money.ToString() + typeStr;
		}
		
		this.itemIcon.spriteName = shopItemListModel.pk;


        if (this.itemListModel != null)
        {
            if (this.itemListModel.num > 99)
            {
                this.count.text = "99";
            }
            else
            {
                this.count.text = this.itemListModel.num.ToString();
            }

            if (this.itemListModel.num == 0)
            {
                this.itemTag.spriteName = "UI_NO_Frame01_15_17";
            }
            else
            {
                this.itemTag.spriteName = "UI_NO_Frame_15_17";
            }

			this.userDisplayNum = this.itemListModel.num;
        }
        else
        {
            this.count.text = "0";
            this.itemTag.spriteName = "UI_NO_Frame01_15_17";
			this.userDisplayNum = 0;
        }

        this.itemTag.MakePixelPerfect();
		// When the atlas has no sprite named by the pk, a fixed fallback icon is used.
		if(this.itemIcon.GetAtlasSprite() == null)
		{
			this.itemIcon.spriteName = "itemAddgasoline";
		}
		this.itemIcon.MakePixelPerfect();
	}
}
