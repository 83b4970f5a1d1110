/*
 * Keeps the top bar's name, VIP badge, gold, diamonds, experience bar, level and stamina in step
 * with a user model. setUserInfo pushes each value through the widgets' ValueController and plays
 * an effect when gold, diamonds or stamina change. While a daily presentation is pending, it caps
 * gold and diamonds at their old values so the reward popup can count up the rest. Stamina
 * regenerates locally: LateUpdate calls updateTili once a second, which adds a point for each
 * whole grow interval elapsed and shows a countdown to the next one.
 */
using UnityEngine;

public class TopUserInfoPanelController : MonoBehaviour {

	public UILabel userName;
	
	public UILabel userGold;
	
	public GameObject userGoldBg;
	
	public UISlider userExpProgress;
	
	public UILabel userLevel;
	
	public UILabel userDiamond;
	
	public GameObject userDiamondBg;

	public UILabel userTili;
	
	public GameObject userTiliBg;

	public Transform vip;
	
	public UILabel vipLabel;
	
	public UISprite vipLabelBg;

	public TopEffectController TopEffectController;

	private int curTili = 0;

	private int curMaxTili = 0;

	private float delT = 0;

	/// <summary>
	/// Seconds per stamina point; it is 300 until setUserInfo reads tiliGrowTime.
	/// </summary>
	private float updateTiliT = 300f;

	public void setUserInfo(float duration,UserInfoModel vmodel){
		
        if(vmodel == null){
			Debug.LogError("setUserInfo vmodel is null!!!");
			return;
		}

		// Nothing is updated unless all six widgets are assigned.
		if(userName && userGold && userLevel && userDiamond && userTili && userExpProgress){

			userName.GetComponent<ValueController>().setValue(vmodel.name);

			// The badge sits 10 units right of the name's rendered width, so the name has to be
			// set before this runs.
			float unameWid = userName.transform.localScale.x * userName.relativeSize.x;
			vip.localPosition = new Vector3(unameWid + 10f,0,0);
            
            if(vmodel.vipLevel>0)
            {
                vipLabel.gameObject.SetActive(true);
                vipLabel.text="V"+vmodel.vipLevel;
                vipLabelBg.gameObject.SetActive(true);
            }
			else
            {
                vipLabel.gameObject.SetActive(false);
                vipLabelBg.gameObject.SetActive(false);
            }
			if(userGold.text.Trim() != vmodel.gold.ToString().Trim()){
				TopEffectController.PlayEffect(EffectType.Gold);
				int goldVal = vmodel.gold;

				if(AppUserDataManager.curUserPresentation!=null && AppUserDataManager.curUserPresentation.day !=null){
					// E.g. with oldGold 1000 and model gold 1200 during a pending daily reward,
					// 1000 is shown; a lower model value is shown as is.
					if(vmodel.gold>AppUserDataManager.curUserPresentation.oldGold)
					{
						goldVal = AppUserDataManager.curUserPresentation.oldGold;
					}
					
				}else{
					goldVal = vmodel.gold;
				}
				
				userGold.GetComponent<ValueController>().setValue(duration, goldVal);
			}
			
			// Fraction of the way through the current level, e.g. a level spanning 100 to 200 with
			// 150 experience gives 1 - 50/100 = 0.5.
			float barVal = 1f - (vmodel.nextLevelJingyan-vmodel.jingyan)*1f/(vmodel.nextLevelJingyan-vmodel.curLevelJingyan)*1f;
			userExpProgress.GetComponent<ValueController>().setValue(duration, barVal);
			
			userLevel.GetComponent<ValueController>().setValue("Lv "+vmodel.level);			

			if(userDiamond.text.Trim() != vmodel.gem.ToString().Trim()){
				TopEffectController.PlayEffect(EffectType.Gem);
				int diamondVal = vmodel.gem;
				if(AppUserDataManager.curUserPresentation!=null && AppUserDataManager.curUserPresentation.day !=null){
					if(vmodel.gem>AppUserDataManager.curUserPresentation.oldGem)
					{
						diamondVal = AppUserDataManager.curUserPresentation.oldGem;
					}
				}else{
					diamondVal = vmodel.gem;
				}
				userDiamond.GetComponent<ValueController>().setValue(duration, diamondVal);
			}

			if(curTili != vmodel.tili){
				TopEffectController.PlayEffect(EffectType.Heart);
			}
			curTili = vmodel.tili;
			curMaxTili = vmodel.maxTili;
			updateTiliT = AppUserDataManager.curUserDataInfo().userModel.tiliGrowTime*1.0f;
			updateTili(vmodel.tili,vmodel.maxTili);

		}

	}
	
    /// <summary>
    /// Stops the background's scale tween and returns the sprite to its pixel-perfect size.
    /// </summary>
    void userGoldBgPlayAnimStop(){
    	userGoldBg.GetComponent<TweenScale>().enabled = false;
		userGoldBg.GetComponent<UISprite>().MakePixelPerfect();
    }

	void userDiamondBgPlayAnimStop(){
    	userDiamondBg.GetComponent<TweenScale>().enabled = false;
		userDiamondBg.GetComponent<UISprite>().MakePixelPerfect();
    }
	
	private void updateTili(int tili,int maxTili){

		// At or above the cap, only "N  MAX" is shown and no countdown runs.
		if(tili>=maxTili){
			userTili.GetComponent<ValueController>().setValue(tili+ "  MAX");
			return;
		}
		
		int curTili = tili;
		
		float dt = Time.time - GameInfo.menuSetYouliangTime; //自上次体力增长过了多少秒了
		
		
		// With 300 s per point and dt = 650, two points are added and 50 s remain, so 250 s are
		// left and the label reads "4:10"; seconds under 10 get a leading zero.
		if(Mathf.FloorToInt(dt/updateTiliT) >=1){
			curTili += (1*Mathf.FloorToInt(dt/updateTiliT));
			AppUserDataManager.curUserDataInfo().userModel.tili =curTili;//这面只对与游戏显示一致，下次正式取得时tili还会被覆盖的
			// An exact multiple would leave a remainder of 0, so dt is set to a full interval and
			// the countdown shows 0:00.
			if(dt - Mathf.FloorToInt(dt/updateTiliT) * updateTiliT == 0){
				dt = updateTiliT;
			}else{
			dt = dt - Mathf.FloorToInt(dt/updateTiliT) * updateTiliT;
			}
			GameInfo.menuSetYouliangTime = Time.time;
		}
		this.curTili = curTili;
		float leftSec = updateTiliT - dt;
		int min = Mathf.FloorToInt(leftSec/ 60);
		string sec;
		if(Mathf.FloorToInt(leftSec - min*60)<10){
			sec = "0"+Mathf.FloorToInt(leftSec - min*60);
		}else{
			sec = Mathf.FloorToInt(leftSec - min*60) + "";
		}
		
		userTili.GetComponent<ValueController>().setValue(curTili+ "  "+min+":"+sec);
	}

	void LateUpdate(){
		// The check uses <=, so it keeps ticking at the cap and refreshes the MAX label each
		// second.
		if(curTili <= curMaxTili){
			delT += Time.deltaTime;
			if(delT >= 1f){ // 检查频率，每秒检查一次
				updateTili(curTili,curMaxTili);
				delT = 0f;
			}
		}

	}

}
