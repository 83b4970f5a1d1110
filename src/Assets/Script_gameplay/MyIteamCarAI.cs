/*
 * Drives a pooled AI traffic car along lanes ahead of the player. InitData resets state for each
 * spawn, SetCarActive arms the AI, and Update then runs ChangeStatus, ChangeAiMode, ChangeTrackPos
 * and MoveControl every frame while the car is open and armed. ChangeAiMode picks a target lane
 * from the player's lane according to CarAIType, ChangeTrackPos eases x toward it through
 * m_vctOffsetPos, and MoveControl applies forward speed plus that offset. Hits set flags that
 * Update turns into a disabled collider, an explosion and a return to the scene over two frames,
 * and SetDataWhenHide restores the car for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity adds a CrashControllerAICar and a Rigidbody when this component is added without them.
/// </summary>
[RequireComponent (typeof(CrashControllerAICar))]
[RequireComponent (typeof(Rigidbody))]
public class MyIteamCarAI : MonoBehaviour {

    public CarPropertyModel cpModel;
    public MyThrowGoodsCar myThrowGoodsCar;


	public Collider          hitCollider;
	public Renderer          bodyRender;
	public Renderer          dangeTipRender;
    public Renderer          shadowRender;
	Transform                m_shadowTransform;
	Transform                m_bodyTransform;
    Rigidbody                m_rigidbody;
	Quaternion               m_startBodyRoate;
	Quaternion               m_startShadowRoate;

	public CargoController   mCargoController;
	public CarHitFlyController  mCarHitFlyController; //被飞机撞的逻辑
	public CarHitTurnTrackController  mCarHitTurnTrackController; //切换赛道被撞的逻辑

    public Transform         leftTrailLightTransform;
    public Transform         rightTrailLightTransform;

	/// <summary>
	/// Set by SetCarActive; together with m_bOpen it gates the per-frame AI and movement in Update.
	/// </summary>
	public bool      m_bStartCheck   = false;
	public bool      m_bCarPause     = false;
	public bool      m_bOpen         = false; //如果m_bOpen为true就可以发动了
	/// <summary>
	/// Hits are handled across two Update calls: m_bCarHit disables the collider and sets m_bHide,
	/// which triggers the explosion on the next frame.
	/// </summary>
	public bool      m_bCarHit       = false;
	public bool      m_bHide         = false; 
    public bool      m_bHitFly       = false; //被飞机撞
	public bool      m_bHitTurnTrack = false; //切换赛道被撞

	bool m_isMakeGift = false;
	/// <summary>
	/// Seconds left on a shake status; ChangeStatus counts it down and restores Move when it
	/// reaches zero.
	/// </summary>
	float m_fEffectTime;

    public float trackPoxX; //旋转轨迹专用

	

	public float Speed = 10;
	public float turnSpeed = 2;
	/// <summary>
	/// Local-space velocity whose z is the forward speed, turned into world space by
	/// TransformDirection in MoveControl.
	/// </summary>
	Vector3 m_vctMove = Vector3.zero;

	/// <summary>
	/// One-frame world displacement added in MoveControl or CarHitTurnTrack and then zeroed; its x
	/// holds the SmoothDamp velocity from lane easing.
	/// </summary>
	Vector3 m_vctOffsetPos = Vector3.zero;
	/// <summary>
	/// One-frame offset added to the Render child's local position, then zeroed.
	/// </summary>
	Vector3 m_vctOffsetBody = Vector3.zero;

	/// <summary>
	/// Render child position captured when a shake starts; the shake holds the child 0.2 units to
	/// one side of it.
	/// </summary>
	Vector3 m_vctAfterShark = Vector3.zero;


	public enum CarMoveStatus
	{
		Move,
		TurnTrace,
		AddForce,
		OutControl,
		SharkLeft,
		SharkRight,
		HitFly
	}

	CarMoveStatus m_carMoveStatus;

	Transform m_tr;
	Transform m_RenderObj;

	Vector3 m_vctColliderSize;
	/// <summary>
	/// Kept within 0..1 by SetAdditionProportion; price and defense are scaled by 1 plus this
	/// value.
	/// </summary>
	float m_additionProportion; //新增属性比例，作为趣味性因子

	/// <summary>
	/// Player's configured max speed, read once in Start and used as the closing-speed base in
	/// TurnTrace_near timing.
	/// </summary>
	float mPlayerSetMaxSpeed;
	MyPlayer mPlayer;
	MyScene  mScene;
	MyGameSounder mGameSound;

	/// <summary>
	/// Trail lights spawned from the pool for lane-changing types; each light's parent tells left
	/// from right.
	/// </summary>
	List<GameObject> m_arrTrailLightObject = new List<GameObject>();
    /// <summary>
    /// Set once the car reaches its lane while the AI is stopped; it ends further light checks
    /// until InitData.
    /// </summary>
    private bool isIgnoreTrailLight;
    private bool isDoOnce;


    public enum CarAIType
    {
        Normal = 0,    //正常
        TurnTrace,     //旋转轨迹
        TrowGoods,     //扔货物
        TurnTrace_near,//近距离旋转轨迹
		Static         //静止
    }

    /// <summary>
    /// Lane a TurnTrace_near car will move into when the player gets close.
    /// </summary>
    int m_NextTurnRoad;

    public CarAIType m_carAitype = CarAIType.Normal;
    bool m_isAiStart;                              //ai逻辑开始
    /// <summary>
    /// Lane index in GameInfo track units; the target x is this index times GameInfo.trackWidth.
    /// </summary>
    int m_curTraceIndex;                           //当前所在轨道
    MyGoodsProperty m_property;


    /// <summary>
    /// Caches components and scene objects; bodyRender and shadowRender must be assigned for their
    /// transforms to be read.
    /// </summary>
    void Awake() {
        m_property = transform.GetComponent<MyGoodsProperty>();
        m_rigidbody = transform.GetComponent<Rigidbody>();
		mPlayer = FindObjectOfType(typeof(MyPlayer)) as MyPlayer;
		mScene = FindObjectOfType(typeof(MyScene)) as MyScene;
		mGameSound = FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;
		m_bodyTransform = bodyRender.transform;
		m_shadowTransform = shadowRender.transform;

		m_tr = this.transform;
    }

	// Use this for initialization
	void Start () {
		// Size is taken once from the world bounds, so GetColliderSize does not follow later scale
		// or rotation changes.
		m_vctColliderSize = hitCollider.bounds.size;
		mPlayerSetMaxSpeed = mPlayer.getCarSetMaxSpeed();
		// Only direct children are searched, and the last one named Render wins.
		foreach (Transform childTr in transform) {
			if (childTr.name == "Render") {
				m_RenderObj = childTr;
			}
		}
	}



	/// <summary>
	/// Resets per-spawn state for a pooled car. Call it after positioning, since the lane index and
	/// trackPoxX are read from the current x. m_bStartCheck stays false, so the car does not move
	/// until SetCarActive.
	/// </summary>
	public void InitData()
	{
		m_additionProportion = 0f;
		// Forward speed comes from the public Speed field, e.g. 10 units per second along local z.
		m_vctMove = new Vector3 (0, 0, Speed);
		trackPoxX = m_tr.position.x;

		m_bStartCheck = false;
        m_bOpen = true;
        m_bCarHit = false;
        m_bHide = false;
		m_isMakeGift = false;
		m_bCarPause = false;
        m_bHitFly = false;
        m_bHitTurnTrack = false;

        m_isAiStart = false;
        m_curTraceIndex = GameInfo.getTrackIndexFromPos(m_tr.position.x);

		// Start rotations are saved so SetDataWhenHide can undo any tilt applied during a hit.
		m_startBodyRoate = m_bodyTransform.localRotation;
		m_startShadowRoate = m_shadowTransform.localRotation;

        isIgnoreTrailLight = false;
        isDoOnce = false;
        // The next lane starts equal to the current one, so TurnTrace_near makes no move until it
        // chooses.
        m_NextTurnRoad = m_curTraceIndex;

		// Lights left over from an earlier use go back to the pool before new ones spawn, so the
		// list does not collect extras.
		if (m_arrTrailLightObject.Count > 0) {
			RetrieveTrailLight();
		}
		InitTrailLight();

		if (mCargoController != null) {
			mCargoController.MakeCargo();
		}
	}


	/// <summary>
	/// Only the three lane-changing types get a left and a right trail light, parented to their
	/// anchors so they follow the car; Normal and Static cars get none.
	/// </summary>
	void InitTrailLight()
	{
        switch (m_carAitype)
        {
            case CarAIType.TurnTrace:
            case CarAIType.TrowGoods:
            case CarAIType.TurnTrace_near:

                    GameObject leftTrailLight = MyReusableGObjManager.SpawnObj(GameInfo.GoodsType.AICar_trailLight, leftTrailLightTransform.position, Quaternion.identity);
                    GameObject rightTrailLight = MyReusableGObjManager.SpawnObj(GameInfo.GoodsType.AICar_trailLight, rightTrailLightTransform.position, Quaternion.identity);

                    leftTrailLight.transform.parent = leftTrailLightTransform;
                    rightTrailLight.transform.parent = rightTrailLightTransform;

                    m_arrTrailLightObject.Add(leftTrailLight);
                    m_arrTrailLightObject.Add(rightTrailLight);

                break;
        }
	}


    void ChangeTrackPos()
    {

        // The return value is discarded; only the velocity SmoothDamp writes into m_vctOffsetPos.x
        // is used. MoveControl adds it to the position and zeroes it, so each frame starts damping
        // from zero velocity.
        Mathf.SmoothDamp(m_tr.position.x, m_curTraceIndex * GameInfo.trackWidth, ref m_vctOffsetPos.x, turnSpeed);
       
        if (!isIgnoreTrailLight){
            // Within 0.1 units of the lane center: with the AI stopped, lights switch off and
            // checking ends; with the AI running and isDoOnce still false, both lights turn back
            // on.
            if (Mathf.Abs(m_tr.position.x - m_curTraceIndex * GameInfo.trackWidth) <= 0.1f)
            {
                foreach (GameObject trailLightObject in m_arrTrailLightObject)
                {
                    if (!m_isAiStart){
                        trailLightObject.SetActive(false);
                        isIgnoreTrailLight = true;
                    }else{
                        
                        if (!isDoOnce){
                            trailLightObject.SetActive(true);
                        }

                    }
                }


            }
        }
       

		// In Move status the Render child is damped back toward local x 0, undoing shake offsets;
		// again only the velocity is kept, in m_vctOffsetBody.x.
		if (m_carMoveStatus == CarMoveStatus.Move) {
			Mathf.SmoothDamp (m_RenderObj.localPosition.x, 0, ref m_vctOffsetBody.x, 1);
		}
    }


	void Update () {


		// Hits are handled before the game-running check, so a hit car still explodes while the
		// game is not running.
		if (m_bCarHit) {
			m_bCarHit = false;
			m_bHide = true;
			hitCollider.enabled = false;
			return;
		}
		if (m_bHide) {
			m_bHide = false;
			CarExplosion();

			return;
		}

		if (!MyGame.isGameRunning()) {
			return;
		}

		// The lane shift from HitTurnTrack runs before the pause check, so the car still slides to
		// its new lane while paused or flying.
		if (m_bHitTurnTrack)
		{
			CarHitTurnTrack ();
		}

		if (m_bCarPause || m_bHitFly || m_carAitype == CarAIType.Static) { //暂时停止
			return;
		}

		// The order matters: the status timer updates first, then the target lane, then the easing
		// offset, and MoveControl consumes and clears that offset.
		if (m_bOpen && m_bStartCheck) {
			ChangeStatus();
            ChangeAiMode();
            ChangeTrackPos();

            MoveControl();
		}

	}


	/// <summary>
	/// With cargo and a gift, the cargo reward drops and parts are thrown without a gift; otherwise
	/// the gift flag goes to the parts effect.
	/// </summary>
	void OnAiCarExplosion(Vector3 vct, bool isMakeGift)
	{
		mGameSound.PlayCarExplosionSound();
		EffectController.PlayExplosion (vct);
		if (isMakeGift && mCargoController != null) {
			mCargoController.ThrowOffCargoReward();
			EffectController.PlayCarPartsThrowOff (vct, false, GameInfo.GoodsType.None);
		}else{
			EffectController.PlayCarPartsThrowOff (vct, isMakeGift, GameInfo.GoodsType.None);
		}

	}

                                     
    void MoveControl()
    {
		// Returning here also keeps any pending offsets for the next frame.
		if (Time.deltaTime == 0) { //时间间隔等于0的时候停止做计算
			return;
		}

		switch (m_carMoveStatus) {
		
		case CarMoveStatus.OutControl:
			if (m_RenderObj != null) {
				// PingPong(2, 40) is always 2 here, so the Render child turns by -18 degrees about
				// world up every frame while out of control.
				m_RenderObj.Rotate (Vector3.up, Mathf.PingPong (2, 40) - 20, Space.World);
			}
			break;
			
		case CarMoveStatus.SharkLeft:
			if(m_RenderObj != null){
				// The shake holds the Render child 0.2 units left of its captured position until
				// the effect time runs out.
				m_RenderObj.localPosition = new Vector3( m_vctAfterShark.x - 0.2f,m_vctAfterShark.y,m_vctAfterShark.z);
			}
			break;

		case CarMoveStatus.SharkRight:
			if(m_RenderObj != null){
				m_RenderObj.localPosition = new Vector3(m_vctAfterShark.x + 0.2f,m_vctAfterShark.y,m_vctAfterShark.z);
			}
			break;
		}

		// Example: Speed 10 at 60 fps moves about 0.167 units along the car's forward axis, plus
		// any lane easing offset.
		Vector3 newPos = m_tr.position + m_tr.TransformDirection(m_vctMove) * Time.deltaTime + m_vctOffsetPos;
		m_tr.position = newPos; //获取世界坐标系(纹理轴)向量
		m_vctOffsetPos = Vector3.zero;

		m_RenderObj.transform.localPosition += m_vctOffsetBody;
		m_vctOffsetBody = Vector3.zero;
    }
    /// <summary>
    /// Counts down the shake timer; 0.3 seconds lasts about 18 frames at 60 fps before status
    /// returns to Move. A zero timer leaves the status unchanged.
    /// </summary>
    void ChangeStatus()
    {
        if (m_fEffectTime > 0)
        {
            m_fEffectTime -= Time.deltaTime;
            if (m_fEffectTime <= 0)
            {
                m_carMoveStatus = CarMoveStatus.Move;
            }
        }
    }


	/// <summary>
	/// Moving to a lower lane index lights the left trail and darkens the right, a higher index
	/// does the reverse, and equal indices change nothing.
	/// </summary>
	void TrailLightControl(int curTrackIndex,  int targetTrackIndex)
	{
		foreach (GameObject trailLightObject in m_arrTrailLightObject) {
			if (curTrackIndex > targetTrackIndex){
                if (trailLightObject.transform.parent == leftTrailLightTransform) { trailLightObject.SetActive(true); }
                if (trailLightObject.transform.parent == rightTrailLightTransform) { trailLightObject.SetActive(false); }
			}else if(curTrackIndex < targetTrackIndex){
                if (trailLightObject.transform.parent == rightTrailLightTransform) { trailLightObject.SetActive(true); }
                if (trailLightObject.transform.parent == leftTrailLightTransform) { trailLightObject.SetActive(false); }
			}
		}
	}

	/// <summary>
	/// Returns every spawned light to the pool and empties the list.
	/// </summary>
	void RetrieveTrailLight()
	{
		foreach (GameObject trailLightObject in m_arrTrailLightObject) {
			MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.AICar_trailLight, trailLightObject);
		}
		m_arrTrailLightObject.Clear ();
	}






	/// <summary>
	/// Runs only while the AI is started and the type is not Normal; Static cars never get here
	/// because Update returns earlier. The player's lane is read again each frame.
	/// </summary>
	void ChangeAiMode()
	{
        if (!m_isAiStart || m_carAitype == CarAIType.Normal) return;

		int newTraceIndex = GameInfo.getTrackIndexFromPos(mPlayer.getCarRealRacePosX()); //当前的玩家位置

        switch (m_carAitype)
        {
            // TurnTrace follows the player's lane every frame and lights the side it turns toward.
            case CarAIType.TurnTrace:
			if (newTraceIndex != m_curTraceIndex){
				TrailLightControl(m_curTraceIndex , newTraceIndex);
				m_curTraceIndex = newTraceIndex;
			}
                break;

            case CarAIType.TurnTrace_near:
			// The decision is made once, when the car is within 52 units ahead of the player: take
			// the player's lane if it differs, otherwise a random other lane.
			if (!isDoOnce){ //第一次进来
                if (m_tr.position.z - mPlayer.getCarRealRacePosZ() <= 52f ){
                    if (newTraceIndex != m_curTraceIndex) //周转跟玩家需要岔开走
                    {
                        TrailLightControl(m_curTraceIndex, newTraceIndex);
                        m_NextTurnRoad = newTraceIndex;
                    }else{  //跟玩家处于同一道路
                        // The index is shifted by GameInfo.startTranckIndex before and after the
                        // call, so RandomGetOtherTrack works on offsets from the first lane.
                        m_NextTurnRoad = GameInfo.RandomGetOtherTrack(m_curTraceIndex - GameInfo.startTranckIndex) + GameInfo.startTranckIndex;
                        TrailLightControl(m_curTraceIndex, m_NextTurnRoad);

                     }
                        isDoOnce = true;
                 }
                }


            //计算时间变化
            float t = (m_tr.position.z - mPlayer.getCarRealRacePosZ())/ (mPlayerSetMaxSpeed-Speed);
            if (t <= turnSpeed/3 && t>=0){
                // A jump of more than one lane is cut to a single step toward the target, e.g.
                // lane 1 to 3 becomes lane 2.
                if (Mathf.Abs(m_NextTurnRoad - m_curTraceIndex) > 1 ){  //万一玩家超速
                    if (m_NextTurnRoad > m_curTraceIndex ){
                        m_NextTurnRoad = m_curTraceIndex + 1;
                    }else{
                        m_NextTurnRoad = m_curTraceIndex - 1;
                    }

                }
                // Committing the lane ends the AI, so ChangeTrackPos then eases the car there with
                // no further decisions.
                m_curTraceIndex = m_NextTurnRoad;


                //停止ai逻辑
                m_isAiStart = false;
            }

                break;

            case CarAIType.TrowGoods:
                // TrowGoods follows the player's lane and speed until myThrowGoodsCar reports
                // ThrowOver, then drops to speed 10 and stops the AI.
                if (myThrowGoodsCar.start)
                {
                    if (!myThrowGoodsCar.ThrowOver)
                    {
                       
					if (newTraceIndex != m_curTraceIndex){
						TrailLightControl(m_curTraceIndex , newTraceIndex);
						m_curTraceIndex = newTraceIndex;
					}

						float newSpeed = mPlayer.getCarCurSpeed();
                             
						// When matching, speed never drops below 5; otherwise it never goes above
						// 15. Example: a player at 20 with matching off gives 15.
						if (myThrowGoodsCar.matchPlayerSpeed){
							if (newSpeed < CONST_ThrowGoodsCar_MinSpeed){  newSpeed = CONST_ThrowGoodsCar_MinSpeed; }
						}else{
							if (newSpeed > CONST_ThrowGoodsCar_MaxSpeed){ newSpeed = CONST_ThrowGoodsCar_MaxSpeed; }
						}
						m_vctMove.z = newSpeed;


                    }
                    else
                    {
                        m_vctMove.z = 10f;
                        m_isAiStart = false;
                    }

                }
                break;

        }



    }

    private const float CONST_ThrowGoodsCar_MaxSpeed = 15f;
    private const float CONST_ThrowGoodsCar_MinSpeed = 5f;


	/// <summary>
	/// Arms the car once per spawn; repeat calls do nothing until SetDataWhenHide clears
	/// m_bStartCheck. m_bOpen, set by InitData, must also be true for Update to move the car.
	/// </summary>
	public void SetCarActive() {

        if (!m_bStartCheck)
        {
            if (m_carAitype == CarAIType.TrowGoods)
            {
                myThrowGoodsCar.Init();
            }

           
            m_bStartCheck = true;
            m_isAiStart = true;
        }

	}


	/// <summary>
	/// Restores the car for pool reuse: it closes the AI gates, zeroes motion, resets rotations and
	/// renderers, re-enables the collider turned off by a hit, and returns cargo and trail lights.
	/// m_bOpen stays false until InitData runs again.
	/// </summary>
	public void SetDataWhenHide() {
		m_bOpen = false;
		m_bStartCheck = false;
		m_carMoveStatus = CarMoveStatus.Move;
		m_fEffectTime = 0;

		m_vctMove = new Vector3(0, 0, 0);
		m_vctOffsetPos = Vector3.zero;
		m_vctOffsetBody = Vector3.zero;

		

		m_bodyTransform.localRotation = m_startBodyRoate;
		m_shadowTransform.localRotation = m_startShadowRoate;

		hitCollider.enabled = true;
		dangeTipRender.enabled = true;
		shadowRender.enabled = true;

		if (mCargoController != null) {
			mCargoController.RetrieveCargo();
		}
        if (m_carAitype == CarAIType.TrowGoods)
        {
            myThrowGoodsCar.Hide();
        }

		RetrieveTrailLight ();

	}

	/// <summary>
	/// Resets state before handing the object back to MyScene.
	/// </summary>
	void HideObject()
	{
		SetDataWhenHide();

		MyGoodsProperty goodsProperty =  this.gameObject.GetComponent<MyGoodsProperty>();
		mScene.ReclaimObject(gameObject);
	}


    public float GetCurSpeed(){
        return m_vctMove.z;
    }


	public Vector3 GetColliderSize()
	{
		return m_vctColliderSize;
	}

	public Vector3 GetColliderCenter()
	{
		return hitCollider.bounds.center;
	}

	/// <summary>
	/// A car more than 52 units ahead of the player is reclaimed at once; a nearer one only pauses,
	/// and the pause lasts until InitData.
	/// </summary>
	public void StopMove()
	{
		float poz = m_tr.position.z - mPlayer.getCarRealRacePosZ();
		if (poz > 52f) { //超过范围自动消失
			HideObject ();
		} else {
			m_bCarPause = true;
		}
	}


	/// <summary>
	/// The player's getRealExplosion adjusts the explosion position before effects play, then the
	/// car returns to the scene.
	/// </summary>
	void CarExplosion()
	{
		Vector3 vct = mPlayer.getRealExplosion(m_tr.position);
		OnAiCarExplosion(vct, m_isMakeGift);
		HideObject();

	}


	/// <summary>
	/// Eases x toward the lane chosen by SetDataAndPlayAnimationWhenHitTurnTrack, using the
	/// SmoothDamp velocity as a one-frame offset with no forward motion. The flag clears within 0.1
	/// units of the lane center.
	/// </summary>
	void CarHitTurnTrack()
	{
		Mathf.SmoothDamp(m_tr.position.x, m_curTraceIndex * GameInfo.trackWidth, ref m_vctOffsetPos.x, 1f);
		Vector3 newPos = m_tr.position + m_vctOffsetPos;
		m_tr.position = newPos; //获取世界坐标系(纹理轴)向量
		m_vctOffsetPos = Vector3.zero;
		if (Mathf.Abs(newPos.x - m_curTraceIndex * GameInfo.trackWidth) <= 0.1f)
		{
			m_bHitTurnTrack = false;
		}

	}

    /// <summary>
    /// With a fly controller, hiding is handed to the controller's callback and Update stops moving
    /// the car; the danger tip, shadow and collider are switched off meanwhile. Without one, it
    /// becomes a normal hit that drops a gift.
    /// </summary>
    public void HitFly(MyTools.MyCollisionDirection direction)
    {
        if (mCarHitFlyController != null)
        {
            mCarHitFlyController.Open(direction, new CarHitFlyController.Callback(this.HideObject));
            m_bHitFly = true;
            dangeTipRender.enabled = false;
            shadowRender.enabled = false;
            hitCollider.enabled = false;
        }
        else
        {
            HitDeal(true);
        }

    }

	/// <summary>
	/// Without a turn-track controller, the hit becomes a normal explosion with no gift.
	/// </summary>
	public void HitTurnTrack()
	{
		if (mCarHitTurnTrackController != null)
		{
			m_bHitTurnTrack = true;
			SetDataAndPlayAnimationWhenHitTurnTrack();
			
		}
		else
		{
			HitDeal(false);
		}
	}


	/// <summary>
	/// Picks the side with more room from the player's lane. Example: start index 0, end index 4
	/// and player in lane 1 give distances 1 and 3, so the car moves right to lane 2.
	/// </summary>
	private void SetDataAndPlayAnimationWhenHitTurnTrack(){
		int curTrackIndex = GameInfo.getTrackIndexFromPos(mPlayer.getCarRealRacePosX());
		
		int distanceToStart = curTrackIndex - GameInfo.startTranckIndex;
		int distanceToEnd = GameInfo.endTranckIndex - curTrackIndex;
		
		bool turnLeft = false;
		
		if (distanceToStart == distanceToEnd)
		{
			// Range over ints yields 0..99, so equal room picks either side with even odds.
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				turnLeft = true;
			}
		}
		else if (distanceToStart > distanceToEnd)
		{
			turnLeft = true;
		}
		
		
		if (turnLeft)
		{
			mCarHitTurnTrackController.Open(MyTools.MyCollisionDirection.Left, m_shadowTransform);
			m_curTraceIndex = curTrackIndex - 1;
		}
		else
		{
			mCarHitTurnTrackController.Open(MyTools.MyCollisionDirection.Right, m_shadowTransform);
			m_curTraceIndex = curTrackIndex + 1;
		}
		
	}

    /// <summary>
    /// Only sets flags; Update disables the collider on the next frame and explodes the car on the
    /// frame after.
    /// </summary>
    public void HitDeal(bool isMakeGift)
    {
        m_bCarHit = true;
        m_isMakeGift  = isMakeGift;
    }


	/// <summary>
	/// Type 1 shakes left and type 2 shakes right for 0.3 seconds, based on the Render child's
	/// current position; other values do nothing.
	/// </summary>
	public void CarShark(int type) {
		switch (type) {
		case 1:
			m_carMoveStatus = CarMoveStatus.SharkLeft;
			m_fEffectTime = 0.3f;
			m_vctAfterShark = m_RenderObj.localPosition;
			break;
			
		case 2:
			m_carMoveStatus = CarMoveStatus.SharkRight;
			m_fEffectTime = 0.3f;
			m_vctAfterShark = m_RenderObj.localPosition;
			break;
		}
	}

	/// <summary>
	/// Returns 1 when the car's scaled defense exceeds the player's attack, else 0. Example:
	/// defense 50 with proportion 0.2 gives 60, so against attack 55 the level is 1.
	/// </summary>
	public int GetDangeLevel() {
		int temp = GetDefenseAfterAAitinProperty() - mPlayer.getCarAttack();
		if (temp <= 0) {
			return 0;
		}
		return 1;
	}

    public GameInfo.GoodsType GetCarGoodsType()
    {
        return m_property.goodsType;
    }

	/// <summary>
	/// Body color applies only to Normal cars that are not vans; the danger tip material always
	/// applies, and its rotation resets to identity in world space.
	/// </summary>
	public void SetCarMaterial(Color carBodyColor, Material carDangeTipMat) {
        if (m_property.goodsType !=  GameInfo.GoodsType.AI_car_van && m_carAitype == CarAIType.Normal)
        {
            bodyRender.material.color = carBodyColor;
        }
		dangeTipRender.material = carDangeTipMat;
		dangeTipRender.transform.rotation = Quaternion.identity;
	}

	/*
	 * 设置新增属性百分比
	 */
	public void SetAdditionProportion(float value) {
		// Values outside 0..1 are ignored, and the previous proportion is kept.
		if (value < 0 || value > 1) {
			return;
		}
		m_additionProportion = value;
	}

	private float GetCarTotallPropertyProportion() {
		return 1+m_additionProportion;
	}

	/// <summary>
	/// Example: price 100 with proportion 0.25 gives 125; RoundToInt rounds halves to the even
	/// integer.
	/// </summary>
	public int GetPriceAfterAAitinProperty() {
		return Mathf.RoundToInt(GetCarTotallPropertyProportion()*cpModel.price);
	}

	public int GetDefenseAfterAAitinProperty() {
		return Mathf.RoundToInt(GetCarTotallPropertyProportion()*cpModel.defense);
	}





}
