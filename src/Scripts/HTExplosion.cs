/*
 * Counts elapsed time from InitValue. At lifeTime it disables itself and returns the object to the
 * pool under Explosion_Effect. A reused object therefore needs InitValue again, or it would be
 * returned on its first frame.
 */
using UnityEngine;

/// <summary>
/// 爆炸特效：从对象池取出后由EffectController.PlayExplosion初始化并启用，播放lifeTime秒后回收到对象池
/// </summary>
public class HTExplosion : MonoBehaviour
{
    public float lifeTime = 1.0f;

    private float _curTime;

    public void InitValue()
    {
        _curTime = 0;
    }

    void Update()
    {
        _curTime += Time.deltaTime;
        if (_curTime >= lifeTime)
        {
            enabled = false;
            MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.Explosion_Effect, gameObject);
        }
    }
}
