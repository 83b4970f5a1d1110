/*
 * Drains a fuel value by the fixed time step while enabled, so the value counts seconds of driving
 * left, and reports the fill ratio to the UI. InitOilValue sets both the maximum and the current
 * value. OpenOilController starts draining, and CloseOilController stops it, hides the rally tip
 * and stops any warning sound. At 10 or below the warning sound starts once, going back above 10
 * stops it, and at zero the controller shows the empty bar and disables itself.
 */
using UnityEngine;

public class OilController : MonoBehaviour {
	
	//输入参数
	public float m_fMaxOilValue = 1.0f;			//检查油量配置
    private float m_fCurOilValue = 1.0f;
	public float m_fUpdateOilHintCycle = 0.5f;
	
	public float m_fDecreaseWarnCycleTime = 0.1f;
	public float m_fMinWarnCycleTime = 0.3f;
    private float m_fUpdateOilWarnSoundCycle;

    private float m_fCurWarnTime;                   //输出
	private bool m_bIsOilWarning = false;
	private float m_fCurHintTime = 0.0f;
	
	private MyPlayer mPlayer;
	private MyUI mUI;
	private MyGameSounder mGameSound;
		
	void Awake()
	{
		mPlayer = FindObjectOfType(typeof(MyPlayer)) as MyPlayer;
		mUI = FindObjectOfType(typeof(MyUI)) as MyUI;
		mGameSound = FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;
		// Draining waits for OpenOilController.
		enabled = false;
	}
	
	void FixedUpdate()
	{
		CheckOil();
	}

    private void CheckOil()
    {
        // In FixedUpdate, Time.deltaTime is the fixed step, so each call removes one step's worth,
        // for example 0.02 at 50 steps a second.
        float dt = Time.deltaTime;
        m_fCurOilValue -= dt;
		m_fCurHintTime += dt;

        if (m_fCurOilValue <= 0)
        {
            UpdateUIAboutYouliang();
            enabled = false;
        }
        else if (m_fCurOilValue <= 10f)
        {
            if (!m_bIsOilWarning)
            {
                m_bIsOilWarning = true;
                m_fUpdateOilWarnSoundCycle = 1f;
                m_fCurWarnTime = m_fUpdateOilWarnSoundCycle;
                mGameSound.PlayOilWarnSound();
            }
        }
        else if (m_bIsOilWarning)
        {
            m_bIsOilWarning = false;
            mGameSound.StopOilWarnSound();
        }

        if (m_fCurHintTime >= m_fUpdateOilHintCycle)
        {
            UpdateUIAboutYouliang();
            // Subtracting the cycle instead of zeroing keeps the leftover time, so by default the
            // refreshes stay on a 0.5-second rhythm.
            m_fCurHintTime -= m_fUpdateOilHintCycle;
        }
    }

    private void CloseOilWarnTipAndSound()
    {
        MyGame.m_Game.mUI.hideRallyTips();
        if (m_bIsOilWarning)
        {
            m_bIsOilWarning = false;
            mGameSound.StopOilWarnSound();
        }
    }
    
	public void InitOilValue( float oilvalue )
	{
		m_fMaxOilValue = oilvalue;
		m_fCurOilValue = oilvalue;
		
		UpdateUIAboutYouliang();
	}
	
	public void OpenOilController()
	{
		enabled = true;
		
	}
	
	public void CloseOilController()
	{
        CloseOilWarnTipAndSound();
		enabled = false;
		
	}
	
    public bool IsHaveOil()
    {
        if (m_fCurOilValue <= 0)
            return false;
        return true;
    }

	public void AddOil(float addProportion)
	{
		// The amount is a share of the maximum: with max 60 and current 50, AddOil(0.25) adds 15,
		// and the cap brings 65 back down to 60.
		m_fCurOilValue += addProportion * m_fMaxOilValue;
        if (m_fCurOilValue > m_fMaxOilValue)
            m_fCurOilValue = m_fMaxOilValue;

        UpdateUIAboutYouliang();
	}
    	
	private void UpdateUIAboutYouliang()
	{
        // Clamp01 keeps the bar at 0 once the value has gone negative.
        mUI.setPlayerYouliangProgress(Mathf.Clamp01(m_fCurOilValue / m_fMaxOilValue));
	}
}
