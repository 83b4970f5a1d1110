/*
 * Runs the loading-scene screen. Start shows a random tip read from XML and starts a coroutine
 * that loads, asynchronously, the scene whose name LoadingManager stored. Update then mirrors the
 * operation's progress into the slider until it reports done.
 */
using UnityEngine;
using System.Collections;

public class LoadingUIController : MonoBehaviour {
	
	public UISlider progressSlider;
	
	protected float curProgress = 0;
	public UILabel tipsBodyLabel;
	protected AsyncOperation async = null;	
	protected bool loadFinish;
	
	protected float tmpMsgTime = 0;
	protected int tmpMsgI;

	void Start () {
		string[] arrStr =XMLTools.ReadItemsText("LoadingSceneTipsArr/Tips");
		tipsBodyLabel.text = arrStr [Random.Range (0, arrStr.Length)];
		curProgress = 0;
		tmpMsgTime = 0;
		tmpMsgI = 0;
		loadFinish = false;
		StartCoroutine(loadScene());	
	}
	
	void Update(){
		Debug.Log ("==LoadingUIController Update :"+tmpMsgTime);
		if(!loadFinish && async != null){
			// Progress is nudged up by 0.05 and clamped in fixProgressSlider: 0.9 shows as 0.95,
			// and 1.0 becomes 1.05, which is clamped to 1.
			curProgress = async.progress+0.05f;
			fixProgressSlider();
			if(async.isDone){
				loadFinish = true;
			}
		}else{
			fixProgressSlider();
		}
		
	}
	
	IEnumerator loadScene(){
		string sceneName = LoadingManager.getLoadSceneName();
		// With no stored name nothing is loaded and async stays null, so Update only reapplies the
		// current value.
		if(sceneName != null){
			async = Application.LoadLevelAsync(sceneName);
			yield return async;
			Debug.Log("loadScene complete");
		}else{
			yield return 0;
		}
		Debug.Log("loadScene complete");
	}
	
	private void fixProgressSlider()
	{
		if(progressSlider == null){
			return;
		}
		if(curProgress < 0){
			curProgress = 0;
		}else if(curProgress > 1){ 
			curProgress = 1;
		}
		progressSlider.sliderValue = curProgress;
		tmpMsgTime += Time.deltaTime;
		tmpMsgI+=1;
		if (tmpMsgI>4){tmpMsgI=0;}
	}
}
