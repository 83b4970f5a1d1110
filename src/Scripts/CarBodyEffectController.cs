/*
 * Drives the car's visual effects (magnet, shields, unbeatable, jet, trail light, speed trail,
 * head and tail wind, tail-pipe fire, combo counter) by forwarding open and close requests to the
 * controller found on each assigned object. Awake looks up those controllers and the sound player.
 * InitEffectObject must then run once with the car parts, so the jet, trail and speed-line
 * controllers are bound and the unbeatable close event is hooked. The magnet, shield and
 * unbeatable methods read each effect object's activeSelf to decide whether to start, refresh or
 * skip. Two coroutines, driven by countdown fields that later calls reset, keep the combo shield
 * and the combo effect alive and report back to mPlayer.
 */
using UnityEngine;
using System.Collections;

public class CarBodyEffectController : MonoBehaviour
{
    /// <summary>
    /// Receives OnUnbeatableClosed and OnComboEffectClosed when those effects end.
    /// </summary>
    public MyPlayer mPlayer;

    public GameObject mMagnetObj;
    public GameObject mProtectShieldObj;
    public GameObject mUnbeatableObj;
    public GameObject mJetEffectObj;
    public GameObject mShorTimeprotectShieldObj;
    public GameObject mTrailLightObj;
    public GameObject mTrailFireObj;
    public GameObject mCarHeadWindObj;
    public GameObject mCarTailWindObj;
    public GameObject mTailPipeFireObj;
    public GameObject mComboUIConObj;
    // -------------------------------------------- // 控制对象

    public const float Const_Hold_Effect_Time = 0.300f;
    /// <summary>
    /// Countdown length for the combo shield coroutine; each OpenComboProtectShield call resets the
    /// countdown to this value.
    /// </summary>
    public const float Const_Combo_ProtectShield_Time = 0.500f;
    /// <summary>
    /// Also passed as the short-time shield's open time and as the live time of the jet and trail
    /// light for combos and OpenTrailLight.
    /// </summary>
    public const float Const_Combo_TailPipeFire_Time = 1.000f;

    /// <summary>
    /// True while HoldComboEffect runs, so that repeated combos reset the timer instead of starting
    /// a second coroutine.
    /// </summary>
    public bool isComboEffectOpen;
    public bool isComboProtectShield;

    // -------------------------------------------------- 效果控制

    private MagnetController _magnetCon;
    private ProtectShieldController _protectShieldCon;
    private UnbeatableController _unbeatableCon;
    private JetEffectController _jetEffectCon;
    private ShortTimeProtectShieldController _shorTimeprotectShieldCon;
    private TrailLightController _trailLightCon;
    private AddSpeedTrailController _speedTrailLineCon;
    private CarHeadWindController _headWindCon;
    private CarTailWindController _tailWindCon;
    private TailPipeExplosionController _tailPipeFireCon;
    private ComboUIController _comboUINumberCon;

    /// <summary>
    /// Seconds left for the combo effect and the combo shield; the coroutines subtract
    /// Time.deltaTime from these until they reach zero or below.
    /// </summary>
    private float _curComboLeftTime;
    private float _curComboProtectShieldTime;
    // -------------------------------------------------- 计时控制

    private MyGameSounder mGameSound;
    // -------------------------------------------------- 音效

    void Awake()
    {
        // Every object field must be assigned, because GetComponent is called on each one
        // directly. FindObjectOfType returns null when no MyGameSounder exists, and the Open
        // methods use it without a check.
        mGameSound = FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;
        _magnetCon = mMagnetObj.GetComponent<MagnetController>();
        _protectShieldCon = mProtectShieldObj.GetComponent<ProtectShieldController>();
        _unbeatableCon = mUnbeatableObj.GetComponent<UnbeatableController>();
        _jetEffectCon = mJetEffectObj.GetComponent<JetEffectController>();
        _shorTimeprotectShieldCon = mShorTimeprotectShieldObj.GetComponent<ShortTimeProtectShieldController>();
        _trailLightCon = mTrailLightObj.GetComponent<TrailLightController>();
        _speedTrailLineCon = mTrailFireObj.GetComponent<AddSpeedTrailController>();
        _headWindCon = mCarHeadWindObj.GetComponent<CarHeadWindController>();
        _tailWindCon = mCarTailWindObj.GetComponent<CarTailWindController>();
        _tailPipeFireCon = mTailPipeFireObj.GetComponent<TailPipeExplosionController>();
        _comboUINumberCon = mComboUIConObj.GetComponent<ComboUIController>();
    }

    public void InitEffectObject(MyCarPartsController carParts)
    {
        // This is hooked here rather than in Awake, so an unbeatable close only closes the speed
        // trail and notifies mPlayer after this method has run.
        _unbeatableCon.OnUnbeatableCloseEvent = new UnbeatableController.UnbeatableCloseDelegate(OnUnbeatableClosed);
        _jetEffectCon.Init(carParts);
        _trailLightCon.Init(carParts);
        _speedTrailLineCon.InitSpeedLine(carParts);
        // The timed effects start hidden, because their activeSelf is the on/off state that the
        // Is, Open and Close methods read.
        mMagnetObj.SetActive(false);
        mProtectShieldObj.SetActive(false);
        mUnbeatableObj.SetActive(false);
        mShorTimeprotectShieldObj.SetActive(false);
        _tailPipeFireCon.Init();
    }
    // --------------------------------------------------

    public void OpenSpeedTrailLine()
    {
        _speedTrailLineCon.Open();
    }

    public void CloseSpeedTrailLine()
    {
        _speedTrailLineCon.Close();
    }
    // -------------------------------------------------- SpeedTrailLocCon

    public bool MagnetIsOpen()
    {
        return mMagnetObj.activeSelf;
    }

    public void OpenMagnet(float time = 0)
    {
        // A time of 0 means GameInfo.magentTime is used; any other value, including a negative
        // one, is passed on unchanged.
        if (time == 0)
        {
            time = GameInfo.magentTime;
        }
        // A second call while the magnet is showing only restarts its timer with the new time and
        // plays no sound.
        if (!mMagnetObj.activeSelf)
        {
            mGameSound.PlayOpenMagnetSound();
            _magnetCon.Open(time);
        }
        else
        {
            _magnetCon.ResetTime(time);
        }
    }

    public void CloseMagnet()
    {
        if (mMagnetObj.activeSelf)
        {
            _magnetCon.Close();
        }
    }
    // -------------------------------------------------- Magnet

    public bool IsProtectShield()
    {
        return mProtectShieldObj.activeSelf;
    }

    public void OpenProtectShield()
    {
        if (!mProtectShieldObj.activeSelf)
        {
            mGameSound.PlayOpenProtectShieldSound();
            _protectShieldCon.Open();
        }
    }

    public void CloseProtectShield()
    {
        if (mProtectShieldObj.activeSelf)
        {
            _protectShieldCon.Close();
        }
    }
    // -------------------------------------------------- ProtectShield

    public bool IsUnbeatable()
    {
        return mUnbeatableObj.activeSelf;
    }

    public void OpenUnbeatable(float time, UnbeatableController.UnbeatableNearFinishDelegate callBack)
    {
        if (!mUnbeatableObj.activeSelf)
        {
            mGameSound.PlayOpenUnbeatableSound();

            // Unbeatable also opens the magnet with its default time (or refreshes it) and the
            // speed trail. OnUnbeatableClosed closes the speed trail again but not the magnet.
            OpenMagnet(0);
            _speedTrailLineCon.Open();

            // A zero or negative time falls back to GameInfo.unbeatableTime. Nothing happens while
            // unbeatable is already showing, so a call cannot extend it.
            if (time > 0)
            {
                _unbeatableCon.Open(time, callBack);
            }
            else
            {
                _unbeatableCon.Open(GameInfo.unbeatableTime, callBack);
            }
        }
    }

    public void CloseUnbeatable()
    {
        _unbeatableCon.Close();
    }

    /// <summary>
    /// Runs when UnbeatableController raises the close event hooked in InitEffectObject.
    /// </summary>
    private void OnUnbeatableClosed()
    {
        _speedTrailLineCon.Close();
        mPlayer.OnUnbeatableClosed();
    }
    // -------------------------------------------------- Unbeatable

    IEnumerator HoldComboProtectShield()
    {
        isComboProtectShield = true;

        // Counts down once per WaitForFixedUpdate step using Time.deltaTime. When
        // OpenComboProtectShield resets the field mid-loop, the shield stays up for another 0.5 s
        // from that call.
        while (_curComboProtectShieldTime > 0)
        {
            _curComboProtectShieldTime -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        _shorTimeprotectShieldCon.Close();
        isComboProtectShield = false;
    }

    public void OpenComboProtectShield()
    {
        // The countdown is reset on every call, but the coroutine starts only when none is
        // running. For example, calls at 0 s and 0.3 s close the shield about 0.8 s after the
        // first call.
        _curComboProtectShieldTime = Const_Combo_ProtectShield_Time;
        if (!isComboProtectShield)
        {
            StartCoroutine("HoldComboProtectShield");
        }
        _shorTimeprotectShieldCon.Open(Const_Combo_TailPipeFire_Time);
    }
    // -------------------------------------------------- ShortTimeProtectShield

    IEnumerator HoldComboEffect()
    {
        // The notice to mPlayer comes at the end, so OnComboEffectClosed fires once per run of
        // back-to-back combos, not once per combo.
        isComboEffectOpen = true;
        while (_curComboLeftTime > 0)
        {
            _curComboLeftTime -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        isComboEffectOpen = false;
        mPlayer.OnComboEffectClosed();
    }

    /// <summary>
    /// Level 1 opens the jet effect and level 2 opens the trail light; any other level does
    /// nothing.
    /// </summary>
    public void OpenHighSpeedEffect(int level)
    {
        switch (level)
        {
            case 1:
                _jetEffectCon.Open();
                break;
            case 2:
                _trailLightCon.Open();
                break;
            default:
                break;
        }
    }

    public void CloseHighSpeedEffect(int level)
    {
        switch (level)
        {
            case 1:
                _jetEffectCon.Close(false);
                break;
            case 2:
                // Level 2 closes the jet effect as well as the trail light, so closing from level
                // 2 clears both.
                _jetEffectCon.Close(false);
                _trailLightCon.Close(false);
                break;
            default:
                break;
        }
    }

    public void OpenComboEffect(int comboLevel)
    {
        OpenComboProtectShield();

        // The combo number is shown for GameInfo.hitComboHoldTime, the same length the
        // HoldComboEffect countdown is reset to.
        _comboUINumberCon.Play(comboLevel.ToString(), GameInfo.hitComboHoldTime);

        _curComboLeftTime = GameInfo.hitComboHoldTime;
        // Each combo gives the jet and the trail light a fixed 1 s live time, independent of
        // hitComboHoldTime.
        _jetEffectCon.OpenWithLiveTime(Const_Combo_TailPipeFire_Time);
        _trailLightCon.OpenWithLiveTime(Const_Combo_TailPipeFire_Time);
        _tailPipeFireCon.Open();

        if (!isComboEffectOpen)
        {
            StartCoroutine("HoldComboEffect");
        }
    }
    // -------------------------------------------------- Combo

    public void OpenCarHeadWind()
    {
        _headWindCon.Open();
    }

    public void CloseCarHeadWind()
    {
        _headWindCon.Close(false);
    }

    public void OpenCarTailWind()
    {
        _tailWindCon.Open();
    }

    public void CloseCarTailWind()
    {
        _tailWindCon.Close(false);
    }
    // -------------------------------------------------- HightSpeedEffect

    public void OpenTrailLight()
    {
        // Uses the same 1 s live time as the combo effect.
        _trailLightCon.OpenWithLiveTime(Const_Combo_TailPipeFire_Time);
    }

    public void CloseTrailLight()
    {
    }
    // --------------------------------------------------
}
