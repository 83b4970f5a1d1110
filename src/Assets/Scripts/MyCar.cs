/*
 * Drives a player car along discrete lanes by keeping its own velocity vector rather than using
 * physics: FixedUpdate sets simulateVelocity through the engine, lane steering and gravity, and
 * Update moves the transform by it each frame and raises the head and tail wind callbacks as speed
 * crosses thresholds. SetCarModel merges the car and copilot stats into cpModel and derives the
 * speed limits. It also assigns cpModel and mCarAniController, both of which InitCar reads, so
 * calling it first gives InitCar the merged values. Outside callers change lanes, brake, jump,
 * boost, crash and end the race, mostly by setting flags and target speeds that updateCarEngine
 * reads in a fixed order of priority. When fuel runs out or the car is destroyed, speed decays and
 * the UI may offer a continue item. AddOil or AddHealUseTool restarts the engine, and CheckSpeed
 * ends the game once speed is near zero and no offer is pending.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static MyTools;

/// <summary>
/// 操作车体移动的类
/// </summary>
public class MyCar : MonoBehaviour
{
    
  public delegate void CarFlyStopDelegate();
  public CarFlyStopDelegate carFlyStopEvent;        //坐标在回归y=0时的事件

    public delegate void CarSetHeadWindStatusDelegate(bool isActive);
    public delegate void CarSetEndWindStatusDelegate(bool isActive);
    public CarSetHeadWindStatusDelegate carSetHeadWindStatusEvent;        //头部风朝向光流事件
    public CarSetEndWindStatusDelegate carSetEndWindStatusEvent;        //尾部风朝向光流事件

    private const float _KTheEndCarBrakingSpeed = 5;                         // 完成一帆风顺时车的最低停车速度    
    private const float _KTheEndCarBrakingMinSprintSpeed = 8;                // 完成一帆风顺时车的最低突刺速度
    private const float _KTheEndCarBrakingSlowMultiple = 2;                  // 完成一帆风顺是车的停车时减慢比例
    private const float _KTheEndCarBrakingChangeAnglePerSecendSpeed = 30;    // 完成一帆风顺是车的停车时车体旋转速度
    private const float _KTheEndCarBrakingPerSecendSpeed = 15;               // 完成一帆风顺是车的停车时基础减速度
    
    /// <summary>
    /// Shared by end-of-race braking and timed braking from BrakeMe; while true,
    /// updateWheelGraphics plays the skid sound every fixed step.
    /// </summary>
    private bool _isCarBrake = false;
    /// <summary>
    /// Set by TurnToLeft and TurnToRight; Update clears it once isTurnToFinish reports the car at
    /// the target lane.
    /// </summary>
    private bool _isAttack = false;
    /// <summary>
    /// True from JumpCar until updateCarJump sees y drop below 0; while set, gravity applies and
    /// braking is held off.
    /// </summary>
    private bool _isFly = false;
    /// <summary>
    /// Edge flags, so each wind callback fires only when a threshold is crossed, not every frame.
    /// </summary>
    private bool _isOpenHeadWind = false;
    private bool _isOpenEndWind = false;
    /// <summary>
    /// Set by ChangeToHighSpeed and cleared by ChangeToNormalSpeed; here it is only read through
    /// getIsOnHighSpeed.
    /// </summary>
    private bool _isOnHighSpeed = false;

    public float lapTime;
    /// <summary>
    /// Set in SetCarModel to maxSpeedFirstUp; Update compares forward speed with it to toggle
    /// carSetHeadWindStatusEvent.
    /// </summary>
    private float _startTipNearMaxSpeedValue = 0;               //尾部风临界界限值
    /// <summary>
    /// Set in SetCarModel to the base maxSpeed; Update uses it to toggle carSetEndWindStatusEvent.
    /// </summary>
    private float _startTipNearModelMaxSpeedValue = 0;          //头部风临界界限值

    public OilController mOil;
    public SoundController mSound;
    public MyGameSounder mGameSound;
    public CarAnimationController mCarAniController;
    public CarPropertyModel cpModel;                            // 车的属性模型（数量关系：speed>agility=acceleration>att=def=hp）

    /// <summary>
    /// Kept within GameInfo.startTranckIndex..endTranckIndex by the turn methods; _curTrackPosition
    /// is that lane's x and the target of the lateral SmoothDamp.
    /// </summary>
    private int _trackIndex;
    private float _curTrackPosition;
    /// <summary>
    /// Number of combo speed coefficients, filled in InitCar; it divides the boost range in
    /// ChangeToHighSpeed and bounds the combo index.
    /// </summary>
    private int _totallSpeedAdditionLevel;

    /// <summary>
    /// Set by CarWinWeakenThrottle; takes priority over every other branch of updateCarEngine and
    /// stops updateCarTrackPos from steering.
    /// </summary>
    private bool _isWinCarBraking;
    private float _totallWinCarBrakingAniTime;
    private int _theEndCarBrakingTrack;
    /// <summary>
    /// Lane distance to the end-of-race target; it multiplies the SmoothDamp time, so a longer
    /// drift takes longer.
    /// </summary>
    private int _theEndCarBrakingChangeTrackNumber;
    /// <summary>
    /// +1 or -1, the sign of the body's yaw while drifting toward the target lane.
    /// </summary>
    private float _theEndCarBrakingChangeAngleDirection;
    
    /// <summary>
    /// True while the fuel continue prompt is shown; outside Fuben mode CheckSpeed will not end the
    /// game then.
    /// </summary>
    private bool _isViewAddOilUI;
    /// <summary>
    /// Latches after one fuel prompt per empty tank; AddOil clears it.
    /// </summary>
    private bool _isHaveCheckUseOil;
    /// <summary>
    /// Set when the first fuel prompt offered the prop item; later gem prompts then pass the
    /// current count instead of count+1.
    /// </summary>
    private bool _isFirstTimeUseIoolAddOil;
    /// <summary>
    /// Fuel continues taken with an item, passed to the UI as the use count.
    /// </summary>
    private int _curUseItemAddOilTimes;

    /// <summary>
    /// Heal prompt state mirrors the fuel one: visible flag, once-per-destruction latch and number
    /// of heals used.
    /// </summary>
    private bool _isViewAddHealUI;
    private bool _isHaveCheckUseHeal;
    private int _curUseItemAddHealTimes;

    /// <summary>
    /// Set by CarDestory and cleared by AddHealUseTool; it selects the decay branch in
    /// updateCarEngine.
    /// </summary>
    private bool _isCarDestory;
    private float _carDestoryAniTime;

    /// <summary>
    /// Seconds of braking left, counted down in updateCarEngine.
    /// </summary>
    protected float _brakeDuration = 0;

    /// <summary>
    /// Multiplier of 0..1 on the target speed, ramped by HoldDownThrottle and WeakenThrottle.
    /// </summary>
    public float throttle = 0;//油门

    /// <summary>
    /// Limits in metres per second plus the SmoothDamp times, filled by SetCarModel.
    /// </summary>
    private CarMoveProperty _moveProperty;
    private Transform _tr;
    private Transform _carBodyTransform;

    private MyUI mUI;
    /// <summary>
    /// x is lateral speed written by SmoothDamp, y is vertical speed during a jump, and z is
    /// forward speed; Update adds it times deltaTime to the position.
    /// </summary>
    public Vector3 simulateVelocity = Vector3.zero;//模拟速度

    #region 初始化

    /// <summary>
    /// Finds the scene's UI and game sounder and takes the sound and oil controllers from this same
    /// GameObject.
    /// </summary>
    void Awake()
    {
        _tr = transform;
        mUI = FindObjectOfType(typeof(MyUI)) as MyUI;
        mSound = transform.GetComponent<SoundController>();
        mGameSound = FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;
        mOil = transform.GetComponent<OilController>();
    }
    
    /// <summary>
    /// 初始化车
    /// </summary>
    public void InitCar(MyCarPartsController carPartsController, GameObject car,
                         CarFlyStopDelegate carFlyStopFunc, CarSetHeadWindStatusDelegate carSetHeadWindStatusFunc, CarSetEndWindStatusDelegate carSetEndWindStatusFunc)
    {
        _carBodyTransform = car.transform;
        // Oil capacity comes from the merged defense stat, so cpModel should already hold
        // SetCarModel's values.
        mOil.InitOilValue(cpModel.defense);
        _curUseItemAddOilTimes = 0;
        _isViewAddOilUI = false;
        _isHaveCheckUseOil = false;
        _isFirstTimeUseIoolAddOil = false;
        
        _curUseItemAddHealTimes = 0;
        _isViewAddHealUI = false;
        _isHaveCheckUseHeal = false;
        
        mCarAniController.InitCarAniEffect(car);
        // Starts the slow idle shake that ReSetAniController returns to after a landing.
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Shake_Slow,false,0);

        if(mSound)
        {
            mSound.enabled = true;
        }
        
        carFlyStopEvent = carFlyStopFunc;
        carSetHeadWindStatusEvent = carSetHeadWindStatusFunc;
        carSetEndWindStatusEvent = carSetEndWindStatusFunc;

        _isCarBrake = false;
        _isAttack = false;
        _isFly = false;
        _isOpenHeadWind = false;
        _isOpenEndWind = false;
        _isOnHighSpeed = false;
        
        _isSlowChangeSpeed = false;
        // Normal driving: any target speed above the base limit is allowed to decay.
        _isNeedDecelerate = true;
            
        // Taken from the combo coefficient table, not from allLevelAddSpeedCoefficient.
        _totallSpeedAdditionLevel = GameInfo.allComboLevelAddSpeedCoefficient.Length;

    }
    
    /// <summary>
    /// 设置车属性实体
    /// </summary>
    public void SetCarModel(CarPropertyModel model,CopilotEffectCarPropertyModel mFuJiaPropertyModel)
    {
        // A new model is filled, so the caller's model is only read, never written here.
        cpModel = new CarPropertyModel();
        InitCarPropertyWithFuJiaModel(model,mFuJiaPropertyModel);
        
        // maxSpeed is configured in miles per hour; all motion uses metres per second.
        _moveProperty.maxSpeed = GameInfo.Convert_Miles_Per_Hour_To_Meters_Per_Second(cpModel.maxSpeed);

        // The last coefficient gives the cap for any boost and the first gives the lowest boost
        // tier; with maxSpeed 20 and coefficients 1.2 and 1.5, maxSpeedFirstUp is 24 and
        // maxSpeedUp is 30.
        _moveProperty.maxSpeedUp = _moveProperty.maxSpeed * GameInfo.allLevelAddSpeedCoefficient[GameInfo.allLevelAddSpeedCoefficient.Length - 1];
        _moveProperty.maxSpeedFirstUp = _moveProperty.maxSpeed * GameInfo.allLevelAddSpeedCoefficient[0];
        _moveProperty.curWantToSpeed = _moveProperty.maxSpeed;

        // Both stats divided by 1000 become SmoothDamp times, so a larger acceleration or agility
        // value gives slower smoothing: acceleration 500 means about 0.5 s to close most of the
        // gap.
        _moveProperty.acceleration = cpModel.acceleration / 1000f;
        _moveProperty.handlingRate = cpModel.agility / 1000f;

        mCarAniController = transform.GetComponent<CarAnimationController>();

        simulateVelocity = Vector3.zero;

        _startTipNearMaxSpeedValue = _moveProperty.maxSpeedFirstUp;
        _startTipNearModelMaxSpeedValue = _moveProperty.maxSpeed;
    }
    
    /// <summary>
    /// 将car属性配置的参数与副驾属性有机结合（作为最终用在当前赛车的属性参数）
    /// </summary>
    /// <param name='model'>
    /// Model.
    /// </param>
    /// <param name='mFuJiaPropertyModel'>
    /// M fu jia property model.
    /// </param>
    private void InitCarPropertyWithFuJiaModel(CarPropertyModel model,CopilotEffectCarPropertyModel mFuJiaPropertyModel)
    {
        // With a copilot, each of the six stats is the car's value plus the copilot's parsed
        // string, rounded; without one they are copied unchanged.
        if(mFuJiaPropertyModel!=null)
            {
                cpModel.acceleration = GetValueAfterAddFuJiaProperty(model.acceleration,AnalyzeModelInfo.StrToFloat(mFuJiaPropertyModel.acceleration));
                cpModel.attack = GetValueAfterAddFuJiaProperty(model.attack,AnalyzeModelInfo.StrToFloat(mFuJiaPropertyModel.attack));
                cpModel.hp = GetValueAfterAddFuJiaProperty(model.hp,AnalyzeModelInfo.StrToFloat(mFuJiaPropertyModel.hp));
                cpModel.maxSpeed = GetValueAfterAddFuJiaProperty(model.maxSpeed,AnalyzeModelInfo.StrToFloat(mFuJiaPropertyModel.maxSpeed));
                cpModel.agility = GetValueAfterAddFuJiaProperty(model.agility,AnalyzeModelInfo.StrToFloat(mFuJiaPropertyModel.agility));
                cpModel.defense = GetValueAfterAddFuJiaProperty(model.defense,AnalyzeModelInfo.StrToFloat(mFuJiaPropertyModel.defense));
            }
        	else
            {
                cpModel.acceleration = model.acceleration;
                cpModel.attack = model.attack;
                cpModel.hp = model.hp;
                cpModel.maxSpeed = model.maxSpeed;
                cpModel.agility = model.agility;
                cpModel.defense = model.defense;
            }
    }
    
    /// <summary>
    /// 赛车属性值配置的值和副驾提供的影响值求和后的结果
    /// </summary>
    /// <returns>
    /// The value after add fu jia property.
    /// </returns>
    /// <param name='sourceValue'>
    /// Source value.
    /// </param>
    /// <param name='fujiaValue'>
    /// Fujia value.
    /// </param>
    private int GetValueAfterAddFuJiaProperty(int sourceValue,float fujiaValue)
    {
        // Mathf.RoundToInt rounds halves to even, so 100 + 2.5 gives 102 and 100 + 2.6 gives 103.
        return Mathf.RoundToInt(sourceValue+fujiaValue);
    }

    #endregion

    #region	物理部分
    
    #region Update
    
    void Update()
    {
        if(_isAttack)   // 控制车体平移动作循环播放（及时更新车体左右移动后的朝向）
        {
            if(isTurnToFinish())
                _isAttack = false;
        }
        // Forward speed is clamped at zero before the move, so the car cannot roll backwards.
        if(simulateVelocity.z<0)
        {
            simulateVelocity.z = 0;
        }
        // Velocity changes in FixedUpdate, but it is integrated here once per rendered frame.
        _tr.position += simulateVelocity * Time.deltaTime;
        // The wind effect shows only when forward speed exceeds the base limit by more than 1 m/s,
        // which only a boost can produce.
        if(simulateVelocity.z>(_moveProperty.maxSpeed+1))
        {
            MyWind.ShowWind();
        }
        else
        {
            MyWind.HideWind();
        }
    
    	// Both callbacks are invoked directly, so InitCar must have supplied them before the first
    	// Update.
    	if(simulateVelocity.z>=_startTipNearMaxSpeedValue)
        {
            if(!_isOpenHeadWind)
            {
                _isOpenHeadWind = true;
                carSetHeadWindStatusEvent(true);
            }
        }
        else
        {
            if(_isOpenHeadWind)
            {
                _isOpenHeadWind = false;
                carSetHeadWindStatusEvent(false);
            }
        }

        if(simulateVelocity.z>=_startTipNearModelMaxSpeedValue)
        {
            if(!_isOpenEndWind)
            {
                _isOpenEndWind = true;
                carSetEndWindStatusEvent(true);
            }   
        }
        else
        {
            if(_isOpenEndWind)
            {
                _isOpenEndWind = false;
                carSetEndWindStatusEvent(false);
            }
        }
    }
    
    #endregion
    
    #region FixedUpdate
    
    /// <summary>
    /// Order matters: the engine sets forward speed, lane steering sets x speed, then gravity acts;
    /// inside FixedUpdate Time.deltaTime is the fixed step, so lapTime counts fixed steps.
    /// </summary>
    void FixedUpdate()
    {
        updateCarEngine();
        updateCarTrackPos();
        updateCarJump();
        updateWheelGraphics();
        lapTime += Time.deltaTime;
    }
    
    #region 车轮物理效果
    
    /// <summary>
    /// 更新车轮上特效
    /// </summary>
    void updateWheelGraphics()
    {
        if(_isCarBrake)  // 通过车速播放只有在车轮接触地面才会产生的特效
        {
            if(mSound)
            {
                // The value passed is forward speed clamped to 0..1, so it is 1 at any speed of 1
                // m/s or more.
                mSound.PlayCarBrakeSkidSound(Mathf.Clamp01(simulateVelocity.z));
            }
        }
        else
        {
            if(mSound)
            {
                mSound.StopCarBrakeSkidSound();
            }
        }
    }
    
    #endregion
    
    #region 更新车的位置
    /// <summary>
    /// 更新车的位置
    /// </summary>
    private void updateCarTrackPos()
    {
        //如果没有处于赛车状态则停止
        if(!MyGame.isGameRunning())
            return;
    
    	// 虽然已经触发一帆风顺但车还没有停下
        if(_isWinCarBraking)
        {
            return;
        }
    
    	// Only the ref argument matters: SmoothDamp writes the lateral speed into
    	// simulateVelocity.x, and Update turns it into movement toward the lane.
    	Mathf.SmoothDamp(_tr.position.x, _curTrackPosition, ref simulateVelocity.x, _moveProperty.handlingRate);//过渡转弯效果
    }
    
    #endregion

    #region 车在前后方跌落效果
    private void updateCarJump()
    {
        if (!_isFly)
            return;

        // Gravity of 9.8 m/s² pulls the vertical speed down each fixed step.
        simulateVelocity.y -= 9.8f * Time.deltaTime;   // 车体受重力影响控制车下落

        // Landing: clear the flag, play sound and floor shake, snap to y = 0 and stop vertical
        // motion before telling the listener.
        if (_tr.position.y < 0)
        {
            _isFly = false;
            mSound.PlaySoundWhenCarFinishFly();
            PlayCarFloorShakeAnimation();
            // Returns the animator to the slow shake after the floor-shake clip length.
            Invoke("ReSetAniController", mCarAniController.GetAniTimeByType(CarAnimationController.CarAnimationType.Floor_Shake));
            _tr.position = new Vector3(_tr.position.x, 0, _tr.position.z);
            simulateVelocity.y = 0;
            
            if(carFlyStopEvent!=null)
                carFlyStopEvent();
        }
    }
    
    public void JumpCar()
    {
        Vector3 pos = _tr.position;
        // The car starts above the ground at 5.4 m/s upward; under 9.8 m/s² the rise lasts about
        // 0.55 s before it falls.
        pos.y += GameInfo.addHighWhenStartFly;
        _tr.position = pos;
        simulateVelocity.y = 5.4f;
        _isFly = true;
        mSound.PlaySoundWhenCarStartFly();
        if (simulateVelocity.z < getCarSetMaxSpeed())//if car space with sky ,speed is set max
        {
            simulateVelocity.z = getCarSetMaxSpeed();
        }
    }
    #endregion

    private void CheckSpeed()
    {
        // Near-zero speed ends the run, at once in Fuben mode and otherwise only while neither the
        // fuel nor the heal prompt is shown.
        if (simulateVelocity.z <= 0.1f)
        {
            if (GameInfo.curGameModeType == GameInfo.GameModeType.Fuben || (GameInfo.curGameModeType != GameInfo.GameModeType.Fuben && !_isViewAddOilUI && !_isViewAddHealUI))
            {
                simulateVelocity.z = 0;
                MyGame.m_Game.GameOver();
            }
        }
    }
    
    #region 车体引擎效果
    
    /// <summary>
    /// 更新车体引擎
    /// </summary>
    void updateCarEngine()
    {
        // 通过踩刹车使车停下来 && 切换到下一条车道
        if(_isWinCarBraking)
        {
            // The end-of-race stop happens at 5 m/s: speed is zeroed, braking cleared and the game
            // ended.
            if(simulateVelocity.z <= _KTheEndCarBrakingSpeed)
            {
                simulateVelocity.z = 0;
                _isCarBrake = false;
                MyGame.m_Game.GameOver();
            }
            else
            {
                // Yaws the body at 30°/s toward the target lane while drifting.
                _carBodyTransform.Rotate(Vector3.up*_KTheEndCarBrakingChangeAnglePerSecendSpeed*_theEndCarBrakingChangeAngleDirection*Time.deltaTime);
                // Lateral smoothing time is lanes × handlingRate × 2, so two lanes with
                // handlingRate 0.2 give 0.8 s.
                Mathf.SmoothDamp(_tr.position.x, _curTrackPosition, ref simulateVelocity.x, _theEndCarBrakingChangeTrackNumber * _moveProperty.handlingRate * _KTheEndCarBrakingSlowMultiple);
                // In the air there is no braking or slowing; deceleration resumes on landing while
                // the yaw continues.
                if(_isFly)
                {
                    if(_isCarBrake)
                    {
                        _isCarBrake = false;
                    }
                }
                else
                {
                    if(!_isCarBrake)
                    {
                        _isCarBrake = true;
                    }
                    // Linear 15 m/s² deceleration: from 20 m/s the car reaches the 5 m/s stop in 1
                    // s.
                    simulateVelocity.z -= _KTheEndCarBrakingPerSecendSpeed*Time.deltaTime;
                }
            }
        }

        
        // 判断车被撞毁时还有没有过道具广告的机会
        else if (_isCarDestory)
        {
            // A heal continue is offered once per destruction, except in Fuben mode.
            if (!_isHaveCheckUseHeal && !_isViewAddHealUI && GameInfo.curGameModeType != GameInfo.GameModeType.Fuben)
            {
                _isHaveCheckUseHeal = true;
                ShowHealUITip();
            }
            
            // Speed loses 2 × deltaTime of itself per step, about 4% at a 0.02 s step, so it falls
            // toward zero until CheckSpeed stops it at 0.1 m/s.
            simulateVelocity.z -= simulateVelocity.z * Time.deltaTime *2;
            
            CheckSpeed();
        }
            
        // 油用尽了
        else if (!IsHaveOil())
        {
            // The oil controller is closed every step while the tank is empty.
            mOil.CloseOilController();
            if (!_isHaveCheckUseOil && !_isViewAddOilUI && GameInfo.curGameModeType != GameInfo.GameModeType.Fuben)
            {
                _isHaveCheckUseOil = true;
                ShowOilUITip();
            }
            
            simulateVelocity.z -= simulateVelocity.z * Time.deltaTime *2;
            
            CheckSpeed();
        }
        
        // 踩刹车
        else
        {
            // 如果车辆正在减速
            if (_isCarBrake)
            {
                // Braking lasts until the countdown from BrakeMe runs out.
                _brakeDuration -= Time.deltaTime;
                if (_brakeDuration <= 0)
                {
                    _isCarBrake = false;
                    _brakeDuration = 0;
                }
                
                // The brake takes 1.5 × deltaTime of the speed per step, and the target smoothing
                // below still runs in the same step.
                simulateVelocity.z -= simulateVelocity.z * Time.deltaTime * 1.5f;

                if (simulateVelocity.z <= 0)
                {
                    simulateVelocity.z = 0;
                }
            }
            
            // 正常行驶
            if (_moveProperty.curWantToSpeed > _moveProperty.maxSpeed && _isNeedDecelerate)
            {
                // Above the base limit, the target falls at the slow rate after a combo boost or
                // at the fast rate otherwise, until it is no longer above maxSpeed.
                if (_isSlowChangeSpeed)
                    _moveProperty.curWantToSpeed -= Time.deltaTime * GameInfo.K_CarSlowDecelerateFactor;
                else
                    _moveProperty.curWantToSpeed -= Time.deltaTime * GameInfo.K_CarFastDecelerateFactor;
                // Speed over the shrinking target is cut to it directly instead of being smoothed.
                if (simulateVelocity.z > _moveProperty.curWantToSpeed)
                    simulateVelocity.z = _moveProperty.curWantToSpeed;
                else
                {
                    // deltaAcc carries SmoothDamp's internal velocity between steps; the goal is
                    // the target scaled by throttle, so at throttle 0 speed drifts toward 0.
                    simulateVelocity.z = Mathf.SmoothDamp(simulateVelocity.z, _moveProperty.curWantToSpeed * throttle,
                        ref deltaAcc, _moveProperty.acceleration);
                }
            }
            else
            {
                simulateVelocity.z = Mathf.SmoothDamp(simulateVelocity.z, _moveProperty.curWantToSpeed * throttle,
                    ref deltaAcc, _moveProperty.acceleration);
            }
        }
    }
    #endregion

    #endregion
    
    #endregion

    #region 对外接口

    public bool getIsOnHighSpeed()
    {
        return _isOnHighSpeed;
    }
    
    /// <summary>
    /// 返回车体当前速度
    /// </summary>
    public float getCurSpeed()
    {
        return simulateVelocity.z;
    }

    /// <summary>
    /// Boost cap in metres per second.
    /// </summary>
    public float getTopSpeed()
    {
        return _moveProperty.maxSpeedUp;
    }

    public float getCarSetMaxSpeed()
    {
        return _moveProperty.maxSpeed;
    }

    /// <summary>
    /// 返回车体实时速度
    /// </summary>
    public float getCurSpeedPerHour()
    {
        // Same forward speed converted back to miles per hour for display.
        return GameInfo.Convert_Meters_Per_Second_To_Miles_Per_Hour(simulateVelocity.z);
    }
    
    /// <summary>
    /// 获取司机赛车的转弯速率
    /// </summary>
    public float GetTurnTrackDamping()
    {
        return _moveProperty.handlingRate;
    }

    /// <summary>
    /// 获取当前车所在轨道的索引
    /// </summary>
    public int GetCarCurTackIndex()
    {
        return _trackIndex;
    }
    
    /// <summary>
    /// True only when x rounded to one decimal exactly equals the target lane position.
    /// </summary>
    public bool isTurnToFinish()
    {
        // 计算Car当前的位置与在车道上面的正确位置之间的差别
        float differenceBetweenCarPosAndCurPos = (float)System.Math.Round(base.gameObject.transform.position.x, 1);
        if (differenceBetweenCarPosAndCurPos == _curTrackPosition)
            return true;

        return false;
    }

    //发出向左移动指令
    public bool TurnToLeft()
    {
        _trackIndex--;
        if (_trackIndex < GameInfo.startTranckIndex)
            _trackIndex = GameInfo.startTranckIndex;
        _curTrackPosition = GameInfo.getPosWithTrackIndex(_trackIndex);
        // Animation length scales inversely with handling: handlingRate 0.2 gives 2 s.
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Left_Run,false,0,0.4f/GetTurnTrackDamping());
        _isAttack = true;
        // Returns true even when the index was already at the edge and did not change.
        return true;
    }

    //发出向右移动指令
    public bool TurnToRight()
    {
        _trackIndex++;
        if (_trackIndex > GameInfo.endTranckIndex)
            _trackIndex = GameInfo.endTranckIndex;
        _curTrackPosition = GameInfo.getPosWithTrackIndex(_trackIndex);
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Right_Run,false,0,0.4f/GetTurnTrackDamping());
        _isAttack = true;
        return true;
    }

    /// <summary>
    /// 车子通过前方碰撞后弹出的动画
    /// </summary>
    public void PlayCarFrontHitAnimation()
    {
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Front_Hit_Knocked,false,0);
    }
    
    /// <summary>
    /// 车子通过后方碰撞后弹出的动画
    /// </summary>
    public void PlayCarBehindHitAnimation()
    {
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Back_Hit_Knocked,false,0);
    }

    /// <summary>
    /// 车子播放抖动动画
    /// </summary>
    public void PlayCarShakeFastAnimation()
    {
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Shake_Fast, false, 0);
    }

    /// <summary>
    /// 车子播放地面落下的动画效果
    /// </summary>
    public void PlayCarFloorShakeAnimation()
    {
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Floor_Shake,false,0);
    }

    /// <summary>
    /// 踩刹车
    /// </summary>
    /// <param name='t'>
    /// 刹车的时间
    /// </param>
    public void BrakeMe(float t)
    {
        // Braking is ignored in the air.
        if(_isFly)
            return;
        mCarAniController.CarShake(CarAnimationController.CarAnimationType.Brake,false,0);
        // A repeated call restarts the countdown with the new duration.
        _brakeDuration = t;
        _isCarBrake = true;
    }

    /// <summary>
    /// 重置动画参数
    /// </summary>
    private void ReSetAniController()
    {
        mCarAniController.ReSetAni(CarAnimationController.CarAnimationType.Shake_Slow);
    }

    /// <summary>
    /// 玩家车子撞击普通敌人车子时播放音效
    /// </summary>
    public void PlayHitCarSound()
    {
        mSound.PlayHitCarSound();
    }

    /// <summary>
    /// 玩家车子与障碍物碰撞播放声音
    /// </summary>
    public void PlayCarHitObstacleSound()
    {
        mSound.PlayCarHitObstacleSound();
    }

    /// <summary>
    /// 暂停播放声音
    /// </summary>
    public void PauseSound()
    {
        mSound.PauseSound();
    }

    public void PlaySoundWhenGameResuming()
    {
        mSound.PlaySoundWhenGameResuming();
    }

    /// <summary>
    /// 停止播放处于正常游戏状态下播放的音效
    /// </summary>
    public void StopSoundWhenGameOver()
    {
        mSound.StopSoundWhenGameOver();
        // Disabling the sound controller stops its updates until InitCar enables it again.
        mSound.enabled = false;
    }

    public void PlayCarSpeakSound(MyTools.MyCollisionDirection direction)
    {
    }
    
    /// <summary>
    /// 车子发动（敌人车子不涉及故不用紧张）
    /// </summary>
    public void OpenEngine()
    {
        // Does nothing on an empty tank.
        if(IsHaveOil())
        {
            mOil.OpenOilController();
            StartCoroutine(HoldDownThrottle());
        }
    }
    
    /// <summary>
    /// 油门加速行动（属于应用在每辆车上的功能）
    /// </summary>
    /// <returns>
    /// The down throttle.
    /// </returns>
    IEnumerator HoldDownThrottle()
    {
        // The throttle rises by 1 per second in fixed steps, about 1 s from 0 to full, then is set
        // to exactly 1.
        float throttleDamping = 1;//油门按下的速度
        while (throttle < 1)
        {
            yield return new WaitForFixedUpdate();
            throttle += Time.deltaTime * throttleDamping;
        }
        throttle = 1;
    }

    /// <summary>
    /// 车子关闭引擎油门开始下降（敌人车子不涉及故不用紧张）
    /// </summary>
    public void CloseEngine()
    {
        // Started by name, so ResumeOilCheck can stop it by name.
        StartCoroutine("WeakenThrottle");
        mOil.CloseOilController();
    }

    /// <summary>
    /// 油门加速降低行动（属于应用在每辆车上的功能）
    /// </summary>
    /// <returns>
    /// The throttle.
    /// </returns>
    IEnumerator WeakenThrottle()
    {
        // The throttle falls by 5 per second, about 0.2 s from full to 0, then is set to exactly
        // 0.
        float throttleDamping = 5;//油门松开的速度
        while (throttle > 0f)
        {
            yield return new WaitForFixedUpdate();
            throttle -= Time.deltaTime * throttleDamping;
        }
        throttle = 0f;
    }

    private bool _isSlowChangeSpeed;
    /// <summary>
    /// False while a fuel boost holds the target speed up; ChangeToNormalSpeed lets updateCarEngine
    /// lower it again.
    /// </summary>
    private bool _isNeedDecelerate;
    /// <summary>
    /// SmoothDamp's velocity state for forward speed, shared by both smoothing calls in
    /// updateCarEngine.
    /// </summary>
    private float deltaAcc;

    /// <summary>
    /// 车子获取加油道具（加速）
    /// </summary>
    /// <param name="level">加速等级</param>
    public void ChangeToHighSpeed(int level)
    {
        // With maxSpeed 20, maxSpeedUp 30, five tiers and level 2, the boost is 4 m/s; at 22 m/s
        // the new speed is 26, then it is clamped to at least minSpeedWhenAddSpeed and at most
        // maxSpeedUp.
        float addSpeedDelta = level * (_moveProperty.maxSpeedUp - _moveProperty.maxSpeed) / _totallSpeedAdditionLevel;
        addSpeedDelta += simulateVelocity.z;
        
        float minVal = GameInfo.Convert_Miles_Per_Hour_To_Meters_Per_Second(GameInfo.minSpeedWhenAddSpeed);
        
        if (addSpeedDelta < minVal)
        {
            addSpeedDelta = minVal;
        }
        else if (addSpeedDelta > _moveProperty.maxSpeedUp)
        {
            addSpeedDelta = _moveProperty.maxSpeedUp;
        }

        simulateVelocity.z = addSpeedDelta;
        _isNeedDecelerate = false;
        // level-1 indexes allLevelAddSpeedCoefficient, so level must be at least 1 and within that
        // array.
        SetWantToSpeed(_moveProperty.maxSpeed*GameInfo.allLevelAddSpeedCoefficient[level-1]);

        mGameSound.PlayAddSpeedSound();
        _isOnHighSpeed = true;
    }

    /// <summary>
    /// 车子速度恢复到正常速度（敌人车子不涉及故不用紧张）
    /// </summary>
    public void ChangeToNormalSpeed()
    {
        _isNeedDecelerate = true;
        _isSlowChangeSpeed = false;
        _isOnHighSpeed = false;
    }

    /// <summary>
    /// 撞毁其他车时按连击等级加速
    /// </summary>
    public void SetComboSpeedWhenDestoryOtherCar(int nowComboLevel)
    {
        // The combo level is clamped into the coefficient table, so large combos reuse the last
        // entry.
        int addSpeedLevel = Mathf.Clamp(nowComboLevel, 0, _totallSpeedAdditionLevel-1);//取当前level和有效范围的最小值作为最终结果
        SetComboSpeed(1, GameInfo.allComboLevelAddSpeedCoefficient[addSpeedLevel]);
    }

    public void SetComboSpeed(int level, float addSpeedCoefficient)
    {
        MyCamera.PlayOnePedimentEffect();
        AddComboSpeed(level, addSpeedCoefficient);
    }

	public void SetComboSpeedWhenEnterSpeedLineArea()
    {
        // Speed-line areas use multiplier 2 with the first combo coefficient.
        SetComboSpeed(2, GameInfo.allComboLevelAddSpeedCoefficient[0]);
    }

    /// <summary>
    /// 赛车有加速度属性的用够工具给赛车加速
    /// </summary>
    /// <param name="addLevel">为1时表示撞毁车辆的连击加速，为2时表示进入加速带加速</param>
    /// <param name="addSpeedCoefficient"></param>
    private void AddComboSpeed(int addLevel, float addSpeedCoefficient)
    {
        // With coefficient 0.1, multiplier 2 and a 10 m/s boost range, 2 m/s is added to both the
        // speed and the target.
        float addedSpeedValue = addLevel * addSpeedCoefficient * (_moveProperty.maxSpeedUp - _moveProperty.maxSpeed);
        
        float newSimSpeed = Mathf.Clamp(simulateVelocity.z + addedSpeedValue, 0, _moveProperty.maxSpeedUp);
        // Speed only increases here; if it is already above the cap it is left as is.
        if(newSimSpeed > simulateVelocity.z)
            simulateVelocity.z = newSimSpeed;
        
        float curWantToSpeed = Mathf.Clamp(_moveProperty.curWantToSpeed + addedSpeedValue, 0, _moveProperty.maxSpeedUp);
        _isSlowChangeSpeed = true;
        SetWantToSpeed(curWantToSpeed);
    }

    /// <summary>
    /// 相当于一个多态（重载）
    /// </summary>
    /// <param name='setValue'>
    /// Set value.
    /// </param>
    private void SetWantToSpeed(float setValue)
    {
        // Only raises the target, so a smaller boost never lowers a larger one.
        if (_moveProperty.curWantToSpeed < setValue)
        {
            _moveProperty.curWantToSpeed = setValue;
        }
    }
    
    public void OnCrashAccident()
    {
        ChangeToNormalSpeed();
        // Stops forward motion at once, with no decay.
        simulateVelocity.z = 0;
    }

    /// <summary>
    /// 完成一反风顺，减速停止
    /// </summary>
    public void CarWinWeakenThrottle()
    {
        // A destroyed car does not start the end-of-race drift.
        if (_isCarDestory) {
            return;
        }
        _isWinCarBraking = true;
        GameEndShake();
    }

    /// <summary>
    /// 完成一反风顺后的一次摆动
    /// </summary>
    private void GameEndShake()
    {
        mOil.CloseOilController();
    
    	// Get跳转的targrt
        int curTrackIndex = GameInfo.getTrackIndexFromPos(_tr.position.x);
        // RandomGetOtherTrack works on lane offsets from startTranckIndex, so the offset is
        // subtracted and added back.
        _theEndCarBrakingTrack = GameInfo.RandomGetOtherTrack(curTrackIndex-GameInfo.startTranckIndex)+GameInfo.startTranckIndex;
        _theEndCarBrakingChangeTrackNumber = Mathf.Abs(_theEndCarBrakingTrack - curTrackIndex);
        // Ensures at least 8 m/s, so the drift and braking always play.
        if(simulateVelocity.z<_KTheEndCarBrakingMinSprintSpeed)
        {
            simulateVelocity.z = _KTheEndCarBrakingMinSprintSpeed;
        }
        // Braking time at 15 m/s²: 30 m/s gives 2 s.
        _totallWinCarBrakingAniTime = simulateVelocity.z/_KTheEndCarBrakingPerSecendSpeed;
        if (_theEndCarBrakingTrack > curTrackIndex)
        {
            _theEndCarBrakingChangeAngleDirection = 1;
        }
        else
        {
            _theEndCarBrakingChangeAngleDirection = -1;
        }
        _curTrackPosition = GameInfo.getPosWithTrackIndex(_theEndCarBrakingTrack);

        // Braking starts only on the ground; updateCarEngine sets it again after landing.
        if(_isFly)
        {
            _isCarBrake = false;
        }
        else
        {
            _isCarBrake = true;
        }
    }

    /// <summary>
    /// 车爆炸
    /// </summary>
    public void CarDestory()
    {
        // Repeated calls do nothing until AddHealUseTool clears the flag.
        if(_isCarDestory)
            return;
        _isCarDestory = true;

        mOil.CloseOilController();
        

        // Clears the boost so the target can decay; the destroyed branch of updateCarEngine then
        // takes over.
        ChangeToNormalSpeed();
    }

    public void StopOilCheck()
    {
        mOil.CloseOilController();
    }

    /// <summary>
    /// 车子加油处理
    /// </summary>
    public void AddOil(float addProportion,bool isUseToolAddOil = false)
    {
        // Clearing the latch lets a later empty tank prompt again.
        _isHaveCheckUseOil = false;
        
        if(isUseToolAddOil)
        {
            _isViewAddOilUI = false;
            _curUseItemAddOilTimes ++;
        }
        else
        {
            // Refuelling from another source closes any open fuel prompt.
            if(_isViewAddOilUI)
            {
                _isViewAddOilUI = false;
                mUI.hideUseItemAddgasolineUI();
            }
        }
        
        mOil.AddOil(addProportion);

        // Restarts the engine if it had been stopped.
        ResumeOilCheck();
    }

    /// <summary>
    /// 恢复对油量的控制检查
    /// </summary>
    private void ResumeOilCheck()
    {
        // 如果当前赛车已经恢复油门的检查，则不进行重置各种状态，会导致bug
        if(!mOil.enabled)
        {
            // 重置信息
            StopCoroutine("WeakenThrottle");
            // Stopping WeakenThrottle first keeps it from lowering the throttle while
            // HoldDownThrottle raises it.
            OpenEngine();
        }
    }
    
    /// <summary>
    /// 返回当前车子是否还有油
    /// </summary>
    public bool IsHaveOil()
    {
        return mOil.IsHaveOil();
    }
    
    /// <summary>
    /// 如果赛车没有油了，用户在收到UI提示用道具加油之后，依然没有选择用道具加油，则此时赛车已经没有油了，在外部调用的方法
    /// </summary>
    /// <returns>
    /// The car have oil when OILUI tip time out.
    /// </returns>
    public bool IsCarHaveOilWhenUITipAddGasolineOutTime()
    {
        // 先关闭油尽提示状态
        if(_isViewAddOilUI)
            _isViewAddOilUI = false;
        
        // False when the oil controller is disabled or the tank is empty.
        if(!mOil.enabled || !IsHaveOil())
            return false;
    
    	return true;
    }
    
    /// <summary>
    /// 加油UI提醒
    /// </summary>
    public void ShowOilUITip()
    {
        MyUIGameUserContinueItemController.MyGameUserContinueItemTpye prizeConsumeType;
        // The UI is asked about the use that would come next.
        int nextCanUseItemTimes = _curUseItemAddOilTimes+1;
        
        switch(_curUseItemAddOilTimes)
        {
        case 0:
                if (mUI.CheckISCanUseItemToContineGame(MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.PropAddgasoline, nextCanUseItemTimes))
                {
                    prizeConsumeType = MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.PropAddgasoline;
                    _isFirstTimeUseIoolAddOil = true;
                }
                else if (mUI.CheckISCanUseItemToContineGame(MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.GemAddgasoline, nextCanUseItemTimes))
                    prizeConsumeType = MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.GemAddgasoline;
                else
                    return;
                break;
            default:
                if(_isFirstTimeUseIoolAddOil)
                {
                    // After a prop-item first offer, gem prompts pass the current count, so with
                    // one continue used they ask for 1 rather than 2.
                    nextCanUseItemTimes = _curUseItemAddOilTimes;
                }
                if (!mUI.CheckISCanUseItemToContineGame(MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.GemAddgasoline, nextCanUseItemTimes))
                    return;
                else
                    prizeConsumeType = MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.GemAddgasoline;
                break;
        }
        
        // Marked visible only when a prompt is shown; the early returns leave CheckSpeed free to
        // end the game.
        _isViewAddOilUI = true;


        // The UI calls back into MyGame on accept or on timeout.
        mUI.ShowUseItemUIToContineGameByType(prizeConsumeType,
                                             new MyTools.btnActionDelegate(MyGame.m_Game.UseGameItemAddgasoline),
                                             new MyTools.MyDelegateVoidVoid(MyGame.m_Game.UseGameItemAddgasolineUITipOutTime),
                                             nextCanUseItemTimes);
    }
    
    /// <summary>
    /// 恢复UI提示
    /// </summary>
    public void ShowHealUITip()
    {
        MyUIGameUserContinueItemController.MyGameUserContinueItemTpye prizeConsumeType = MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.GemHeal;
        // Only a gem heal is offered, for the next use count.
        if (!mUI.CheckISCanUseItemToContineGame(prizeConsumeType, _curUseItemAddHealTimes + 1))
            return;

        _isViewAddHealUI = true;
        mUI.ShowUseItemUIToContineGameByType(prizeConsumeType, 
                                             new MyTools.btnActionDelegate(MyGame.m_Game.UseGameItemAddHeal),
                                             new MyTools.MyDelegateVoidVoid(MyGame.m_Game.UseGameItemAddHealUITipOutTime),
                                             _curUseItemAddHealTimes + 1);
    }

    /// <summary>
    /// 用够道具恢复赛车
    /// </summary>
    public void AddHealUseTool()
    {
        // Clears the destroyed state so updateCarEngine returns to the fuel or normal branch.
        _isHaveCheckUseHeal = false;
        _isViewAddHealUI =false;
        _isCarDestory = false;
        _curUseItemAddHealTimes ++;
        // CarDestory closed the oil controller, so this restarts the engine.
        ResumeOilCheck();
    }
    #endregion   
}
