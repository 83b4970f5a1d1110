/*
 * Moves a car object toward a target position over a set time, one step per frame, and when it
 * arrives it can activate itself and raise events. move only stores the parameters, and Update
 * does the motion while isPlay is true.
 */
using UnityEngine;

public class DThreeCarItem : MonoBehaviour {
    public delegate void CarItemMoveDelegate();
	public CarItemMoveDelegate OnCarItemMoveFinishActiveEvent;
    //多监听一个
    public CarItemMoveDelegate OnBuyCarItemMoveFinishActiveEvent;
    public MyCarDataListModel carDataModel;
	private Vector3 targetWorldPos;
	private bool isPlay;
	private float smoothTime;
	private float targetDis;
	private float deltaDis;
	private bool _isActive;
	
	private float displayYRota;
	
	public void setActive(bool isActive) {
		this.gameObject.SetActive(isActive);
	}
	
	/// <summary>
	/// tDis is the total distance to cover in sTime seconds, and isBegin starts the motion.
	/// isFinishedActive sets whether the object stays active on arrival, and yRota is the fixed
	/// display heading.
	/// </summary>
	public void move(Vector3 tWPos,float tDis,bool isBegin, float sTime, bool isFinishedActive, float yRota)  {
		this.targetWorldPos = tWPos;
		this.targetDis = tDis;
		this.deltaDis = tDis;
		this.smoothTime = sTime;
		this.isPlay = isBegin;
		this._isActive = isFinishedActive;
		this.displayYRota = yRota;
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlay) {
			this.transform.LookAt(new Vector3(targetWorldPos.x, this.transform.localPosition.y, targetWorldPos.z));
			
			// Each frame's step is targetDis × deltaTime / smoothTime. For example, 10 units over
			// 0.5 s at 0.02 s per frame gives 0.4 per frame, so the car arrives after about 25
			// frames.
			float v = targetDis / (smoothTime / Time.deltaTime);
			deltaDis = deltaDis - v;
			this.transform.Translate(Vector3.forward *  v);
			
			// The car turns toward the target only for the Translate step; its rotation is then
			// set back to the fixed display angle.
			this.transform.eulerAngles = new Vector3(0, displayYRota, 0);
			
			// Once the remaining distance reaches zero, the car snaps onto the target x and z, so
			// an overshoot from the last step is removed.
			if(deltaDis <= 0) {
				isPlay = false;
				this.transform.localPosition = new Vector3(targetWorldPos.x, this.transform.localPosition.y, targetWorldPos.z);
				setActive(_isActive);
				if(_isActive) {
					if(OnCarItemMoveFinishActiveEvent != null) {
						OnCarItemMoveFinishActiveEvent();
					}
                    // The buy listener fires once and is then cleared, while
                    // OnCarItemMoveFinishActiveEvent stays registered for later moves.
                    if(OnBuyCarItemMoveFinishActiveEvent!=null)
			 {
			         OnBuyCarItemMoveFinishActiveEvent();
                     OnBuyCarItemMoveFinishActiveEvent=null;}
				}
			}
		}
	}
}
