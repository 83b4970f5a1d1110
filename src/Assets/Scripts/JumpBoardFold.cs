/*
 * Squashes the y scale from 1 to 0.01 over foldTime seconds. StartFold stops a running fold first,
 * so a repeat hit restarts from full height.
 */
using UnityEngine;
using System.Collections;

/*跳板被无敌状态的玩家车撞到时压平（重新铺设时LoopMakeRoad把localScale恢复为1）*/
public class JumpBoardFold : MonoBehaviour {

	public float foldTime = 0.3f;

	public void StartFold()
	{
		StopCoroutine("Fold");
		StartCoroutine("Fold");
	}

	IEnumerator Fold()
	{
		float t = 0;
		while(t < foldTime)
		{
			t += Time.deltaTime;
			Vector3 scale = transform.localScale;
			scale.y = Mathf.Lerp(1f, 0.01f, Mathf.Clamp01(t / foldTime));
			transform.localScale = scale;
			yield return new WaitForFixedUpdate();
		}
	}
}
