/*
 * Shows one result card by copying a CompititionUserInfoItemStruct onto its sprites and labels,
 * with ShowItem toggling the card.
 */
using UnityEngine;

//Used to Creat ui item SC -_-!!
public class PrefabComController : MonoBehaviour {
	public UISprite CupIcon;
	public UILabel ResultsTitle;
	public UILabel UserName;
	public UILabel UserLevel;
	public UILabel UserScore;
	public UILabel CarName;
	public UISprite CarIcon;
	public UILabel UserRoleTitle;
	public bool isWin ;
	
	private bool isThisUserWin;
	private int 	nErrorFlage;
	private string defaultCarIcon="vehicle_mini";
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ShowItem(bool isShow=true)
	{

		this.gameObject.SetActive(isShow);
	}
	public void InitItemData(CompititionUserInfoItemStruct vStruct)
	{
		this.isWin=vStruct.isWin;

		// A null or empty cup icon deactivates the cup sprite's GameObject, while a non-empty one
		// only sets the sprite name.
		if(vStruct.CupIcon==null || vStruct.CupIcon==string.Empty)
		{
			this.CupIcon.gameObject.SetActive(false);
		}
		else
		{this.CupIcon.spriteName=vStruct.CupIcon;
		}

		// A missing car icon falls back to the "vehicle_mini" sprite.
		if(vStruct.CarIcon==null || vStruct.CarIcon==string.Empty)
		{
		this.CarIcon.spriteName=defaultCarIcon;
		}else
		{
		this.CarIcon.spriteName=vStruct.CarIcon;
		}
		this.ResultsTitle.text = vStruct.ResultsTitle;
		this.UserName.text = vStruct.UserName;
		this.UserLevel.text = vStruct.UserLevel;
		this.UserScore.text = vStruct.UserScore;
		this.CarName.text = vStruct.CarName;
		this.UserRoleTitle.text=vStruct.UserRoleTitle;
	}
	
	/// <summary>
	/// Adds one to nErrorFlage for each null object passed in.
	/// </summary>
	private void _BaseCheckObjectNull(GameObject vObject)
	{
		if(vObject==null)
		{
		nErrorFlage++;
		}
	}
}
