/*
 * One mission button on the map: init shows the mission's title and a lock, open or passed icon
 * chosen by its state, then places it, and clicks on unlocked missions go to the owning
 * MyMenuMapController.
 */
using UnityEngine;

public class MyMenuMapItem : MonoBehaviour 
{
	public FuBenMenuModel menuModel;
	public MyMenuMapController mapController;

	public UISprite iconBg;
	public UISprite lockIcon;
	public UISprite openIcon;
	public UISprite passedIcon;
	public UILabel title;
	public UISprite titleBg;
	
	private void onItemClick(GameObject obj)
	{
		// Ignores clicks before init, without a controller, or on locked missions (state 0).
		if (!mapController || menuModel == null)
		{
			return;
		}
		if(menuModel.info!=null&&menuModel.info.missionState>0)
		{
			mapController.menuMapItemOnClick(menuModel);
		}
	}
	
	private void onItemRelease(GameObject obj)
	{
		
	}
	
	public void init(FuBenMenuModel model, Vector3 displayPos)
	{
		
		// A null model leaves the button showing whatever it held before.
		if (model == null)
		{
			return;
		}
		
		menuModel = model;
		setTitle(model.title);
		
		// Without info the icons keep their previous state.
		if (model.info != null)
		{
			setIcon(model.info.missionState);
		}
		
		setPos(displayPos);
	}
	
	public void setTitle(string tit)
	{
		title.text = tit;
		// The background width follows the character count: 4 characters with a label x scale of
		// 20 give 4*20+10 = 90.
		float titleBgWidth = tit.Length * title.transform.localScale.x + 10;
		titleBg.transform.localScale = new Vector3(titleBgWidth, titleBg.transform.localScale.y, titleBg.transform.localScale.z); 
	}
	
	public void setIcon(int index)
	{
		Vector3 iconScale = new Vector3(102, 102, 1);
		
		iconBg.gameObject.SetActive(false);
		lockIcon.gameObject.SetActive(false);
		openIcon.gameObject.SetActive(false);
		passedIcon.gameObject.SetActive(false);
		
		//未解锁
		if (index == 0)
		{
			lockIcon.gameObject.SetActive(true);
		}
		//已解锁
		else if (index == 1)
		{
			openIcon.gameObject.SetActive(true);
			
			// The open state starts the background at 0.9 of the 102-unit icon size and sets that
			// as its tween's start, then TweenScale.Begin grows it to 1.05 of that size over 0.35
			// seconds.
			iconBg.transform.localScale = iconScale * 0.9f;
			iconBg.GetComponent<TweenScale>().from = iconBg.transform.localScale;
			iconBg.gameObject.SetActive(true);
			
			TweenScale.Begin(iconBg.gameObject, 0.35f, iconScale * 1.05f); 
		}
		//已通过
		else if (index == 2)
		{
			passedIcon.gameObject.SetActive(true);
		}
		//未知状态
		else
		{
			// Unknown states fall back to the lock icon.
			lockIcon.gameObject.SetActive(true);
			Debug.Log("Icon index error!");
		}
	}

	public void setPos(Vector3 displayPos)
	{
		this.transform.localPosition = displayPos;
	}
}
