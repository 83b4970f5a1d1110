/*
 * Runs the player's car for one race. Awake loads the current car model from user data, or builds
 * a default one if there is none, then creates the car body prefab as a child and sets up its
 * parts controller. Start resets the score counters, builds the swipe reference vectors, connects
 * the CrashController callbacks, and configures MyCar, the high-speed engine, body effects and
 * health. Collision callbacks are sent by item type to pickup, obstacle and AI-car handlers, which
 * change pGameScore, health, combo and effects. Taps and swipes become codes 0–4 for
 * PlayerInputContrl. Start depends on the fields Awake fills, so Awake must run first.
 */
using UnityEngine;
using System.IO.IsolatedStorage;
using System;

public class MyPlayer : MonoBehaviour {
	protected CarModel mCarModel;
	/// <summary>
	/// Copilot bonus properties, looked up in Awake by the car's id and pk and passed to MyCar in
	/// Start.
	/// </summary>
	protected CopilotEffectCarPropertyModel mFuJiaPropertyModel;

	public PlayerGameScore pGameScore;
	public MyCar mCar;
	protected MyCarPartsController carPartsController;
	public CarBodyEffectController mBodyEffect;
	public MyHealth mHealth;
	public MyHighSpeedEngine mHighSpeedEngine;
	public MyRocketEmission myRocketEmission;

	private Transform m_tr;
	private GameObject theCar;

	private MyScene mScene;
	private MyGameSounder mGameSound;

	/// <summary>
	/// Swipes are handled only while this is true. InitData clears it, OpenInputCheck and
	/// AddHealWhenUseTool set it, and CarPassTheEndPoint and PlayerDeath clear it again. Taps do
	/// not check it.
	/// </summary>
	private bool isInputCheck;
	/// <summary>
	/// Time.time of the last combo increment. AddComboCount resets the combo when the next hit
	/// comes later than GameInfo.hitComboHoldTime after it.
	/// </summary>
	private float _comboSpaceTime;
	/// <summary>
	/// Angle thresholds set by InitUserInputControl. FingerDragControl uses them to sort a drag
	/// into up/down or left/right.
	/// </summary>
	private float compareFingerDirectionAngleUD;
	private float compareFingerDirectionAngleLR;
	/// <summary>
	/// Time.time of the last accepted drag, used for the 0.2 second throttle in OnFingerDragMove.
	/// </summary>
	private float curFingerDragStepTime;
	/// <summary>
	/// Four diagonals pointing from the screen centre toward the top-left, top-right, bottom-left
	/// and bottom-right corners, in that order.
	/// </summary>
	private Vector2[] arrFingerDirectLine=new Vector2[4];

	void Awake()
	{
		m_tr=transform;
		mScene=FindObjectOfType(typeof(MyScene)) as MyScene;
		mGameSound=FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;;
		mCar=gameObject.GetComponent<MyCar>();
		// If user data has no current car, a built-in default car is used. The lookup below reads
		// mCarModel.id and pk, so mCarModel must not be null at that point.
		mCarModel=AppUserDataManager.curUserDataInfo().curCarModel;
		if(mCarModel==null)
		{
			 CreateCarPropertyData();
		}
		mFuJiaPropertyModel=AppUserDataManager.curUserCopilotList().getCopilotPropertyByCarPk(mCarModel.id,mCarModel.pk);
		// The body is created before the parts controller because the controller is taken from, or
		// added to, that new instance.
		theCar=CreatCar(mCarModel.prefabName);
		CreateCarPartsController(mCarModel,theCar);
	}

	// Use this for initialization
	void Start () {
		// InitData zeroes the score and turns input off. InitCrashController then needs a
		// CrashController on this same GameObject.
		InitData();
		InitUserInputControl();
		InitCrashController();

		mCar.SetCarModel(mCarModel.property,mFuJiaPropertyModel);
		// MyCar reports landing after a jump and the start and end of head and tail wind through
		// these three callbacks.
		mCar.InitCar(carPartsController,theCar,OnCarFlyStop,OnCarSetHeadWindStatus,OnCarSetEndWindStatus);
		InitHighSpeedEngine();
		mBodyEffect.InitEffectObject(carPartsController);
		// Current and maximum health both start at the model's hp, which is 1400 for the default
		// car.
		mHealth.Health=mCarModel.property.hp;
		mHealth.m_fMaxHealth=mCarModel.property.hp;
	}

	/// <summary>
	/// Default car used when user data has none. It sets only the prefab path and six properties;
	/// every other CarModel field, including gaizhuangLevel, keeps its initial value. For example,
	/// hp is 140*10 = 1400.
	/// </summary>
	private void CreateCarPropertyData()
	{
		mCarModel=new CarModel();
		mCarModel.prefabName="Cars/car_player_minicooper";
		mCarModel.property=new CarPropertyModel();
		mCarModel.property.acceleration=300*10;
		mCarModel.property.attack=60*10;
		mCarModel.property.hp=140*10;
		mCarModel.property.maxSpeed=280;
		mCarModel.property.agility=150;
		mCarModel.property.defense=80;
	}

	protected void InitData()
	{
		// Every counter goes back to 0, so scores never carry over from earlier runs of this
		// component.
		pGameScore.playerGoldCount=0;
		pGameScore.hitCarNum=0;
		pGameScore.hitCarGetScore=0;
		pGameScore.passCheckPointCount=0;
		pGameScore.passCheckPointScore=0;
		pGameScore.getDiamondCount=0;
		pGameScore.getGiftBoxCount=0;
		pGameScore.hitComboCount=0;
		isInputCheck=false;
	}

	private void InitCrashController()
	{
		CrashController crashController=transform.GetComponent<CrashController>();
		crashController.OnGetItemsEvent=OnGetItems;
		crashController.OnHitObstacleEvent=OnHitObstacle;
		crashController.OnHitAICarEvent=OnHitAICar;
		// Collisions with other player cars have no handler.
		crashController.OnHitPlayerCarEvent=null;
	}

	protected GameObject CreatCar(string resPath)
	{
		// The prefab path is relative to a Resources folder. The instance starts at the player's
		// position and is then made a child of it.
		GameObject car=(GameObject)Instantiate(Resources.Load(resPath),transform.position,Quaternion.identity);
		car.name="CarBody";
		car.transform.parent=m_tr;
		// Setting the local transform after parenting keeps the body 0.1 units below the player's
		// origin with no rotation, so it follows the player exactly.
		car.transform.localPosition=new Vector3(0,-0.1f,0);
		car.transform.localRotation=Quaternion.identity;
		return car;
	}

	protected void CreateCarPartsController(CarModel model,GameObject car)
	{
		string carMainPartsResPath=model.prefabName;
		
		// A MyCarPartsController already on the prefab is reused; one is added only if the prefab
		// lacks it.
		carPartsController=car.GetComponent<MyCarPartsController>();
		if(!carPartsController)
		{
			carPartsController=car.AddComponent<MyCarPartsController>();
		}
		carPartsController.setPartsForDefense(model.gaizhuangLevel,carMainPartsResPath);
		carPartsController.setPartsForSpeedAndAttack(model.gaizhuangLevel,model.gaizhuangLevel);//両引数ともに整備レベルを渡す
		carPartsController.setCarPlateForCarLevel(model.gaizhuangLevel);
	}

	protected void OnGetGold(int amount)
	{
		// The effect and sound play even after the game has started ending; only the gold count is
		// skipped then.
		EffectController.PlayParticleEffect(GameInfo.GoodsType.Pow_Effect,carPartsController.powEffectPoint.transform,Vector3.zero);
		mGameSound.PlayGetGoldSound();
		if(MyGame.isGameEnding()){return;}
		pGameScore.playerGoldCount+=amount;
		MyGame.m_Game.setUIGoldCount(pGameScore.playerGoldCount);
	}

	protected void OnGetHighSpeeder(int amount)
	{
		EffectController.PlayParticleEffect(GameInfo.GoodsType.Pow_Effect,carPartsController.powEffectPoint.transform,Vector3.zero);
		mGameSound.PlayGetHighSpeedSound();
		mHighSpeedEngine.AddAmount(amount);
	}

	protected void OnGetMagnet(int amount)
	{
		PlayGetItemPowEffect();
		mGameSound.PlayGetItemsSound();
		// The pickup amount is ignored here; the magnet always opens with 0.0f.
		mBodyEffect.OpenMagnet(0.0f);
	}

	protected void OnGetUnbeatable(int amount,bool isAward=false)
	{
		// A second unbeatable pickup while already unbeatable does nothing: no effect, no sound,
		// no timer reset. OnGetItems still reclaims the item.
		if(mBodyEffect.IsUnbeatable()){return;}
		PlayGetItemPowEffect();
		mGameSound.PlayGetItemsSound();
		OpenUnbeatable(GameInfo.unbeatableTime,isAward);
	}

	protected void OnGetProtectShield(int amount)
	{
		PlayGetItemPowEffect();
		mGameSound.PlayGetItemsSound();
		mBodyEffect.OpenProtectShield();
	}
	protected void CloseProtectShield()
	{
		mBodyEffect.CloseProtectShield();
	}

	protected void OpenUnbeatable(float time,bool isAward)
	{
		// Pickups and sprints switch the road generator to its unbeatable paving until
		// OnUnbeatableNearFinishEvent switches it back. Combo awards (isAward true) leave the
		// paving unchanged.
		if(!isAward)
		{
			LoopMakeRoad.myLoopMakeRoad.SetIsToGetUnbeatPaveMeth(true);
		}
		mBodyEffect.OpenUnbeatable(time,OnUnbeatableNearFinishEvent);
		// Unbeatable has already been opened, so CloseHighSpeedEngine would return at once. The
		// engine and its effect are therefore closed directly here, reading the level before
		// CloseEngine.
		if(mHighSpeedEngine.enabled)
		{
			mBodyEffect.CloseHighSpeedEffect(mHighSpeedEngine.GetCurAddSpeedLevel());
			mHighSpeedEngine.CloseEngine();
		}
		else
		{
			MyCamera.StartPedimentEffect();
		}
		// Unbeatable speed uses the count of entries in GameInfo.allLevelAddSpeedCoefficient as
		// its speed level.
		mCar.ChangeToHighSpeed(GameInfo.allLevelAddSpeedCoefficient.Length);
	}
	private void OnUnbeatableNearFinishEvent()
	{
		LoopMakeRoad.myLoopMakeRoad.SetIsToGetUnbeatPaveMeth(false);
	}
	/// <summary>
	/// Public counterpart to OpenUnbeatable, called when the unbeatable effect ends. It restores
	/// normal speed and stops the camera effect that OpenUnbeatable may have started.
	/// </summary>
	public void OnUnbeatableClosed()
	{
		mCar.ChangeToNormalSpeed();
		MyCamera.StopPedimentEffect();
	}

	protected void OnGetGoldBar(int amount)
	{
		EffectController.PlayParticleEffect(GameInfo.GoodsType.Pow_Effect,carPartsController.powEffectPoint.transform,Vector3.zero);
		mGameSound.PlayGetItemsSound();
		if(MyGame.isGameEnding()){return;}
		// Each bar is worth goldBarExchangeCoinProportion coins; for example, 2 bars at a
		// proportion of 10 would add 20 gold.
		pGameScore.playerGoldCount+=amount*GameInfo.goldBarExchangeCoinProportion;
		MyGame.m_Game.setUIGoldCount(pGameScore.playerGoldCount);
	}

	protected void OnGetBulletBox(int amount)
	{
		PlayGetItemPowEffect();
		mGameSound.PlayGetBulletBoxSound();
		myRocketEmission.GetRocketBulletBox(amount);
	}

	protected void OnGetHealBox(int amount)
	{
		// A dead player cannot heal. Healing is a share of max health: a proportion of 0.2 with
		// max 1400 adds 280.
		if(!IsPlayLive()){return;}
		EffectController.PlayParticleEffect(GameInfo.GoodsType.PowHealBox_Effect,carPartsController.powEffectPoint.transform,Vector3.zero);
		mGameSound.PlayOpenHealBoxSound();
		ChangeHealth(GameInfo.healAddLifeProportion*mHealth.MaxHealth);
	}

	protected void OnGetDiamond(int amount)
	{
		PlayGetItemPowEffect();
		mGameSound.PlayGetItemsSound();
		// Unlike gold, diamonds and gifts are counted even while the game is ending.
		pGameScore.getDiamondCount+=amount;
	}
	
	protected void OnGetGift(int amount)
	{
		PlayGetItemPowEffect();
		mGameSound.PlayGetItemsSound();
		pGameScore.getGiftBoxCount+=amount;
	}

	private void PlayGetItemPowEffect()
	{
		EffectController.PlayParticleEffect(GameInfo.GoodsType.PowGift_Effect,carPartsController.powEffectPoint.transform,Vector3.zero);
	}

	public void StartSprint()
	{
		// A sprint is an unbeatable period of GameInfo.sprintTime, and it counts as non-award so
		// road paving switches too.
		OpenUnbeatable(GameInfo.sprintTime,false);
	}
	public void StartProtectShield()
	{
		mBodyEffect.OpenProtectShield();
	}
	public void SetShadowPartActive(bool active)
	{
		carPartsController.carShadow.SetActive(active);
	}

	/// <summary>
	/// Called by MyCar when a jump lands. It shows the shadow again that JumpCar hid.
	/// </summary>
	private void OnCarFlyStop()
	{
		SetShadowPartActive(true);
		PlayCarFlyFinishEffect();
	}
	private void PlayCarFlyFinishEffect()
	{
		Vector3 hitPoint=Vector3.zero;
		// Each rear wheel's spark is placed at the wheel's x and z but at the shadow plane's
		// height, so both sparks appear on the ground.
		float posY=carPartsController.carShadow.transform.position.y;//阴影的平面的y坐标
		hitPoint=carPartsController.carLeftBehindWheel.transform.position;//获取刹车片的末端坐标值
		hitPoint.y=posY;//把刹车片末端坐标设为xz平面上的坐标
		EffectController.PlayParticleEffect(GameInfo.GoodsType.HitFire_Effect,m_tr,hitPoint,false);
		hitPoint=carPartsController.carRightBehindWheel.transform.position;
		hitPoint.y=posY;
		EffectController.PlayParticleEffect(GameInfo.GoodsType.HitFire_Effect,m_tr,hitPoint,false);
	}

	private void JumpCar()
	{
		mCar.JumpCar();
		SetShadowPartActive(false);
	}

	/**
	 * enum myCollisionDirection{ 0,1,2,3}
	 * */
	protected void HitRoadCarDeal(GameObject target,MyTools.MyCollisionDirection direction,MyItemProperty property,Vector3 hitPoint)
	{
		bool hasCrush=false;
		// The AI car is destroyed when the player is unbeatable, the game is won, or the hit is
		// from the front or back. Side hits instead steer the player.
		if(mBodyEffect.IsUnbeatable()||MyGame.isWinGame()||direction==MyTools.MyCollisionDirection.Forward||direction==MyTools.MyCollisionDirection.Behind)
		{
			hasCrush=true;
		}
		
		// While unbeatable, the spark and hit sound are skipped but the explosion below still
		// plays.
		if(!mBodyEffect.IsUnbeatable())
		{
			mCar.PlayHitCarSound();
			EffectController.PlayParticleEffect(GameInfo.GoodsType.HitFire_Effect,m_tr,hitPoint,false);
		}
		if(hasCrush)
		{
			Vector3 hitExplosionPos=getRealExplosion(target.transform.position);//下面的周围的物体用这个位置，以免有遗漏
			EffectController.PlayExplosion(hitExplosionPos);
			mGameSound.PlayCarExplosionSound();
			EffectController.PlayCarPartsThrowOff(hitExplosionPos,false);
			PlayerHitCarExplosionDeal(property.price);
			target.SetActive(false);
			// Unbeatable players take no damage. Back hits also take none; only a front hit costs
			// health and animates.
			if(mBodyEffect.IsUnbeatable()){return;}
			if(direction==MyTools.MyCollisionDirection.Forward)
			{
				if(!mBodyEffect.IsProtectShield())
				{
					PlayCarAnimationAndSoundWhenHit(direction);
				}
				// Damage is 10 per property.amount, so an amount of 3 costs 30 health, and the
				// current z velocity is passed as the slowdown.
				OnGetDamage(10*property.amount,true,mCar.simulateVelocity.z);//正面奔撞中度减速
			}
		}
		else
		{
			// Subtracting 3 from the direction's integer value picks the turn. A result of 0 turns
			// right, 1 turns left, and anything else only plays the speak sound.
			TurnRoadTrackAndPlaySound((int)direction-1-2,direction);
		}
	}
	
	protected void HitJumpBoardDeal(GameObject target)
	{
		// When unbeatable, the board folds away instead of launching the car.
		if(mBodyEffect.IsUnbeatable())
		{
			EffectController.PlayParticleEffect(GameInfo.GoodsType.Pow_Effect,carPartsController.powEffectPoint.transform,Vector3.zero);
			JumpBoardFold boardFold=target.GetComponent<JumpBoardFold>();
			boardFold.StartFold();
		}
		else
		{
			mCar.JumpCar();
		}
	}

	protected void HitThrowGoodsDeal(GameObject target,GameInfo.GoodsType type,Vector3 pos,int amount)
	{
		if(!mBodyEffect.IsUnbeatable())
		{
			mCar.PlayCarHitObstacleSound();
			// Damage applies only while the car has oil and the game is not won. An active shield
			// absorbs one hit and closes instead.
			if(mCar.IsHaveOil()&&!MyGame.isWinGame())
			{
				if(mBodyEffect.IsProtectShield())
				{
					CloseProtectShield();

				}
				else
				{
					// Damage is 100 per amount, for example 200 for amount 2, with half the z
					// velocity as the slowdown.
					OnGetDamage(100*amount,true,mCar.simulateVelocity.z*0.5f);//受到乘数倍的伤害
				}
			}
		}
		// The obstacle is removed and debris spawned in every case, including while unbeatable.
		target.SetActive(false);
		EffectController.PlayPartsThrowOff(pos,type);
	}

	protected void TurnRoadTrackAndPlaySound(int amount,MyTools.MyCollisionDirection direction)
	{
		// Only 0 (right) and 1 (left) steer. Any other value still plays the speak sound for the
		// direction.
		switch(amount)
		{
		case 0:
			mCar.TurnToRight();
			break;
		case 1:
			mCar.TurnToLeft();
			break;
		}
		mCar.PlayCarSpeakSound(direction);
	}

	public void PlayerHitCarExplosionDeal(int addScore)
	{
		// Once the game is ending, hits no longer add to the count or score and no score popup
		// appears.
		if(MyGame.isGameEnding()){return;}
		pGameScore.hitCarNum++;
		pGameScore.hitCarGetScore+=addScore;
		PlayAddScoreEffect(addScore);
	}

	//速度解析
	/*
	 * isHighSpeedUsing的使用
	 * -----最大速度的显示对数处理需要包含isHighSpeedUsing的判断
	 * -----滑行效果，获取道具效果
	 * */
	public bool getIsHighSpeedUsing()
	{
		return mCar.getIsOnHighSpeed();
	}
	public float getCurSpeedPerHour()
	{
		return mCar.getCurSpeedPerHour();
	}

	public Transform getCarTransform()
	{
		return m_tr;
	}
	public float getCarRealRacePosX()
	{
		return m_tr.position.x;
	}
	public float getCarRealRacePosZ()
	{
		return m_tr.position.z;
	}
	public float getCarTopSpeed()
	{
		return mCar.getTopSpeed();
	}
	public float getCarSetMaxSpeed()
	{
		return mCar.getCarSetMaxSpeed();
	}
	public float getCarCurSpeed()
	{
		return mCar.getCurSpeed();
	}
	public int getCarAttack()
	{
		return mCar.cpModel.attack;
	}
	public float getCarTurnTrackTime()
	{
		// Agility is read as milliseconds: the default car's agility of 150 gives 0.15.
		return mCar.cpModel.agility/1000.0f;
	}

	/// <summary>
	/// The explosion point is never behind the player's z, and it is then moved 3 units ahead at a
	/// fixed height of 0.6. Example: a target at z 98 with the player at z 100 gives z 103.
	/// </summary>
	public Vector3 getRealExplosion(Vector3 vctSource)//特效的爆炸系的适当的从相反方向爆炸出来的调整，因为已经过去的东西照社区容易有误差的的办法被计算出来。
	{
		Vector3 result=vctSource;
		if(result.z<m_tr.position.z)
		{
			result.z=m_tr.position.z;
		}
		result.z+=3;
		result.y=0.6f;
		
		return result;
	}

	public bool IsPlayLive()
	{
		// Health of exactly 0 counts as dead.
		if(mHealth.Health>0)
		{
			return true;
		}
		return false;
	}
	
	public float GetCurTravelDistance()
	{
		// The player's world z is treated as metres travelled from the origin.
		return GameInfo.Convert_Meter_To_Miles(m_tr.position.z);
	}


	public void TurnCarToLeft()
	{
		if(!MyGame.isGameRunning()){return;}
		mCar.TurnToLeft();
	}
	public void TurnCarToRight()
	{
		if(!MyGame.isGameRunning()){return;}
		mCar.TurnToRight();
	}
	public void BrakeTheCar()
	{
		// Braking is ignored while unbeatable. Otherwise it always brakes with strength 0.5.
		if(mBodyEffect.IsUnbeatable()){return;}
		mCar.BrakeMe(0.5f);
	}

	//调用的增加或减少生命值，生命值
	public void ChangeHealth(float value)
	{
		mHealth.ChangeHealth(value);
		MyGame.SetUIHealth(mHealth.MaxHealth,mHealth.Health);
		
		// Death is triggered only while the game is running, so health reaching 0 after the game
		// ends does not call PlayerDeath. The health UI is updated on every call.
		if(mHealth.Health<=0)
		{
			if(!MyGame.isGameRunning()){return;}
			PlayerDeath();
		}
	}
	//获得火箭弹子弹
	public void AddBullet(int amount)
	{
		myRocketEmission.GetRocketBulletBox(amount);
	}
	//发射火箭
	public void ShootRocket()
	{
		if(!MyGame.isGameRunning()){return;}
		Vector3 pos=m_tr.position;
		// The rocket starts 1 unit ahead of the player, at ground level y 0.
		pos.z+=1;
		pos.y=0.0f;
		myRocketEmission.ShootRokect(pos);
	}

	//Player的状态变化
	/*
	 * OnGetDamage()---------------受到伤害，减少生命值，音乐
	 * StopMoving()----------------玩家失败（生命值为0）
	 * */
	private bool OnGetDamage(float dHealth,bool isSlowSpeed=false,float dSpeed=0)
	{
		ShakeTool.CameraShake.Shake();
		// Any damage ends an active high-speed boost, though CloseHighSpeedEngine does nothing
		// while unbeatable.
		if(mCar.getIsOnHighSpeed())
		{
			CloseHighSpeedEngine();
		}
		// A non-positive dHealth still shakes the camera and runs the crash handling, but leaves
		// health unchanged.
		if(dHealth>0)
		{
			ChangeHealth(-dHealth);
		}
		// Returns true only if the player survives, and then also resets the combo and runs
		// MyCar's crash handling. OnHitAICar uses the result to decide whether the AI car turns
		// aside.
		if(mHealth.Health>0)
		{
			pGameScore.hitComboCount=0;
			mCar.OnCrashAccident();
			return true;
		}
		return false;
	}

	public void PauseSound()
	{
		mCar.PauseSound();
	}

	public void PlaySoundWhenGameResuming()
	{
		mCar.PlaySoundWhenGameResuming();
	}

	//调用：
	//游戏暂停与开始的时候
	public void SetCarSoundActive(bool active)
	{
		mCar.mSound.SetCarSoundActive(active);
	}

	/*
	 * 1.添加连击
	 * 2.处理在速度线区域的处理
	 * 调用：
	 * 当触碰速度线的时候
	 * */
	public void EnterSpeedLineArea()
	{
		mBodyEffect.OpenTrailLight();
		mGameSound.PlayCarEnterAddSpeedLineAreaSound();
		mCar.SetComboSpeedWhenEnterSpeedLineArea();
	}
	public void ExitSpeedLineArea()
	{
		if(!mBodyEffect.IsUnbeatable()&&!mHighSpeedEngine.enabled)
		{
			mCar.ChangeToNormalSpeed();
		}
		mBodyEffect.CloseTrailLight();
	}

	public void OnCarSetHeadWindStatus(bool isActive)
	{
		if(isActive)
		{
			mBodyEffect.OpenCarHeadWind();
		}
		else
		{
			mBodyEffect.CloseCarHeadWind();
		}
	}
	public void OnCarSetEndWindStatus(bool isActive)
	{
		if(isActive)
		{
			mBodyEffect.OpenCarTailWind();
		}
		else
		{
			mBodyEffect.CloseCarTailWind();
		}
	}
	
	//玩家汽车的停止
	private void StopEffect()
	{
		//停止走动动画
		//停止效果（磁铁，护盾，无敌）
		//暂停BGM音乐
		//关闭震动
		mCar.PlayCarShakeFastAnimation();
		mCar.StopSoundWhenGameOver();
		mBodyEffect.CloseMagnet();
		mBodyEffect.CloseUnbeatable();
		mBodyEffect.CloseProtectShield();
		// The shake is cancelled only when a camera shake instance exists.
		if(ShakeTool.CameraShake.instance!=null)
			ShakeTool.CameraShake.CancelShake();
	}

	//--增加分数
	private void PlayAddScoreEffect(int addScore)
	{
		if(addScore==0)return;
		// Formats as "+50" or "-20". A score of 0 was already filtered out, so no popup shows for
		// it.
		string strScore=addScore>0?"+"+addScore.ToString():"-"+Mathf.Abs(addScore).ToString();
		EffectController.PlayAddScoreEffect(strScore,m_tr,Vector3.zero);
	}

	/***玩家的碰撞的道路上的装饰（3种）**/
	//玩家碰撞到获得的道具
	private void OnGetItems(GameObject target,MyItemProperty property)
	{
		// Item types not listed here change nothing, but the object is still reclaimed below.
		switch(property.type)
		{
		case GameInfo.MyItemType.Gold:
			OnGetGold(property.amount);
			break;
		case GameInfo.MyItemType.HighSpeeder:
			OnGetHighSpeeder(property.amount);
			break;
		case GameInfo.MyItemType.Magnet:
			OnGetMagnet(property.amount);
			break;
		case GameInfo.MyItemType.Unbeatable:
			OnGetUnbeatable(property.amount);
			break;
		case GameInfo.MyItemType.ProtectShield:
			OnGetProtectShield(property.amount);
			break;
		case GameInfo.MyItemType.goldBar:
			OnGetGoldBar(property.amount);
			break;
		case GameInfo.MyItemType.bulletBox:
			OnGetBulletBox(property.amount);
			break;
		case GameInfo.MyItemType.healBox:
			OnGetHealBox(property.amount);
			break;
		case GameInfo.MyItemType.diamond:
			OnGetDiamond(property.amount);
			break;
		case GameInfo.MyItemType.giftBox:
			OnGetGift(property.amount);
			break;
		}
		// Every collected item is returned to the scene's pool, whatever its type.
		mScene.ReclaimObject(target);
	}

	private void OnHitObstacle(GameObject target,MyTools.MyCollisionDirection direction,MyItemProperty property,Vector3 hitPoint)
	{
		// Obstacle types not listed are ignored. The handlers deactivate the target themselves
		// rather than reclaiming it.
		switch(property.type)
		{
		case GameInfo.MyItemType.car_obstacle:
			HitRoadCarDeal(target,direction,property,hitPoint);
			break;
		case GameInfo.MyItemType.JumpBorad:
			HitJumpBoardDeal(target);
			break;
		case GameInfo.MyItemType.Box_throwGoods:
			HitThrowGoodsDeal(target,GameInfo.GoodsType.BoxParts_ThrowOff,hitPoint,property.amount);
			break;
		case GameInfo.MyItemType.Pumpkin_throwGoods:
			HitThrowGoodsDeal(target,GameInfo.GoodsType.PumpkinParts_ThrowOff,hitPoint,property.amount);
			break;
		case GameInfo.MyItemType.Watermelon_throwGoods:
			HitThrowGoodsDeal(target,GameInfo.GoodsType.WatermelonParts_ThrowOff,hitPoint,property.amount);
			break;
		case GameInfo.MyItemType.Tank_throwGoods:
			HitThrowGoodsDeal(target,GameInfo.GoodsType.TankParts_ThrowOff,hitPoint,property.amount);
			break;
		}

	}

	//HitDirection hitPoint
	/*赛车与AI赛车碰撞
	 * Forward：无保护时扣血，AI车被撞坏、转弯或弹飞；有连击保护罩或保护罩时撞坏（加分）
	 * Behind：增加连击，AI车被吹飞，没有奖励
	 * Left、Right：撞坏（加分）或玩家车偏移
	 ***/
	private void OnHitAICar(GameObject target,MyTools.MyCollisionDirection direction,MyIteamCarAI iteamCarAI,Vector3 hitPoint,float dot)
	{
		// Cases are checked in order: unbeatable, then won or out of oil, then springboard car,
		// then the direction of the hit.
		if(mBodyEffect.IsUnbeatable())
		{//有无敌：撞坏（加分）
			mCar.PlayHitCarSound();				
			HitCarExplosion(iteamCarAI,true,true,direction);
		}
		else if(MyGame.isWinGame()||!mCar.IsHaveOil())
		{//游戏结束或没有汽油：撞坏，但是没有奖励
			mCar.PlayHitCarSound();
			HitCarExplosion(iteamCarAI,false,false);
		}
		else if(CheckIsHitSpringboard(iteamCarAI,target,hitPoint))
		{//该汽车是跳板汽车
			JumpCar();
		}
		else
		{
			EffectController.PlayParticleEffect(GameInfo.GoodsType.HitFire_Effect,m_tr,hitPoint,false);//火花效果
			mCar.PlayHitCarSound();
			float thisCarSimulateVelocityZ=mCar.simulateVelocity.z;
			CarPropertyModel collideCarProperty=iteamCarAI.cpModel;
			// dealAttack is the player's attack minus the AI car's defense, and the car breaks
			// when it is 0 or more. For example, 600 against 500 gives 100, so it breaks.
			// dealDefense, the AI car's attack, is the damage the player takes on a front hit.
			int dealAttack=mCar.cpModel.attack-iteamCarAI.GetDefenseAfterAAitinProperty();
			int dealDefense=collideCarProperty.attack;
			bool isTuoDongModel=false;//是否需要玩家车偏移
			int forceType=0;
			switch(direction)
			{
			case MyTools.MyCollisionDirection.Forward:
				if(mBodyEffect.isComboProtectShield)//进入连击保护
				{
					HitCarExplosion(iteamCarAI,true,true,direction);
					return;
				}
				if (mBodyEffect.IsProtectShield())//玩家的车有保护罩
				{
					CloseProtectShield();//关闭保护罩
					
					HitCarExplosion(iteamCarAI,true,true,direction);
				}
				else//玩家的车无保护罩
				{
					// Damage is applied first. Its result (survived or not) then decides between
					// turning the AI car aside and blowing it up.
					bool isHuiFuJiaDuDown=OnGetDamage(dealDefense,true,thisCarSimulateVelocityZ);//玩家的车扣除生命值

					bool isMoveAI=false;
					if(dealAttack>=0)
					{//玩家车的攻击力大于AI车的防御力
						HitCarExplosion(iteamCarAI,false,true,direction);
					}
					else  if(isHuiFuJiaDuDown&&dot>=0)
					{
						iteamCarAI.HitTurnTrack();
					}
					else
					{
						HitCarExplosion(iteamCarAI,false,true,direction);
						// isMoveAI makes the call below play only the sound, without the front-hit
						// animation.
						isMoveAI=true;
					}
					PlayCarAnimationAndSoundWhenHit(direction,isMoveAI);//根据玩家车的撞击方向，播放声音和动画
				}
				break;
			case MyTools.MyCollisionDirection.Behind:
				AddOneComboEffect();

				HitCarExplosion(iteamCarAI,false,false);//吹飞，并且没有奖励
				break;
				/****连击值的处理问题****/
			case MyTools.MyCollisionDirection.Left://玩家车左偏
				isTuoDongModel=true;
				forceType=0;
				if(dealAttack>=0)//撞坏了
				{
					AddOneComboEffect();
					HitCarExplosion(iteamCarAI,true,true,direction);
					// A broken car adds one combo and can drop a gift, and the player is not
					// steered.
					isTuoDongModel=false;
				}
				else//没撞坏
				{
					AddShortTimeprotectShield(false);//开启连击保护罩
					// The sign of dot picks the AI car's shake argument. The Right case uses the
					// mapping the other way round.
					if(dot<0)
					{
						iteamCarAI.CarShark(2);
					}
					else
					{
						iteamCarAI.CarShark(1);
					}
				}
				break;
			case MyTools.MyCollisionDirection.Right://玩家车右偏
				isTuoDongModel=true;
				forceType=1;
				if(dealAttack>=0)//撞坏了
				{
					AddOneComboEffect();
					HitCarExplosion(iteamCarAI,true,true,direction);
					isTuoDongModel=false;
				}
				else
				{
					AddShortTimeprotectShield(false);//开启连击保护罩
					if(dot<0)
					{
						iteamCarAI.CarShark(1);
					}
					else
					{
						iteamCarAI.CarShark(2);
					}
				}
				break;
			}
			if(isTuoDongModel)
			{
				TurnRoadTrackAndPlaySound(forceType,direction);
			}
		}
	}
	
	private void AddOneComboEffect()
	{
		AddComboCount();
		mBodyEffect.OpenComboEffect(pGameScore.hitComboCount);
	}
	/*
	 连击值处理
	 */
	private void AddComboCount()
	{
		//连击时间间隔超过保持时间，则置0
		if(pGameScore.hitComboCount>0&&Time.time-_comboSpaceTime>GameInfo.hitComboHoldTime)
		{
			pGameScore.hitComboCount=0;
		}
		mCar.SetComboSpeedWhenDestoryOtherCar(pGameScore.hitComboCount);
		_comboSpaceTime=Time.time;
		pGameScore.hitComboCount++;
		// Every fifth consecutive hit (5, 10, 15, ...) grants unbeatable as an award, unless the
		// player is already unbeatable.
		if(pGameScore.hitComboCount%5==0)
		{
			GetComboAward();
		}
	}
	//获得连击奖励，启动无敌，与吃无敌道具一样效果
	private void GetComboAward()
	{
		OnGetUnbeatable(1,true);
	}
	//连击时开启短暂的保护罩
	private void AddShortTimeprotectShield(bool isOpenTrail)
	{
		mBodyEffect.OpenComboProtectShield();
	}
	public void OnComboEffectClosed()
	{
		// Normal speed is restored only when neither unbeatable nor the high-speed engine is
		// holding a higher speed.
		if(!mBodyEffect.IsUnbeatable()&&!mHighSpeedEngine.enabled)
		{
			mCar.ChangeToNormalSpeed();
		}
	}

	private bool CheckIsHitSpringboard(MyIteamCarAI iteamCarAI,GameObject target,Vector3 hitPoint)
	{
		GameInfo.GoodsType jumpType=iteamCarAI.GetCarGoodsType();
		// Only the two jump-type AI cars can act as springboards.
		if(jumpType==GameInfo.GoodsType.AI_car_jumptrack||jumpType==GameInfo.GoodsType.Static_AICar_jump)
		{
			float aiCarColliderSize_z=iteamCarAI.GetColliderSize().z;
			// Computes the collider's rear edge in z and a threshold one quarter of its length
			// forward. With centre 0 and size 4, the rear is -2 and the threshold -1, so a hit at
			// z -1.5 launches the player.
			float collisionCenter_z=iteamCarAI.GetColliderCenter().z-aiCarColliderSize_z/2.0f;
			float aiCarJumpHeight=collisionCenter_z+aiCarColliderSize_z/4.0f;
			if(hitPoint.z<=aiCarJumpHeight)
			{
				return true;
			}
		}
		return false;
	}

	//玩家碰撞到AI车后的效果处理
	private void PlayCarAnimationAndSoundWhenHit(MyTools.MyCollisionDirection direction,bool isJustPlaySound=false)
	{
		mCar.PlayCarSpeakSound(direction);
		// The sound always plays. An animation follows only for front or back hits, and only when
		// isJustPlaySound is false.
		if(isJustPlaySound){return;}
		if(direction ==MyTools.MyCollisionDirection.Forward)
		{//正面撞击向后震动
			mCar.PlayCarFrontHitAnimation();
		}
		else if(direction==MyTools.MyCollisionDirection.Behind)
		{//玩家车后面撞向前震动
			mCar.PlayCarBehindHitAnimation();
		}
	}
	
	private void HitCarExplosion(MyIteamCarAI iteamCarAI,bool makeGift,bool isCanHitFly=false,MyTools.MyCollisionDirection direction=MyTools.MyCollisionDirection.Error,bool isNeedFly=false)
	{
		// Random.Range(0,100) gives an int from 0 to 99, so isCanHitFly means a 50 in 100 chance
		// to fly. isNeedFly forces the fly. Otherwise the car is destroyed and drops a gift if
		// makeGift.
		if((isCanHitFly&&UnityEngine.Random.Range(0,100)<50)||isNeedFly)
		{
			iteamCarAI.HitFly(direction);
		}
		else
		{
			iteamCarAI.HitDeal(makeGift);
		}
		// Every call adds the AI car's adjusted price to the score, whichever outcome happened
		// above.
		PlayerHitCarExplosionDeal(iteamCarAI.GetPriceAfterAAitinProperty());//改变分数，并显示效果
	}


	/*关卡公共方法*/
	//游戏开始
	public void GameStart()
	{
		mCar.OpenEngine();
		mHealth.ShowHpProgess();
	}
	//游戏结束
	public void GameOver()
	{
		StopEffect();
		mCar.StopOilCheck();
		// Disabling MyCar and this component stops their per-frame Unity updates.
		// AddOilWhenUseTool re-enables MyCar.
		mCar.enabled=false;
		this.enabled=false;
	}


	public void OpenInputCheck()
	{
		isInputCheck=true;
	}

	private void InitHighSpeedEngine()
	{
		// The engine starts with 100/5 = 20 gas, and its end event is routed to
		// OnHighSpeedEngineOver.
		mHighSpeedEngine.ResetWithGas(100.0f/5);
		mHighSpeedEngine.OnHighSpeedEngineEvent=OnHighSpeedEngineOver;
		MyCamera.StopPedimentEffect();
	}
	private void OnHighSpeedEngineOver(int evn)
	{
		mCar.ChangeToNormalSpeed();
		mBodyEffect.CloseHighSpeedEffect(mHighSpeedEngine.GetCurAddSpeedLevel());
		MyCamera.StopPedimentEffect();
	}

	public void ChangeHighSpeedStatus()
	{
		if(mBodyEffect.IsUnbeatable()){return;}
		// The engine's enabled flag decides whether this call closes or opens the boost.
		if(mHighSpeedEngine.enabled)
		{
			CloseHighSpeedEngine();
		}
		else
		{
			OpenHighSpeedEngine();
		}
	}
	/*高速引擎开*/
	public void OpenHighSpeedEngine()
	{
		if(mBodyEffect.IsUnbeatable()){return;}
		if(!mCar.IsHaveOil()){return;}
		// A true result means enough gas for a speed level. Only level 1 starts the continuous
		// camera effect; otherwise a one-shot camera effect plays.
		if(mHighSpeedEngine.OpenEngineWithAllGas())//开启高速引擎，能获得指定的档次
		{
			int curLevel=mHighSpeedEngine.GetCurAddSpeedLevel();
			mCar.ChangeToHighSpeed(curLevel);
			mBodyEffect.OpenHighSpeedEffect(curLevel);
			
			if(curLevel==1)
			{
				MyCamera.StartPedimentEffect();
			}
		}
		else//开启高速引擎处时档次不够
		{
			MyCamera.PlayOnePedimentEffect();
		}
	}
	/*高速引擎处关闭*/
	public void CloseHighSpeedEngine()
	{
		if(mBodyEffect.IsUnbeatable()){return;}
		// The level is read before CloseEngine is called, so the effect being closed matches the
		// level that was active.
		mBodyEffect.CloseHighSpeedEffect(mHighSpeedEngine.GetCurAddSpeedLevel());
		mCar.ChangeToNormalSpeed();
		mHighSpeedEngine.CloseEngine();
		MyCamera.StopPedimentEffect();
	}

	//赛车通过结束点，游戏结束后赛车的处理
	public void CarPassTheEndPoint()
	{
		mCar.CarWinWeakenThrottle();
		isInputCheck=false;
	}
	//玩家死了
	public void PlayerDeath()
	{
		mCar.CarDestory();
		isInputCheck=false;
	}

	//当玩家使用工具时(回血效果)
	public void AddHealWhenUseTool(float addProportion)
	{
		EffectController.PlayParticleEffect(GameInfo.GoodsType.PowHealBox_Effect,carPartsController.powEffectPoint.transform,Vector3.zero);
		mGameSound.PlayOpenHealBoxSound();
		ChangeHealth(addProportion*mHealth.MaxHealth);
		mCar.AddHealUseTool();
		isInputCheck=true;
	}
	/*赛车达到了通过点的点*/
	public void  CarReachPoint()
	{
		pGameScore.passCheckPointCount++;
		// Score depends on the current lap time, which is read before the lap timer is reset
		// below. Each checkpoint also adds 0.5 oil.
		int addScore=mScene.GetPassScoreWithLapTime(mCar.lapTime);
		PlayAddScoreEffect(addScore);
		pGameScore.passCheckPointScore+=addScore;
		mCar.lapTime=0;//定时器置0
		mGameSound.PlaySoundWhenPlayerPassCheckPoint();
		mCar.AddOil(0.5f,false);
	}
	//当玩家使用工具时(汽油的处理)
	public void AddOilWhenUseTool(float addProportion)
	{
		// MyCar may have been disabled by GameOver, so it is re-enabled before the oil is added.
		mCar.enabled=true;
		mCar.AddOil(addProportion,true);
	}
	public bool IsCarHaveOilWhenUITipAddGasolineOutTime()
	{
		return mCar.IsCarHaveOilWhenUITipAddGasolineOutTime();
	}


	//获取用户输入机制：所有的滑动，点击事件
	private void InitUserInputControl()
	{
		float screenWidth=Screen.width;
		float screenHeight=Screen.height;
		arrFingerDirectLine[0]=new Vector2(-screenWidth,screenHeight);
		arrFingerDirectLine[1]=new Vector2(screenWidth,screenHeight);
		arrFingerDirectLine[2]=new Vector2(-screenWidth,-screenHeight);
		arrFingerDirectLine[3]=new Vector2(screenWidth,-screenHeight);
		// On a 1920x1080 screen each diagonal sits about 29.36° above horizontal. That gives an
		// up/down threshold near 121.28° and a left/right threshold near 58.72°.
		compareFingerDirectionAngleUD=Vector2.Angle(arrFingerDirectLine[0],arrFingerDirectLine[1]);
		compareFingerDirectionAngleLR=180f-compareFingerDirectionAngleUD;
		curFingerDragStepTime=Time.time;
	}

	/*控制处理方法*/
	private void OnFingerDragBegin(InputControllModel sendModel)
	{
	}
	private void OnFingerDragEnd(InputControllModel sendModel)
	{
	}

	private void FingerDragControl(Vector2 delta)
	{
		float angleDirectionUp;
		float angleDirectionDown;
		// A drag counts as up (1) or down (2) only inside the cone between the two upper or two
		// lower diagonals. Otherwise it falls through to left (3) or right (4). A zero delta
		// selects nothing.
		if(delta.y>0)
		{
			angleDirectionUp=Vector2.Angle(delta,arrFingerDirectLine[0]);
			angleDirectionDown=Vector2.Angle(delta,arrFingerDirectLine[1]);
			if(angleDirectionUp<=compareFingerDirectionAngleUD&&angleDirectionDown<compareFingerDirectionAngleUD)
			{
				PlayerInputContrl(1);
				return;
			}
		}
		else if(delta.y<0)
		{
			angleDirectionUp=Vector2.Angle(delta,arrFingerDirectLine[3]);
			angleDirectionDown=Vector2.Angle(delta,arrFingerDirectLine[2]);
			if(angleDirectionUp<=compareFingerDirectionAngleUD&&angleDirectionDown<compareFingerDirectionAngleUD)
			{
				PlayerInputContrl(2);
				return;
			}
		}
		if(delta.x<0)
		{
			angleDirectionUp=Vector2.Angle(delta,arrFingerDirectLine[2]);
			angleDirectionDown=Vector2.Angle(delta,arrFingerDirectLine[0]);
			if(angleDirectionUp<=compareFingerDirectionAngleLR&&angleDirectionDown<compareFingerDirectionAngleLR)
			{
				PlayerInputContrl(3);
				return;
			}
		}
		else if(delta.x>0)
		{
			angleDirectionUp=Vector2.Angle(delta,arrFingerDirectLine[1]);
			angleDirectionDown=Vector2.Angle(delta,arrFingerDirectLine[3]);
			if(angleDirectionUp<=compareFingerDirectionAngleLR&&angleDirectionDown<compareFingerDirectionAngleLR)
			{
				PlayerInputContrl(4);
				return;
			}
		}

	}
	private void OnFingerDragMove(InputControllModel sendModel)
	{
		if(!isInputCheck){return;}
		// Drags shorter than 20 screen units are ignored as jitter.
		if(sendModel.Delta.magnitude<20){return;}
		// With no tutorial step active, drags must be at least 0.2 seconds apart, and a tutorial
		// level blocks them entirely. During a tutorial step this throttle is skipped.
		if(GameInfo.curFubenTeachType==GameInfo.FubenTeach_Type.None)
		{
			if(Time.time-curFingerDragStepTime<0.2f||GameInfo.IsTeachLevelCurFuben){return;}
		}
		// The step time is updated before the UI check, so a drag over a UI object still starts a
		// new throttle window.
		curFingerDragStepTime=Time.time;
		if(sendModel.Obj==null||sendModel.Obj.layer!=LayerMask.NameToLayer("UI"))
		{
			FingerDragControl(sendModel.Delta);
		}
	}
	private void OnFingerTap(InputControllModel sendModel)
	{
		FingerTapControl(sendModel.FingerPos);
	}
	private void FingerTapControl(Vector2 vctPos)
	{
		// Screen y grows upward, so only taps in the lower half of the screen fire a rocket (code
		// 0).
		if(vctPos.y<Screen.height/2f)
		{
			PlayerInputContrl(0);
		}
	}

	private void OnFingerStationaryBegin(InputControllModel sendModel)
	{
	}
	private void OnFingerStationary(InputControllModel sendModel)
	{
	}
	private void OnFingerStationaryEnd(InputControllModel sendModel)
	{
	}
	private void OnFingerSwipe(InputControllModel sendModel)
	{
	}

	public bool GetIsInputCheck()
	{
		// A zero timeScale (paused game) always reports input as off.
		if(Time.timeScale==0){return false;}
		return isInputCheck;
	}

	public void PlayerInputContrl(int type)
	{
		bool isRun=false;
		// In a tutorial level, only the code matching the current teaching step is accepted. It
		// hides the teaching UI and resumes the game. With no step active there, isRun stays false
		// and all input is ignored.
		if(GameInfo.IsTeachLevelCurFuben)
		{
			if(GameInfo.curFubenTeachType!=GameInfo.FubenTeach_Type.None)
			{
				switch(GameInfo.curFubenTeachType)
				{
				case GameInfo.FubenTeach_Type.ShootRocketTip:
					if(type!=0){return;}
					break;
				case GameInfo.FubenTeach_Type.AddSpeedTip:
					if(type!=1){return;}
					break;
				case GameInfo.FubenTeach_Type.BrakeTip:
					if(type!=2){return;}
					break;
				case GameInfo.FubenTeach_Type.TurnTip_Left:
				case GameInfo.FubenTeach_Type.TurnLeft_SuccessHitTip:
				case GameInfo.FubenTeach_Type.TurnLeft_FailHitTip:
					if(type!=3){return;}
					break;
				case GameInfo.FubenTeach_Type.TurnTip_Right:
				case GameInfo.FubenTeach_Type.TurnRight_SuccessHitTip:
				case GameInfo.FubenTeach_Type.TurnRight_FailHitTip:
					if(type!=4){return;}
					break;
				default:
					return;
				}
				MyGame.m_Game.mUI.hideTeachUI();
				MyGame.m_Game.setGameResuming(true);
				isRun=true;
			}
		}
		else{isRun=true;}
		if(!isRun){return;}
		// 0 fires a rocket, 1 opens the boost, 2 closes it, 3 turns left and 4 turns right. Other
		// values do nothing.
		switch(type)
		{
		case 0:
			ShootRocket();
			break;
		case 1:
			OpenHighSpeedEngine();//open highspeeder
			break;
		case 2:
			CloseHighSpeedEngine();//close highspeeder
			break;
		case 3:
			TurnCarToLeft();
			break;
		case 4:
			TurnCarToRight();
			break;
		}
	}
}
