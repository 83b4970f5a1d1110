/*
 * Sets up tire effects for one wheel. InitSkidMark loads the SkidMark and SkidSmoke prefabs from
 * Resources, parents the mark object under a given parent and the smoke under the wheel.
 * MakeSkidMark starts marks at the wheel and shows the smoke. StopMakeSkidMark stops the marks and
 * plays the smoke's animation. InitSkidMark must run before the other methods, which use the
 * objects it creates.
 */
using UnityEngine;
 
/*轮胎打滑的效果*/
public class SkidMarkControl : MonoBehaviour{
	
	private GameObject objSkidMark; //特效
	private GameObject objSkidSmoke;
	private Transform m_Pos;
	
	private string Path_SkidMark = "Effect/SkidMark";
	private string Path_SkidSmoke = "Effect/SkidSmoke";
	
	/*初始化轮胎印*/
	public void InitSkidMark(Transform parant_skidMark,Transform pos,int speedLevel){
		
		GameObject skidMark = Resources.Load(Path_SkidMark) as GameObject;
		objSkidMark = Instantiate(skidMark) as GameObject;
		objSkidMark.transform.parent = parant_skidMark;
		
		//由轮胎生成的痕迹
		m_Pos = pos;

		//车轮烟雾的脚本
		GameObject skidSmoke = Resources.Load(Path_SkidSmoke) as GameObject;
		// The smoke spawns 0.2 above the wheel and 0.5 behind it in world z, then follows the
		// wheel as its child.
		objSkidSmoke = Instantiate(skidSmoke,new Vector3(pos.position.x,pos.position.y+0.2f,pos.position.z-0.5f),Quaternion.identity)as GameObject;
		objSkidSmoke.transform.parent = pos;
		ParticleAnimator particleAnml = (ParticleAnimator) objSkidSmoke.GetComponent(typeof(ParticleAnimator));
		particleAnml.force = new Vector3(0,0.2f,0);
		particleAnml.rndForce = new Vector3(0,0,0);
		
		ParticleRenderer particlerender = (ParticleRenderer) objSkidSmoke.GetComponent(typeof(ParticleRenderer));
		particlerender.maxParticleSize = 1.0f;
		float maxValue = 0.2f * speedLevel;
		if(maxValue > 0.8f){
			maxValue = 0.8f;
		}
	}
	
	/*开始刹车产生印记.*/
	public void MakeSkidMark(float aphaValue){
		// The component is checked because StopMakeSkidMark destroys it. After a stop, later calls
		// only show the smoke.
		if((SkidMark) objSkidMark.GetComponent<SkidMark>() != null){
			objSkidMark.GetComponent<SkidMark>().MakeSkidMark(m_Pos,aphaValue);	
		}
		objSkidSmoke.SetActive(true);
	}
	
	public void DestroySmoke(){
		Destroy(objSkidSmoke);
	}

	/*结束印记.*/
	public void StopMakeSkidMark(){
		if((SkidMark) objSkidMark.GetComponent<SkidMark>() != null){
			// Destroying the SkidMark component makes marking one-shot for each InitSkidMark.
			objSkidMark.GetComponent<SkidMark>().StopMakeSkidMark();;
		}
		objSkidSmoke.animation.Play();
	}
}
