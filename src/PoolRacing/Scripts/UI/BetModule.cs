/*
 * Builds a grid of bet options from the server's PK group list and keeps track of which one is
 * selected. InitBetModule asks MainController to load the list and gives BetListCallBack as the
 * callback name. That callback destroys the old clones, makes one CopyItem per group, fills in its
 * picture and title, and puts the ChooseItem highlight under the item at index CurrentID - 1.
 * Clicks then update CurrentID, the ticket title and the highlight, and GetCurrentModel finds the
 * selected group again by id. With betting off, items get no click target and every item except
 * the selected one is dimmed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;

public class BetModule : BaseItem
{
	public MainController                   mainController;
	public GameObject                       CopyItem;
	public UIGrid							Grid;
	public UISprite						    ChooseItem;
	public Vector3							ChooseItemPos;
	public float							AlphaValue;
	[HideInInspector]
	public bool							    isCanBet=true;
	/// <summary>
	/// Holds a group id, but BetListCallBack also reads it as a one-based index, so the default 1
	/// highlights the first item.
	/// </summary>
	[HideInInspector]
	public int							    CurrentID = 1;
	/// <summary>
	/// Group list from the last non-empty callback, which GetCurrentModel searches. It stays null
	/// until such a callback arrives.
	/// </summary>
	private ArrayList						_BonusArry;
	private List<GameObject>				ArrayGameObject4Prefab=new List<GameObject>();
	/// <summary>
	/// Stays true until the highlight is placed in a build. CleanCloneBetItem sets it back to true,
	/// so each rebuild places the highlight again.
	/// </summary>
	private bool						    isInit=true;
	
	public UILabel							TitleTickets;
	public string							XML_Gold;
	public string							XML_Gem;

	void Update()
	{
	} 

	/// <summary>
	/// Passing false builds a view-only list. The list arrives later, in BetListCallBack, whose
	/// name is passed along with this GameObject.
	/// </summary>
	public void InitBetModule(bool vbBet = true)
	{
		if( this.mainController == null)
		{
			Debug.LogError("[BetModule][InitBetModule] MainController is Null!!!");
			return ;
		}
		isCanBet = vbBet;
		mainController.loadPKGroupListAction(gameObject,"BetListCallBack");
	}

	/// <summary>
	/// Linear search by id that returns null when no group has CurrentID. It needs _BonusArry,
	/// which only a non-empty BetListCallBack sets.
	/// </summary>
	public CompititionGroupModel GetCurrentModel()
	{
		int tmpCount = _BonusArry.Count;
		for(int i = 0; i < tmpCount; i ++)
		{
			CompititionGroupModel tmpModel = (CompititionGroupModel)this._BonusArry[i];
			if(tmpModel.id == this.CurrentID)
			{
				return tmpModel;
			}
		}
		return null;
	}

	private void BetListCallBack(MyReceiveFromServerModel vM)
	{
		// CleanCloneBetItem leaves the list null, so a new one is made before any clones are
		// added.
		this.CleanCloneBetItem();
		this.ArrayGameObject4Prefab= new List<GameObject>();

		// An empty result leaves the grid empty but keeps the previous _BonusArry and CurrentID.
		if(0==vM.listCount)
		{
			return;
		}

		int Count = vM.pkGroupList.Count;
		this._BonusArry = vM.pkGroupList;
		// The ticket title shows the first group's bonus until a click changes it.
		this.ReflashTitleTickets(vM.pkGroupList[0] as CompititionGroupModel);

		for(int i=0;i<Count;i++)
		{
			CompititionGroupModel tmpModel = vM.pkGroupList[i] as CompititionGroupModel;
			GameObject BetItem = (GameObject)Instantiate(this.CopyItem);

			if(!BetItem.activeSelf)
				BetItem.SetActive(true);

            ArrayGameObject4Prefab.Add(BetItem);

            BetItem.name =i.ToString()+"BetItem";
            BetItem.transform.parent = Grid.gameObject.transform;

            // Example: with CurrentID 2, the item at index 1 gets the highlight and CurrentID
            // becomes that group's id. Clearing isInit stops a second match in the same build.
            if(i == this.CurrentID - 1 && isInit == true)
            {
                ChooseItem.gameObject.SetActive(true);
				ChooseItem.enabled=true;
                this._baseMovingChooseItem(BetItem);
                this.CurrentID = tmpModel.id;
				isInit=false;
            }

			UISprite Pic = BetItem.transform.FindChild("ItemScale").FindChild("Pic").gameObject.GetComponent<UISprite>();
			Pic.spriteName = this._BonusSetPic(tmpModel);

			UILabel Text = BetItem.transform.FindChild("Text").gameObject.GetComponent<UILabel>();
			Text.text = tmpModel.title;
			
            BetItem.transform.localPosition = Vector3.zero;
            BetItem.transform.localScale = Vector3.one;

			global::BetItem tmpBetItem = (global::BetItem)BetItem.GetComponent<global::BetItem>();
			tmpBetItem.BetId=tmpModel.id;
            tmpBetItem.Model = tmpModel;

            // Only betting mode connects UIButtonMessage to OnItemClick, so in view-only mode the
            // items never report clicks here.
            if (isCanBet)
            {
                BetItem.GetComponent<UIButtonMessage>().target = gameObject;
                BetItem.GetComponent<UIButtonMessage>().functionName = "OnItemClick";
            }
			else 
			{
				// 如果当前不是OnClick的Item，并且不是显示状态
				if(i != this.CurrentID - 1)
				{
					Pic.alpha = this.AlphaValue;
					Text.alpha = this.AlphaValue;
				}
			}
		}
		// UIGrid lays out the new children on its next update.
		Grid.repositionNow=true;
	}

	// False 代表是错误
	private bool JudgeNumber(string vStr)
	{
		// Only the first byte is checked: true for ASCII '0' to '9' (48 to 57), and false for any
		// other byte or an empty string. Non-ASCII characters encode as '?' and so count as
		// non-digits.
		System.Text.ASCIIEncoding		Ast = new System.Text.ASCIIEncoding();
		byte[] Abyte = Ast.GetBytes(vStr);
		foreach(byte tmp in Abyte)
		{
			return (tmp>=48)&&(tmp<=57)?true:false;
		}
		return false;
	}

	// 把字符串中的数字提取出来
	public string ReturnNumberString(string vString)
	{
		// Keeps the digits in order and drops everything else, so "Lv12a" gives "12" and a string
		// with no digits gives an empty string.
		string rEffectiveCount = string.Empty; 
		int Count = vString.Length;
		for(int i = 0; i < Count; i ++)
		{
			if(this.JudgeNumber(vString[i].ToString()))
			{
				rEffectiveCount += vString[i].ToString();
			}
		}
		return rEffectiveCount;
	}

    /// <summary>
    /// Does nothing when the list is already null. Afterwards the list is null and has to be
    /// recreated before items are added.
    /// </summary>
    public void CleanCloneBetItem()
    {
        if (this.ArrayGameObject4Prefab != null)
        {
            int Count = this.ArrayGameObject4Prefab.Count;
            for (int i = 0; i < Count; i++)
            {
                Destroy(this.ArrayGameObject4Prefab[i]);
            }
			this.ArrayGameObject4Prefab.Clear();
            this.ArrayGameObject4Prefab = null;
			// Moves the highlight back under this module first, because Unity destroys a child
			// along with its parent at the end of the frame.
			this.ChooseItem.transform.parent=this.gameObject.transform;
			this.ChooseItem.gameObject.SetActive(false);
			isInit=true;
        }
    }

    /// <summary>
    /// UIButtonMessage passes in the clicked item's GameObject. Its BetItem supplies the title
    /// data, the new selected id and the highlight's new parent.
    /// </summary>
    private void OnItemClick(GameObject vObject)
    {
        BetItem tmpBetItem = (BetItem)vObject.GetComponent<BetItem>();
        this.ReflashTitleTickets(tmpBetItem.Model);
        this.CurrentID = tmpBetItem.BetId;

        this._baseMovingChooseItem(vObject);
    }

    private void _baseMovingChooseItem(GameObject vObjectFather)
    {
        // Reparenting keeps the highlight with its item inside the grid, and MakePixelPerfect then
        // resizes it to the sprite's native pixel size.
        this.ChooseItem.transform.parent = vObjectFather.transform;
        this.ChooseItem.transform.localPosition = this.ChooseItemPos;
		this.ChooseItem.MakePixelPerfect();
    }

    /// <summary>
    /// Gem takes priority: any nonzero gem amount picks the gem sprite, even when gold is also set.
    /// </summary>
    private string _BonusSetPic(CompititionGroupModel vModelData)
    {
        string rString;
        // gem型钻石，gold是金币
        if (vModelData.gem != 0)
        {
            rString = BetModule_Gem;
        }
        else
        {
            rString = BetModule_Gold;
        }
        return rString;
    }

	private string GetBonus(CompititionGroupModel vModelData)
	{
		string		rString = string.Empty;

		int			tmp = 0;

		// Same rule as _BonusSetPic. Example: gem 0 and gold 25000 give tmp 25000, which passes
		// the ten-thousand test, becomes 2 by integer division and shows as "2w". A value of 9999
		// stays "9999".
		tmp = vModelData.gem == 0?vModelData.gold : vModelData.gem;

		rString = tmp.ToString();

		if(this.IsGreaterThanTenThousand(tmp))
		{
			tmp = (int)(tmp / 10000);
			rString = string.Format("{0}w", tmp.ToString());
		}
		// The currency word is read from the gem or gold XML path, chosen by the same gem test.
		return string.Format("{0} {1}", rString, XMLTools.ReadItemText(vModelData.gem != 0?this.XML_Gem:this.XML_Gold));
	}

	/// <summary>
	/// Ignores a null model and does nothing if TitleTickets is not set.
	/// </summary>
	private void ReflashTitleTickets(CompititionGroupModel vModelData)
	{
		if(vModelData == null)
		{
			return ;
		}
		if(this.TitleTickets != null)
			this.TitleTickets.text = this.GetBonus(vModelData);
	}

    /// <summary>
    /// True 表示大于10000
    /// </summary>
	private bool IsGreaterThanTenThousand(int vData)
    {
        // Integer division truncates, so 10000 to 19999 give 1 and count as true. Anything below
        // 10000, including every negative value, gives false.
        int rCount = (int)(vData / 10000);
        return rCount >= 1 ? true : false;
    }
}
