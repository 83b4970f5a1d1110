/*
 * Shows one reward prize entry's title and content in two labels and, on click, sends its own
 * GameObject to a named method on a target.
 */
using UnityEngine;

public class MyMenuRewardPrizeListItem : MonoBehaviour {
	//v.2.4.1
	public RewardPrizeListItemModel itemListModel= null;
	public GameObject target = null;
	public string functionName = null;
	public TweenPosition tweenAction = null;
	public UILabel name = null;
	public UILabel note = null;
	public UISprite itemIcon = null;
	
	public void fixItemView(){
		if(itemListModel == null)
			return;
		name.text = itemListModel.title;
		note.text = itemListModel.content;
	}
	
	/// <summary>
	/// Does nothing without a functionName; a missing target defaults to this object.
	/// </summary>
	private void itemOnClick(){
		if(string.IsNullOrEmpty(functionName)){
			return;
		}
		if(target == null){
			target = gameObject;
		}
		target.SendMessage(functionName,gameObject,SendMessageOptions.DontRequireReceiver);
	}
}
