/*
 * Pause-menu settings page with two on/off sliders, one for action sound and one for music. open
 * loads the stored "Y"/"N" states into the sliders and into vShengYin and vYinYue. Those two
 * fields are the values restored on cancel and the baseline compared on OK. OK saves and applies
 * the states only if a slider moved. Both buttons hide the page and return control to MyUI, which
 * reopens the pause menu.
 */
using UnityEngine;

public class MyUIGamePauseSettingController : MonoBehaviour {
	public MyUI mUI;
    public UISlider shengyinSwitcher;
    public UISlider yinyueSwitcher;
    public UILabel shengyinSTitle;
    public UILabel yinyueSTitle;
    private float vShengYin;
    private float vYinYue;
    /// <summary>
    /// The title is placed at one of these two local positions, depending on whether the switch
    /// reads on or off.
    /// </summary>
    public Vector3 sTitlePosOn = new Vector3(30f,0,-5f);
    public Vector3 sTitlePosOff = new Vector3(43f,0,-5f);
    public void open(){
    	readGameSoundState();
    	setShengyinSwitcher();
    	setYinyueSwitcher();
    	gameObject.SetActive(true);
    }
    
    private void reset(){
    	shengyinSwitcher.sliderValue = vShengYin;
    	yinyueSwitcher.sliderValue = vYinYue;
    	setShengyinSwitcher();
    	setYinyueSwitcher();
    }
    
    private void settingOkBtnAction(GameObject obj){
    	saveGameSoundState();
    	gameObject.SetActive(false);
    	mUI.settingOkBtnAction();
    }
    
    private void settingCancelBtnAction(GameObject obj){
    	gameObject.SetActive(false);
    	// Reset runs after the page is hidden and puts both sliders and titles back to the values
    	// read in open.
    	reset();
    	mUI.settingCancelBtnAction();
    }
    
    private void OnShengyinSwitcherChange(float v){
    	setShengyinSwitcher();
    }
    private void OnYinyueSwitcherChange(float v){
    	setYinyueSwitcher();
    }
    
    /// <summary>
    /// Only exactly 0 or 1 updates the title; an intermediate slider value leaves the previous text
    /// and position.
    /// </summary>
    private void setShengyinSwitcher(){
    	if(shengyinSwitcher.sliderValue == 0.0f)
		{
			shengyinSTitle.text = "OFF";
			shengyinSTitle.transform.localPosition = sTitlePosOff;
		}else if(shengyinSwitcher.sliderValue == 1.0f)
		{
			shengyinSTitle.text = "ON";
			shengyinSTitle.transform.localPosition = sTitlePosOn;
		}
    }
    
    private void setYinyueSwitcher(){
    	if(yinyueSwitcher.sliderValue == 0.0f)
		{
			yinyueSTitle.text = "OFF";
			yinyueSTitle.transform.localPosition = sTitlePosOff;
		}else if(yinyueSwitcher.sliderValue == 1.0f)
		{
			yinyueSTitle.text = "ON";
			yinyueSTitle.transform.localPosition = sTitlePosOn;
		}
    }
    
    private void saveGameSoundState()
    {
    	// If either slider changed, both settings are saved and applied. The action-sound switch
    	// drives SetGameSoundOutSideBackGroundSoundActive, and the music switch drives
    	// SetBackGroundSoundActive.
    	if(shengyinSwitcher.sliderValue != vShengYin || yinyueSwitcher.sliderValue != vYinYue)
    	{
    		// Any value other than exactly 1 is saved as "N".
    		if(shengyinSwitcher.sliderValue== 1.0f)
    		{
    			AppDefaultData.setActionSoundState("Y");
    			MyGame.m_Game.SetGameSoundOutSideBackGroundSoundActive(true);
    		}
    		else
    		{
    			AppDefaultData.setActionSoundState("N");
    			MyGame.m_Game.SetGameSoundOutSideBackGroundSoundActive(false);
    		}
    			
    		if(yinyueSwitcher.sliderValue==1.0f)
    		{
    			AppDefaultData.setBgSoundState("Y");
    			MyGame.m_Game.SetBackGroundSoundActive(true);
    		}
    		else
    		{
    			AppDefaultData.setBgSoundState("N");
    			MyGame.m_Game.SetBackGroundSoundActive(false);
    		}

    	}
    }
    
    private void readGameSoundState()
    {
    	// Any stored value other than "Y", including an empty one, reads as off.
    	if(AppDefaultData.getActionSoundState()=="Y")
    	{
    		shengyinSwitcher.sliderValue = 1.0f;
    		vShengYin = 1.0f;
    	}
    	else
    	{
    		shengyinSwitcher.sliderValue = 0.0f;
    		vShengYin = 0.0f;
    	}
    		
    	if(AppDefaultData.getBgSoundState()=="Y")
    	{
    		yinyueSwitcher.sliderValue = 1.0f;
    		vYinYue = 1.0f;
    	}else{
    		yinyueSwitcher.sliderValue = 0.0f;	
    		vYinYue = 0.0f;	
    	}
    			
    }
}
