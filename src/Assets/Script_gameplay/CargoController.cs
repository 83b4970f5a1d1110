/*
 * Shows and hides the cargo model. Knocking the cargo off hides it and paves cargoRewardType at
 * its last position, except on a teach level or when the type is None.
 */
using UnityEngine;

/*AI车上装载的货物：车出现时装上货物，被撞毁时货物变成奖励道具抛出，车回收时卸下货物。*/
public class CargoController : MonoBehaviour {

	public GameObject cargoObj;								//车上的货物模型
	public GameInfo.GoodsType cargoRewardType = GameInfo.GoodsType.None;	//货物被撞毁后抛出的奖励道具

	public void MakeCargo() {
		cargoObj.SetActive(true);
	}

	public void ThrowOffCargoReward() {
		// A hidden cargo returns early, so a second hit or a hit after RetrieveCargo drops no
		// second reward.
		if (!cargoObj.activeSelf) {
			return;
		}
		// The position is read before the cargo is hidden, so the reward appears where the cargo
		// was.
		Vector3 pos = cargoObj.transform.position;
		RetrieveCargo();
		if (GameInfo.IsTeachLevelCurFuben || cargoRewardType == GameInfo.GoodsType.None) {
			return;
		}
		LoopMakeRoad.myLoopMakeRoad.PaveExplosionItem(pos, cargoRewardType);
	}

	public void RetrieveCargo() {
		cargoObj.SetActive(false);
	}
}
