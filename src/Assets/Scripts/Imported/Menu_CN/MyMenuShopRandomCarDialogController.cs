/*
 * Shows a confirmation dialog for a random car draw. fixView fills the title, note and price from
 * vModel.toyInfo and opens the dialog, or closes it when that data is missing. Every close calls
 * BaseStackSequences_Controller.DoCloseObjectStatic(false) before deactivating. The random button
 * closes the dialog first and then fires onDoRandomCarActionEvent.
 */
using UnityEngine;

public class MyMenuShopRandomCarDialogController : MonoBehaviour {
	public UIController UIController;
	public MainController mainController;
	public ShopCarItemListModel vModel;
	public UILabel title;
	public UILabel note;
	public UILabel Price;
	public UISprite PriceIcon;
	public GameObject PriceIconPoivt;
	
	public MyTools.MyDelegateVoidVoid onDoRandomCarActionEvent;

	public void fixView(){
		if(vModel == null){
			Debug.LogWarning("vModel is null");
			close();
			return ;	
		}
		if(vModel.toyInfo == null){
			Debug.LogWarning("vModel.toyInfo is null");
			close();
			return ;	
		}

		title.text = vModel.toyInfo.title;
		note.text = vModel.toyInfo.note;

		//price
		string randomBuyCarTitleStr = XMLTools.ReadItemText("MenuSceneStr/NeedPriceToRandomCarTit");
		// The price text is the read title plus the amount. Price is checked after gem, so when
		// both are positive the coin amount shows. If neither is positive, the label keeps its
		// previous text.
		if(vModel.toyInfo.gem>0){
			PriceIcon.spriteName = "icon_diamond";
			PriceIcon.MakePixelPerfect();
			Price.text =randomBuyCarTitleStr+ vModel.toyInfo.gem.ToString();	
		}
		if(vModel.toyInfo.price > 0){
			PriceIcon.spriteName = "shop_coin";
			PriceIcon.MakePixelPerfect();
			Price.text = randomBuyCarTitleStr+vModel.toyInfo.price.ToString();
		}
		// The icon pivot sits 10 units past the price label's width: a label 120 wide puts it at x
		// 130.
		float PriceIconLocalPosX = (Price.transform.localScale.x*Price.relativeSize.x) + 10;
		PriceIconPoivt.transform.localPosition = new Vector3(PriceIconLocalPosX,PriceIconPoivt.transform.localPosition.y,PriceIconPoivt.transform.localPosition.z);;
		
		//show 
		Price.gameObject.SetActive(true);
		PriceIconPoivt.SetActive(true);
		open();
	}

	//close
	private void OnCloseDialog(){
		close();
	}
	
	/// <summary>
	/// The close happens before the callback, so the callback runs with the dialog already
	/// inactive.
	/// </summary>
	private void OnRandomClick(){
		close();
		if(onDoRandomCarActionEvent!=null){
			onDoRandomCarActionEvent();	
		}
		
	}

	private void close(){
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		gameObject.SetActive(false);
	}
	
	private void open(){
		gameObject.SetActive(true);
	}
}
