/*
 * Base component holding a UIController; its three virtual retry and exit callbacks each just hide
 * the checking UI and may be overridden.
 */
using UnityEngine;


public class BaseNetFrameWork : MonoBehaviour{
    public UIController UIController;

    public virtual void onRetryActionWhenLoadRallyItemListError ()
    {
		this.UIController.hideCheckingUI ();
    }
	public virtual void onExitActionWhenLoadRallyItemListError ()
    {
		this.UIController.hideCheckingUI ();
        
    }
    public virtual void onRetryActionNoGold()
    {
        this.UIController.hideCheckingUI();
    }
}
