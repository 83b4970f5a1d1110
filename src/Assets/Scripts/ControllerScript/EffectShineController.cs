/*
 * Starts a shine particle system on demand. When none is assigned it only logs an error; otherwise
 * it activates the particle GameObject if inactive and plays it.
 */
using UnityEngine;

public class EffectShineController : MonoBehaviour
{
    public ParticleSystem EffectShineParticleSystem;

    /// <summary>
    /// 开始播放粒子特效
    /// </summary>
    public void StartEffectAndAutoEndEffect()
    {
        if(EffectShineParticleSystem == null)
        {
            Debug.LogError("EffectShineObject is Null");
            return;
        }
        if(!EffectShineParticleSystem.gameObject.activeSelf)
        {
            EffectShineParticleSystem.gameObject.SetActive(true);
        }
        EffectShineParticleSystem.Play();
    }
}
