/*
 * Sets up road paving and checkpoint tracking for a race scene in one of two ways. In Fuben mode,
 * Awake loads level data from the scene model. The checkpoint values and the end value are
 * multiplied by the paving speed to turn them into Z positions. In the other modes, a fixed list
 * of scene names is passed through MyFunc.GetSomeStringFromArray instead, and segment lengths come
 * from a time budget that scales after each pass. mCurEndPos and mAddRaceLen hold the end and
 * start of the current segment, and they drive the UI map, the checkpoint object, the lap score
 * and the switch of LoopMakeRoad's paving method.
 */
using UnityEngine;
using System;

public class MyScene : MonoBehaviour 
{
	/// <summary>
	/// arrCheckPoint holds the length of each segment, not an absolute position. LoadFubenSet and
	/// ReSetFuBenCheckPoint add these lengths up to get each checkpoint's Z, while endPoint is
	/// already an absolute Z.
	/// </summary>
	public struct STR_FuBenInfo
	{
		public float difficultFactor;

		public int gemCount; //可铺设钻石的总个数

		public int prizeCount; //可铺设废铁汽车的总个数

		public int coinCount; //本场景中可收集到的金币的总数量

		public string[] arrSceneMake;

		public float endPoint;

		public float[] arrCheckPoint;
	}

	public GameObject checkPoint;
	public GameObject endPoint;  //最后一个检查点，这里使用已经是场景set结尾。
	public STR_FuBenInfo mSetFunBenInfo;
	private float mTotallFubenLen;
	private int mTotallFubenCheckPointNum;
	/// <summary>
	/// Race speed converted to meters per second, which turns seconds into distance and distance
	/// back into allowed seconds.
	/// </summary>
	private float mPaveUnitSpeed;
	private float mAddRaceLen;//基础拉力赛长度延伸（基础长度是从0开始）
	private float mCurEndPos;//当前拉力赛长度

	private string[] mArrDefaultSceneMake = { "desert", "desert_hill", "beach", "city_1", "city_2", "city_3", "city_4", "city_hill", "forests", "forests_hill" };
	private int mMaxPaveSceneCount = 3;

	private Transform trCheckPoint;
	private int mIndex;
	private float carSpeed;
	private bool mIsOilWarnTip;
	private float mCurCheckPointSetTime;
	private int mPassCurCheckPointGetScore;
	/// <summary>
	/// Z at which LoopMakeRoad is told to change its paving method; positive infinity means no
	/// target is pending.
	/// </summary>
	private float mNextTargetPos;
	private bool mIsNeedCheckTargetPos; //是否需要检测换铺设方式点，true表示需要
	private LoopMakeRoad mLoopMakeRoad;
	private MyPlayer mPlayer;
	private MyUI mUI;
	private float[] fArr;

	void Awake()		
	{
		mLoopMakeRoad = this.gameObject.GetComponent<LoopMakeRoad> ();
		// Must be set before GetFuBenInfoByFuBenModel runs, because that method multiplies the
		// level values by this speed.
		mPaveUnitSpeed = GameInfo.Convert_Miles_Per_Hour_To_Meters_Per_Second(GameInfo.raceSpeed);

		if (GameInfo.curGameModeType == GameInfo.GameModeType.Fuben) 
		{
			mSetFunBenInfo = new STR_FuBenInfo ();
			GetFuBenInfoByFuBenModel(ref mSetFunBenInfo, AppGameDataManager.getGameDataSceneModel());
			mLoopMakeRoad.levelDifficult = mSetFunBenInfo.difficultFactor;
			mLoopMakeRoad.levelCanPavedDiamondCount = mSetFunBenInfo.gemCount;
			mLoopMakeRoad.levelCanPaveScrapCarCount = mSetFunBenInfo.prizeCount;
			mLoopMakeRoad.GetRoadPrefabINDir(mSetFunBenInfo.arrSceneMake);
		} 
		else 
		{
			mLoopMakeRoad.GetRoadPrefabINDir(MyFunc.GetSomeStringFromArray(mArrDefaultSceneMake, mMaxPaveSceneCount));
		}
		checkPoint.SetActive (false); //拉开始隐藏检查点，//根据FB添加信息在检查点上
		endPoint.SetActive (false);
		mPlayer = GameObject.FindObjectOfType (typeof(MyPlayer)) as MyPlayer;
		mUI = GameObject.FindObjectOfType (typeof(MyUI)) as MyUI;
	}

	private void Start()
	{
		InitRaceData();
	}
	private void InitRaceData()
	{ 
		mIndex = 0; //检查点索引
		// Starting at infinity keeps CheckPassCheckPoints from firing until PutCheckPonit sets a
		// real target.
		mNextTargetPos = float.PositiveInfinity;
		mIsNeedCheckTargetPos = true;
		switch (GameInfo.curGameModeType) 
		{
		case GameInfo.GameModeType.Fuben:
			if (mSetFunBenInfo.arrCheckPoint != null) 
			{
				mTotallFubenCheckPointNum = mSetFunBenInfo.arrCheckPoint.Length;
				// With fewer checkpoints than the switch interval, the interval can never be
				// reached, so the check is turned off.
				if (mTotallFubenCheckPointNum < GameInfo.curLevelChangePaveMethodByCheckPointCount) 
				{
					mIsNeedCheckTargetPos = false;
				}
			} 
			else 
			{
				mTotallFubenCheckPointNum = 0;
			}
			mAddRaceLen = 0; //基础长度从0开始,加上后，公式长度不变
			LoadFubenSet (); //设置本关卡的检查点等信息
			break;
		case GameInfo.GameModeType.Race:
		case GameInfo.GameModeType.Compitition:
			// The first segment lasts raceLevelTime. For example, at 20 m/s and 60 s, mAddRaceLen
			// is 600 and the end is at 1200, which allows 60 s.
			mAddRaceLen = mPaveUnitSpeed * GameInfo.raceLevelTime/2; 
			mCurEndPos = mAddRaceLen * 2; 
			mCurCheckPointSetTime = mCurEndPos / mPaveUnitSpeed; 
			checkPoint.transform.position = new Vector3 (0, 0, mCurEndPos); 
			checkPoint.SetActive (true);
			trCheckPoint = checkPoint.transform;
			carSpeed = MyGame.m_Game.mPlayer.getCarTopSpeed ();
			break;
		}
	}
	public void UpdateCarRunStatusWithUIMap()
	{
		float curZ = MyGame.m_Game.mPlayer.getCarRealRacePosZ ();
		switch (GameInfo.curGameModeType) 
		{
		case GameInfo.GameModeType.Fuben:
			// Progress inside the current segment. With the segment from 500 to 800 and the car at
			// 650, this passes 150 out of 300.
			MyGame.m_Game.mUI.UpdateUIMap (curZ - mAddRaceLen, mCurEndPos - mAddRaceLen);
			CheckPassCheckPoints ();
				break;
		case GameInfo.GameModeType.Race:
		case GameInfo.GameModeType.Compitition:
			// The first segment starts at 0 and is twice mAddRaceLen long, so curZ is its own
			// progress. Later segments are mAddRaceLen long and end at mCurEndPos.
			if (mIndex == 0) 
			{
				MyGame.m_Game.mUI.UpdateUIMap (curZ + mAddRaceLen*2 - mCurEndPos, mAddRaceLen*2);
			} 
			else 
			{
				MyGame.m_Game.mUI.UpdateUIMap (curZ + mAddRaceLen - mCurEndPos, mAddRaceLen);
			}
			CheckPassCheckPoints ();
			break;
		}
	}

	/// <summary>
	/// 根据副本场景的模型信息，得到本关使用的检查点等信息。
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="fubenSceneModel">Fuben scene model.</param>
	private void GetFuBenInfoByFuBenModel(ref STR_FuBenInfo info, AppGameFubenSceneModel fubenSceneModel)
	{
		info.difficultFactor = MyFunc.StrToFloat (fubenSceneModel.difficultFactor);
		info.gemCount = MyFunc.StrToInt (fubenSceneModel.gemInfo);
		info.prizeCount = MyFunc.StrToInt (fubenSceneModel.prizeInfo);
		info.coinCount = MyFunc.StrToInt (fubenSceneModel.coinCount);
		// Level values are in seconds of travel, and the speed turns them into Z distances.
		info.endPoint = MyFunc.StrToFloat (fubenSceneModel.endPoint) * mPaveUnitSpeed;
		info.arrSceneMake = fubenSceneModel.sceneMake.Split (',');
		MyFunc.FillFloatArrByStrAndSpaceChar (ref info.arrCheckPoint, ',', fubenSceneModel.checkPoint);
		if (info.arrCheckPoint != null) { //条关卡可能没有检测点
			for (int i = 0; i < info.arrCheckPoint.Length; i++)
				info.arrCheckPoint [i] *= mPaveUnitSpeed;
		}
	}

	/// <summary>
	/// 刚开始设置本副本关卡的检查点信息
	/// </summary>
	private void LoadFubenSet()
	{
		mTotallFubenLen = 0;
		for(int i = 0; i < mTotallFubenCheckPointNum;i++)
		{
			mTotallFubenLen += mSetFunBenInfo.arrCheckPoint[i];
		}
		endPoint.transform.position = new Vector3 (0, 0, mSetFunBenInfo.endPoint);
		endPoint.SetActive (true);
		if (mTotallFubenCheckPointNum != 0) 
		{
			// The first checkpoint's Z equals the first segment length. trCheckPoint is only
			// assigned here or in race modes.
			mCurEndPos = mSetFunBenInfo.arrCheckPoint [0];
			checkPoint.transform.position = new Vector3 (0, 0, mCurEndPos);
			checkPoint.SetActive (true);
			trCheckPoint = checkPoint.transform;
		} 
		else 
		{
			mCurEndPos = mSetFunBenInfo.endPoint;
		}
		// Seconds allowed for this segment, used by GetPassScoreWithLapTime.
		mCurCheckPointSetTime = mCurEndPos/mPaveUnitSpeed; //设置当时的设置时间
	}

	/// <summary>
	/// 玩家通过了教学区
	/// </summary>
	public void PassFubenTeachArea()
	{
		mLoopMakeRoad.CheckIsTeachLevelOver ();
	}

	/// <summary>
	/// 设置检查点
	/// </summary>
	private void ReSetFuBenCheckPoint()
	{
		mIndex ++;
		string tips = string.Format (XMLTools.ReadItemText ("GameSceneStr/RallyPassCheckPointTips"), mIndex.ToString (), mPassCurCheckPointGetScore.ToString ());
		MyGame.m_Game.mUI.showRallyTips (tips, 2, true);
		// The old end becomes the start of the next segment, which the UI map subtracts from the
		// car's Z.
		mAddRaceLen = mCurEndPos;
		if (mIndex < mTotallFubenCheckPointNum) 
		{
			mCurEndPos += mSetFunBenInfo.arrCheckPoint [mIndex];
			mCurCheckPointSetTime = mSetFunBenInfo.arrCheckPoint [mIndex] / mPaveUnitSpeed;
		} 
		else 
		{
			// After the last checkpoint, the segment runs to the level end point, and no further
			// paving switch is scheduled.
			mCurEndPos = mSetFunBenInfo.endPoint;
			mIsNeedCheckTargetPos = false;
		}
	}
	public void PassFuBenEndPoint()
	{
		MyGame.m_Game.PassFubenEndPoint ();
	}

	/// <summary>
	/// 设置下一个检查点（下一个赛段的长度）
	/// </summary>
	public void ReSetCheckPonit()
	{
		switch (GameInfo.curGameModeType) 
		{
		case GameInfo.GameModeType.Fuben:
			ReSetFuBenCheckPoint();
			break;
		case GameInfo.GameModeType.Race:
		case GameInfo.GameModeType.Compitition:
			ReSetRallyCheckPonit();
			break;
		}
	}

	/// <summary>
	/// 下一个检查点在道路上面。
	/// </summary>
	public void PutCheckPonit()
	{
		// Once every Fuben checkpoint has been passed, the object stays where it is. With zero
		// checkpoints, mIndex 0 >= 0 returns here, so trCheckPoint, which was never assigned, is
		// never touched.
		if (GameInfo.curGameModeType == GameInfo.GameModeType.Fuben && mIndex >= mTotallFubenCheckPointNum) 
		{
			return ;
		}
		trCheckPoint.position = new Vector3 (0, 0, mCurEndPos);
		// Reads mCurEndPos as last advanced by ReSetCheckPonit. With an interval of 3, a target is
		// set when mIndex is 2, 5, 8 and so on, which is every third checkpoint.
		if (mIsNeedCheckTargetPos && (mIndex + 1) % GameInfo.curLevelChangePaveMethodByCheckPointCount == 0) 
		{
			mNextTargetPos = mCurEndPos; 
		} 
	}

	/// <summary>
	/// 根据剩余时间，得到通过检查点后的得分
	/// </summary>
	/// <returns>The pass score with lap time.</returns>
	/// <param name="lapTime">Lap time.</param>
	public int GetPassScoreWithLapTime(float lapTime)
	{
		// Rounds the remaining seconds, then scales them, with a floor of 100. For example, 60 s
		// allowed and a 52.4 s lap rounds to 8, giving 8 × coefficient. A late lap gives a
		// negative value and becomes 100.
		mPassCurCheckPointGetScore = Mathf.RoundToInt (((mCurCheckPointSetTime - lapTime))) * GameInfo.passCheckPointAddScoreCoefficient;
		if (mPassCurCheckPointGetScore < 100)
			mPassCurCheckPointGetScore = 100;
		return mPassCurCheckPointGetScore;
	}

	/// <summary>
	/// 检测是否通过检查点
	/// </summary>
	void CheckPassCheckPoints()
	{
		if (mIsNeedCheckTargetPos) 
		{
			// Triggers 52 units before the target Z. Resetting to infinity makes it fire once per
			// target.
			if (mPlayer.getCarRealRacePosZ () + 52 >= mNextTargetPos) 
			{
				mNextTargetPos = float.PositiveInfinity;
				ChangePaveMethodWhenPassEnoughCheckPoints ();
			}
		}
	}

	/// <summary>
	/// 可以切换铺设地图赛段的方式。
	/// </summary>
	void ChangePaveMethodWhenPassEnoughCheckPoints()
	{
		mLoopMakeRoad.SetIsToPassEnoughCheckPointPaveMeth (true);
	}


	/// <summary>
	/// 重新设置检查点
	/// </summary>
	public void ReSetRallyCheckPonit()
	{
		mIndex ++;
		string tips = string.Format (XMLTools.ReadItemText ("GameSceneStr/RallyPassCheckPointTips"), mIndex.ToString (), mPassCurCheckPointGetScore.ToString ());
		MyGame.m_Game.mUI.showRallyTips (tips, 2, true);
		// Each segment is the previous one times raceAddModulus. For example, 600 × 0.9 gives 540
		// more units and 27 s.
		mAddRaceLen *= GameInfo.raceAddModulus;
		mCurCheckPointSetTime = mAddRaceLen/mPaveUnitSpeed;
		mCurEndPos += mAddRaceLen;
	}

	/// <summary>
	/// 游戏停止。
	/// </summary>
	public void GameOver()
	{
		// Disables both the road builder and this component together, which halts paving and
		// checkpoint handling.
		mLoopMakeRoad.enabled = false;
		this.enabled = false; 
	}

	/// <summary>
	/// 下面是为解决道具框里面的物品可以fillwaver出来。
	/// 所以，当场景号物品移除不需要的地方时候，调用这个接口，
	/// 把物体移除出故事情节中的地图以外的地方
	/// 由于LoopMakeRoad的Pool有限制，
	/// 所以在将物体送出地图切换之前，
	/// 需要判断该物体是否在故事情节中可以
	/// fillwaver出来，如果可以，就将物体Reclaim
	/// 回来。
	/// </summary>
	/// <param name="target">The object to reclaim.</param>
	public void ReclaimObject(GameObject target)
	{
		// Pooling is handed to LoopMakeRoad, whose pool is limited.
		mLoopMakeRoad.ReclaimObject (target);
	}
}
