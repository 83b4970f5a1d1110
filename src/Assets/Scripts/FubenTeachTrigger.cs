/*
 * A teaching-area trigger. When the player's car enters, it pauses the game, stores its type in
 * GameInfo.curFubenTeachType and opens the tip UI for that type. Some tips hand over
 * OnClickButtonContinue as the callback that resumes the game and resets the type to None. When
 * the car leaves, the scene is told the area was passed and this object goes back to the reusable
 * pool under the goods type read in Awake. Awake needs rootTransform set and a MyUI and a MyPlayer
 * in the scene.
 */
using UnityEngine;

public class FubenTeachTrigger : MonoBehaviour {

	public GameInfo.FubenTeach_Type type = GameInfo.FubenTeach_Type.None;
 	private GameInfo.GoodsType _goodsType;
  public MyGameTeachTipsController[] arrMyGameTeachTipsCon;
  public Transform rootTransform;
	public Transform tempTransform;
	
  MyUI mUI;
  MyPlayer mPlayer;
	void Awake (){
    // rootTransform must carry a MyGoodsProperty, otherwise reading goodsType throws.
    MyGoodsProperty Mygoods = rootTransform.GetComponent<MyGoodsProperty>();
    _goodsType = Mygoods.goodsType;
    mUI = FindObjectOfType(typeof(MyUI)) as MyUI;
    mPlayer = FindObjectOfType(typeof(MyPlayer)) as MyPlayer;
  }
	
	void OnTriggerEnter(Collider other){
		// Both names are checked so that only the player car's collision collider counts; other
		// colliders of the player or of other cars do nothing.
		if (other.gameObject.name == "car_collision" && other.transform.root.name == "MyPlayer"){
			SetGameStatus(false,type);
			OpenTipByType(type);
		}
	}

  void OnTriggerExit(Collider other){
    if (other.gameObject.name == "car_collision" && other.transform.root.name == "MyPlayer") {
      MyGame.m_Game.mScene.PassFubenTeachArea();
      // The object is unspawned first; for the rocket check area, the finish tip is shown after
      // that.
      MyReusableGObjManager.UnspawnObj(_goodsType,gameObject);

      if(_goodsType == GameInfo.GoodsType.TeachCheck_Shoot)//火箭炮
      {
        mUI.showTeachUI(MyUI.MyGameTeachType.TeachFinish);
      }
    }
  }
	
  private void OpenTipByType(GameInfo.FubenTeach_Type type){
    
    switch (type) {
    case GameInfo.FubenTeach_Type.ShootRocketTip://射击提示
      mUI.showTeachUI(MyUI.MyGameTeachType.TeachShot);
      break;
		case GameInfo.FubenTeach_Type.DangeTip://缺陷碰撞提示
			// DangeTip needs exactly two tip controllers; with any other count it returns without
			// showing anything. The first controller shows the success hit and resumes the game
			// when its hide animation ends; the second shows the fail hit.
			if(arrMyGameTeachTipsCon.Length != 2){
				return;
			}
			arrMyGameTeachTipsCon[0].onHideAnimaFinishEvent = OnClickButtonContinue;
			arrMyGameTeachTipsCon[0].show(MyUI.MyGameTeachType.TeachSuccessHit);
			arrMyGameTeachTipsCon[1].show(MyUI.MyGameTeachType.TeachFailHit);
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachHit,null,arrMyGameTeachTipsCon);
			break;
		case GameInfo.FubenTeach_Type.HealthTip://碰撞掉血提示
			// Here the resume callback is handed straight to the UI instead of to a tip
			// controller.
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachHitLostBlood,OnClickButtonContinue);
			break;
		case GameInfo.FubenTeach_Type.TurnTip_Right://右变道开始提示
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachChangeTranckRight);
			break;
		case GameInfo.FubenTeach_Type.TurnTip_Left://左变道开始提示
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachChangeTranckLeft);
			break;
		case GameInfo.FubenTeach_Type.TurnRight_FailHitTip://向右变道失败提示
      // Only TurnRight_FailHitTip and TurnLeft_SuccessHitTip move the practice car before their
      // tip is shown.
      RegulateHitTipWhenTurnTrack(type);
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachChangeTranckFailHitRight);
			break;
		case GameInfo.FubenTeach_Type.TurnLeft_FailHitTip://向左变道失败提示
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachChangeTranckFailHitLeft);
			break;
		case GameInfo.FubenTeach_Type.TurnRight_SuccessHitTip://向右变道成功提示
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachChangeTranckSuccessHitRight);
			break;
		case GameInfo.FubenTeach_Type.TurnLeft_SuccessHitTip://向左变道成功提示
      RegulateHitTipWhenTurnTrack(type);
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachChangeTranckSuccessHitLeft);
			break;
		case GameInfo.FubenTeach_Type.AddSpeedTip://加速提示
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachSpeedUp);
			break;
		case GameInfo.FubenTeach_Type.JumpTip://跳跃提示
			// JumpTip needs exactly one tip controller, which resumes the game when its hide
			// animation ends.
			if(arrMyGameTeachTipsCon.Length != 1){
				return;
			}
			arrMyGameTeachTipsCon[0].onHideAnimaFinishEvent = OnClickButtonContinue;
			arrMyGameTeachTipsCon[0].show(MyUI.MyGameTeachType.TeachPassJumpCar);
			mUI.showTeachUI(MyUI.MyGameTeachType.TeachHit,null,arrMyGameTeachTipsCon);
			break;
    default:
      break;
    }
    
	}
	
	//左右变道教学碰撞点回归调整
	private void RegulateHitTipWhenTurnTrack(GameInfo.FubenTeach_Type type){
		// Places tempTransform's car one track over, ahead of the player by the distance covered
		// during a track change plus a quarter of the car's collider length. TurnRight_FailHitTip
		// uses the track index one higher and TurnLeft_SuccessHitTip one lower. Example: player at
		// z=100 with turn time 0.5 and speed 20 gives z=110 plus size.z/4. y stays 0.
		int trackIndex = GameInfo.getTrackIndexFromPos(mPlayer.getCarRealRacePosX());
		Vector3 pos = Vector3.zero;
		MyIteamCarAI _MyAiStandLine = tempTransform.GetComponent<MyIteamCarAI>();
		
		pos.z = mPlayer.getCarRealRacePosZ() + mPlayer.getCarTurnTrackTime()*mPlayer.getCarCurSpeed()+_MyAiStandLine.GetColliderSize().z/4;
		switch(type){
			case GameInfo.FubenTeach_Type.TurnRight_FailHitTip:
				trackIndex++;
				pos.x = GameInfo.getPosWithTrackIndex(trackIndex);
				tempTransform.position = pos;;
				break;
			case GameInfo.FubenTeach_Type.TurnLeft_SuccessHitTip:
				trackIndex--;
				pos.x = GameInfo.getPosWithTrackIndex(trackIndex);
				tempTransform.position = pos;
				break;
			default:
				break;
		}
	}
	
  
  private void HideTipByType(GameInfo.FubenTeach_Type type) {
    mUI.hideTeachUI();
  }

	void OnClickButtonContinue() {
		SetGameStatus(true,GameInfo.FubenTeach_Type.None);
	}
	
	/// <summary>
	/// The type is stored before pausing or resuming. The resume path always passes None.
	/// </summary>
	void SetGameStatus(bool isRuning,GameInfo.FubenTeach_Type type = GameInfo.FubenTeach_Type.None) {
		
		GameInfo.curFubenTeachType = type;
		
		if (isRuning) {
			MyGame.m_Game.setGameResuming(true);
		}
		else {
			MyGame.m_Game.setGamePause();
		}
	}
		
}
