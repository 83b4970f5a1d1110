/*
 * Any playing clip is stopped first. An index below 5 plays the clip named aniNamePrefix plus the
 * index, for example GameStartCameraAni_3. An index of 5 or more calls cReset and re-enables the
 * follow camera.
 */
using UnityEngine;

/*开场镜头动画：倒计时3、2、1、GO时依次播放镜头动画1-4（期间暂停MyCamera的跟随），起跑后（5）结束动画，镜头交还给MyCamera跟随。*/
public class GameStartCameraAni : MonoBehaviour {

	public string aniNamePrefix = "GameStartCameraAni_";

	public void PlayAni(int index)
	{
		MyCamera followCamera = MyGame.m_Game.mCamera;
		Animation ani = animation;
		if(ani)
		{
			ani.Stop();
		}
		if(index < 5)
		{
			followCamera.enabled = false;
			if(ani)
			{
				ani.Play(aniNamePrefix + index.ToString());
			}
		}
		else
		{
			followCamera.cReset();
			followCamera.enabled = true;
		}
	}
}
