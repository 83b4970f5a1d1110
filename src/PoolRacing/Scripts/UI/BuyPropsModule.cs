/*
 * Shows a grid of props for sale, each with its price and the count the user already owns, and
 * sends buy requests. InitScoreModel stores the match model and asks HttpService_GetShopList for
 * the shop list, with this GameObject as receiver. CombieData rebuilds the items from a shop list
 * and then overlays owned counts from AppUserDataManager, while CreateItem builds them from a list
 * of owned-prop models instead. A click checks the cap of 99 and calls
 * HttpService_ClickToBuyProps, and ClickBuySuccess writes the new count into the matching item.
 * CreateItem, CombieData and ClickBuySuccess are private and never called here, so they can only
 * be reached by name, as SendMessage does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class BuyPropsModule : BaseItem
{
	public GameObject CopyItem;
	public UIGrid Grid;
	public HttpService_GetBuyPropsModuleItem				HttpService;
	public HttpService_GetShopList							HttpService_GetShopList;
	public HttpService_ClickToBuyProps						HttpService_ClickToBuyProps;
	/// <summary>
	/// Clones from the last build. It is null before the first build and after CleanCloneBetItem.
	/// </summary>
	private List<GameObject>								ArrayGameObject4Prefab;
	
	void Update()
	{
	} 

	public void InitScoreModel(CompititionMatchItemModel vModel)
	{
		// The inherited Model is set before the null check, so it is stored even when no request
		// can be sent.
		this.Model = vModel;

		if(this.HttpService_GetShopList == null)
		{
			Debug.LogError("[BuyPropsModule][CheckArrayGameObject4PrefabNotNull] is Null");
			return ;
		}

		this.HttpService_GetShopList.SendMessageObject = this.gameObject;
		this.HttpService_GetShopList.loadShopPropItemList();
	}

	private void CreateItem(object vObject)
	{
		Debug.Log("[BuyPropsModule][CreateItem]");
		this.CleanCloneBetItem();
		this.ArrayGameObject4Prefab = new List< GameObject >();
		// Expects an ArrayList of UserPropListItemModel. An entry of another type becomes null
		// through the as cast and reaches InitBuyPropsItem as null.
		ArrayList tmpObj = (ArrayList)vObject;
		int Count = tmpObj.Count;
		for (int i=0;i < Count;i++)
		{
			UserPropListItemModel tmpModel = tmpObj[i] as UserPropListItemModel;
			GameObject BetItem = (GameObject)Instantiate(this.CopyItem);
			UIButtonMessage tmpUIButtomMessage = BetItem.GetComponent<UIButtonMessage>();
			this.ArrayGameObject4Prefab.Add(BetItem);
			BetItem.name =i.ToString()+"PropsItem";
			BetItem.transform.parent = Grid.gameObject.transform;
			BetItem.transform.localPosition = Vector3.zero;
			BetItem.transform.localScale = Vector3.one;
			this.SetItemValue(ref BetItem, tmpModel);

			tmpUIButtomMessage.target = this.gameObject;
			tmpUIButtomMessage.functionName = "OnItemClick";

			// Set on every pass, but UIGrid acts on it only at its next update.
			Grid.repositionNow=true;
		}
	}

	private void CombieData(object vObject)
	{
		// First builds the items from the shop list, then sets each item's owned count by matching
		// pk against ItemPK.
		this.CreateInstanceItem(vObject);

		if(this.ArrayGameObject4Prefab == null)
			return ;

		ArrayList tmpObder = AppUserDataManager.curUserRallyItemList().getList();
		// With no owned list at all, every item shows 0 and a gray picture.
		if(tmpObder == null)
		{
			for(int i = 0; i < this.ArrayGameObject4Prefab.Count; i ++)
			{
				BuyPropsItem tmpItem = ((GameObject)this.ArrayGameObject4Prefab[i]).GetComponent<BuyPropsItem>();
				tmpItem.number.text = "0";
				tmpItem.SetPicGray();
			}
			return ;
		}

		UserPropListItemModel tmpModel=null;
		BuyPropsItem tmpObject = null;
		for(int i=0;i < this.ArrayGameObject4Prefab.Count ;i++)
		{
			tmpObject = ((GameObject)this.ArrayGameObject4Prefab[i]).GetComponent<BuyPropsItem>();
			// Each entry that does not match resets the item to 0 and gray, and a match overwrites
			// that and ends the scan. So an item ends with either its owned count or 0. Example:
			// owned [A:3, B:5] and item B gives 0 after A, then 5 after B. An empty owned list
			// leaves the item as InitBuyPropsItem set it.
			for(int j = 0; j < tmpObder.Count ; j ++)
			{
				tmpModel = (UserPropListItemModel)tmpObder[j];
				if(tmpModel.pk.Equals(tmpObject.ItemPK))
				{
					tmpObject.number.text = tmpModel.num.ToString();
					tmpObject.SetPic(tmpModel);
					break;
				}
				else
				{
					tmpObject.number.text = "0";
					tmpObject.SetPicGray();
				}
			}
		}
	}

	private void SetItemValue(ref GameObject vObject, UserPropListItemModel vModelData)
	{
		// Objects without a BuyPropsItem are skipped without any message.
		BuyPropsItem tmpBuyPropsItem = vObject.GetComponent<BuyPropsItem>();
		if(tmpBuyPropsItem == null)
		{
			return ;
		}

		tmpBuyPropsItem.InitBuyPropsItem(vModelData);
	}

	private void SetItemValue(ref BuyPropsItem vObject, ShopItemListModel vModelData)
	{
		if(vObject == null)
		{
			return ;
		}

		vObject.InitBuyPropsItem(vModelData);
	}

	// 设置定价
	private void SetItemPirceOrGem(ref int nType, ref string strData, ref BuyPropsItem BuyObject)
	{
		if(BuyObject == null)
		{
			return ;
		}

		// nType 0 adds the gold word and any other value adds the gem word, so "500" with type 0
		// shows as "500" followed by the gold text.
		BuyObject.price.text = string.Format("{0}{1}", strData, (nType == 0)?XMLTools.ReadItemText("MenuSceneStr/Gold"):XMLTools.ReadItemText("MenuSceneStr/Gem"));
	}

	// 设置商品的数量
	private void SetItemCount(ref BuyPropsItem BuyObject, ArrayList vlist, int nCountItem)
	{
		if(vlist != null)
		{
			for(int i = 0; i < nCountItem; i ++)
			{
				UserPropListItemModel tmpModel = (UserPropListItemModel)vlist[i];
				if(BuyObject.ItemPK.Equals(tmpModel.pk))
				{
					BuyObject.number.text = tmpModel.num.ToString();
					BuyObject.SetPic(tmpModel);
				}
				else
				{
					BuyObject.number.text = "0";
					BuyObject.SetPicGray();
				}
			}
		}
		BuyObject.number.text = "0";
		BuyObject.SetPicGray();
	}

	/// <summary>
	/// Returns 0 and the price when the matching item's gem is 0, and otherwise 1 and the gem
	/// amount. If no pk matches, it returns 0 and leaves strPrice unchanged.
	/// </summary>
	private int GetPriceFromPKInShopList(string strPK, ArrayList vlist, ref string strPrice)
	{
		int Count = vlist.Count;
		for(int i = 0; i < Count; i ++)
		{
			ShopItemListModel model = (ShopItemListModel)vlist[i];
			if(strPK.Equals(model.pk))
			{
				if(model.gem == 0)
				{

					strPrice = model.price.ToString();
					return 0;
				}
				else
				{
					strPrice = model.gem.ToString();
					return 1;
				}
			}
		}
		return 0;
	}
	
	private void CreateInstanceItem(object vObject)
	{
		this.CleanCloneBetItem();
		this.ArrayGameObject4Prefab = new List< GameObject >();

		// Expects an ArrayList of ShopItemListModel. Each clone is filled from its own model, and
		// its price is then looked up in the same list by ItemPK, so the first entry with that pk
		// decides price and currency.
		ArrayList tmpList = (ArrayList)vObject;
		string strPK = string.Empty;
		string strPrice = string.Empty;
		int nType = 0;

		ArrayList tmpListUser = AppUserDataManager.curUserRallyItemList().getList();

		for (int i = 0; i < tmpList.Count ; i ++)
		{
			// Reset for each item so that a failed lookup shows an empty price instead of the
			// previous item's.
			strPrice = string.Empty;
			strPK = string.Empty;
			nType = 0;
			GameObject BetItem = (GameObject)Instantiate(this.CopyItem);
			UIButtonMessage tmpUIButtomMessage = BetItem.GetComponent<UIButtonMessage>();
			BetItem.name = i.ToString() + "PropsItem";
			BetItem.transform.parent = Grid.gameObject.transform;
			BetItem.transform.localPosition = Vector3.zero;
			BetItem.transform.localScale = Vector3.one;

			BuyPropsItem tmpPropsItem = BetItem.GetComponent<BuyPropsItem>();
			this.SetItemValue(ref tmpPropsItem, ((ShopItemListModel)tmpList[i]));
			strPK = tmpPropsItem.ItemPK;
			nType = this.GetPriceFromPKInShopList(strPK, tmpList, ref strPrice);
			this.SetItemPirceOrGem(ref nType, ref strPrice, ref tmpPropsItem);
			
			tmpUIButtomMessage.target = this.gameObject;
			tmpUIButtomMessage.functionName = "OnItemClick";
			
			Grid.repositionNow = true;
			this.ArrayGameObject4Prefab.Add(BetItem);
		}
	}

	private void OnItemClick(GameObject vObject)
	{
		BuyPropsItem tmpBuyProps = (BuyPropsItem)vObject.GetComponent<BuyPropsItem>();
		string strPK = tmpBuyProps.ItemPK;
		string strID = tmpBuyProps.ItemID;
		// The label holds the owned count, and int.Parse throws on text that is not a number.
		int nCount = int.Parse(tmpBuyProps.number.text);
		// At 99 the click is ignored, while 98 still sends a request.
		if((nCount + 1) > 99)
		{
			return ;
		}
		this.HttpService_ClickToBuyProps.SendMessageObject = this.gameObject;
		this.HttpService_ClickToBuyProps.OnClickToBuyItemList(strID, strPK);
	}

	private void ClickBuySuccess(object vobject)
	{
		Debug.LogError("[BuyPropsModule][ClickBuySuccess]");
		// The callback argument must be a CClickBuyItem, whose Num is the new owned count for Pk.
		CClickBuyItem tmpItem = (CClickBuyItem)vobject;
		int Count = this.ArrayGameObject4Prefab.Count;

		for(int i = 0; i < Count; i ++)
		{
			BuyPropsItem tmpBuyPropsItem = ((GameObject)this.ArrayGameObject4Prefab[i]).GetComponent<BuyPropsItem>();
			// Only the first item with that pk is updated.
			if(tmpBuyPropsItem.ItemPK.Equals(tmpItem.Pk))
			{
				// A Num of 98 or less updates the picture and label, and 99 or more leaves them
				// unchanged.
				if((tmpItem.Num + 1) <= 99)
				{
					tmpBuyPropsItem.ReSetPicForAddingCount(tmpItem.Num);
					tmpBuyPropsItem.number.text = tmpItem.Num.ToString();
				}
				break;
			}
		}
	}

	public void CleanCloneBetItem()
	{
		if ( this.ArrayGameObject4Prefab != null)
		{
			int Count = this.ArrayGameObject4Prefab.Count;
			for (int i = 0; i < Count; i++)
			{
				// Unity defers Destroy to the end of the frame, so the objects can outlive the
				// list being cleared and set to null.
				Destroy(this.ArrayGameObject4Prefab[i]);
			}
			this.ArrayGameObject4Prefab.Clear();
			this.ArrayGameObject4Prefab = null;
		}
	}
}
