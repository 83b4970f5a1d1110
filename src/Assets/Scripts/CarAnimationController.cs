/*
 * Plays named clips on a car's Animation and then returns it to the steady Shake_Slow.
 * InitCarAniEffect must run first, since every other method indexes _carAni. CarShake stores the
 * type, repeat count and speed, plays the clip, and schedules OnShakeFinish after the clip's
 * length divided by speed. OnShakeFinish replays the clip with one fewer repeat until none are
 * left, then plays Shake_Slow.
 */
using UnityEngine;

/// <summary>
/// 玩家车体的动画：车体Animation中的片段以CarAnimationType命名，Shake_Slow为行驶时的常态抖动，
/// 其他片段播放完后回到常态抖动
/// </summary>
public class CarAnimationController : MonoBehaviour
{
    public enum CarAnimationType
    {
        Shake_Slow,
        Shake_Fast,
        Floor_Shake,
        Left_Run,
        Right_Run,
        Front_Hit_Knocked,
        Back_Hit_Knocked,
        Brake
    }

    private Animation _carAni;
    private CarAnimationType _curType;
    private int _leftRepeatTimes;
    private float _curSpeed;

    /// <summary>
    /// 取得车体上的动画
    /// </summary>
    public void InitCarAniEffect(GameObject car)
    {
        _carAni = car.animation;
    }

    public float GetAniTimeByType(CarAnimationType type)
    {
        AnimationState state = _carAni[type.ToString()];
        // A missing clip gives length 0, so a scheduled finish fires at once.
        return state != null ? state.length : 0;
    }

    /// <summary>
    /// 播放车体动画
    /// </summary>
    /// <param name='isLoop'>一直播放，不回到常态抖动</param>
    /// <param name='repeatTimes'>播放完后再重复的次数</param>
    /// <param name='speed'>播放速度</param>
    public void CarShake(CarAnimationType type, bool isLoop, int repeatTimes, float speed = 1f)
    {
        // Cancelling first stops an earlier clip's pending finish from cutting this one short.
        CancelInvoke("OnShakeFinish");
        _curType = type;
        _leftRepeatTimes = repeatTimes;
        _curSpeed = speed;
        PlayClip(type, speed);
        // Shake_Slow is the resting state, so it never schedules a return to itself.
        if (!isLoop && type != CarAnimationType.Shake_Slow)
        {
            Invoke("OnShakeFinish", GetAniTimeByType(type) / speed);
        }
    }

    /// <summary>
    /// 停止当前动画，回到指定动画
    /// </summary>
    public void ReSetAni(CarAnimationType type)
    {
        CancelInvoke("OnShakeFinish");
        PlayClip(type, 1f);
    }

    private void OnShakeFinish()
    {
        if (_leftRepeatTimes > 0)
        {
            // With repeatTimes 2 the clip plays three times in all, and then the car falls back to
            // Shake_Slow.
            CarShake(_curType, false, _leftRepeatTimes - 1, _curSpeed);
        }
        else
        {
            ReSetAni(CarAnimationType.Shake_Slow);
        }
    }

    private void PlayClip(CarAnimationType type, float speed)
    {
        AnimationState state = _carAni[type.ToString()];
        if (state == null)
        {
            return;
        }
        state.speed = speed;
        _carAni.Stop();
        _carAni.Play(type.ToString());
    }
}
