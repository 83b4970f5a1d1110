/*
 * Plays the player car's sounds through three AudioSources added to the same GameObject in Awake:
 * a looping engine source, a looping skid source and one source for one-shot effects. Unity's
 * enable and disable callbacks start and stop the engine, and the pause and game-over calls stop
 * it. A bool tracks whether the skid loop is playing, so repeated play or stop calls don't restart
 * it. Turning sound off disables all three sources, which also makes the one-shot calls do
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 玩家车的音效：引擎声（循环）、刹车声（循环）、撞车、撞障碍物、起飞和落地
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioClip engineSound;
    public AudioClip brakeSkidSound;
    public AudioClip hitCarSound;
    public AudioClip hitObstacleSound;
    public AudioClip startFlySound;
    public AudioClip finishFlySound;
    public float engineVolume = 0.6f;
    public float brakeSkidVolume = 1f;
    public float hitCarVolume = 1f;
    public float hitObstacleVolume = 1f;
    public float flyVolume = 1f;

    private AudioSource _engineAudio;
    private AudioSource _skidAudio;
    private AudioSource _effectAudio;
    private bool _isSkidPlaying;

    void Awake()
    {
        // The sources are created in Awake so they exist before OnEnable, which plays the engine
        // straight away.
        _engineAudio = CreateAudio(engineSound, true);
        _engineAudio.volume = engineVolume;
        _skidAudio = CreateAudio(brakeSkidSound, true);
        _effectAudio = CreateAudio(null, false);
        SetCarSoundActive(GameInfo.isOpenGameSoundOutSideBackGroundSound);
    }

    private AudioSource CreateAudio(AudioClip clip, bool loop)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.playOnAwake = false;
        return source;
    }

    void OnEnable()
    {
        _engineAudio.Play();
    }

    void OnDisable()
    {
        _engineAudio.Stop();
        StopCarBrakeSkidSound();
    }

    // 设置车的音效的打开或关闭
    public void SetCarSoundActive(bool active)
    {
        _engineAudio.enabled = active;
        _skidAudio.enabled = active;
        _effectAudio.enabled = active;
    }

    // 刹车声，音量随车速
    public void PlayCarBrakeSkidSound(float volume)
    {
        // Volume is updated on every call, even while the loop is already playing, so it can
        // follow the car's speed. For example, volume 0.5 with brakeSkidVolume 1 gives 0.5.
        _skidAudio.volume = brakeSkidVolume * volume;
        if (!_isSkidPlaying)
        {
            _isSkidPlaying = true;
            _skidAudio.Play();
        }
    }

    public void StopCarBrakeSkidSound()
    {
        if (_isSkidPlaying)
        {
            _isSkidPlaying = false;
            _skidAudio.Stop();
        }
    }

    public void PlayHitCarSound()
    {
        PlayOneShot(hitCarSound, hitCarVolume);
    }

    public void PlayCarHitObstacleSound()
    {
        PlayOneShot(hitObstacleSound, hitObstacleVolume);
    }

    public void PlaySoundWhenCarStartFly()
    {
        PlayOneShot(startFlySound, flyVolume);
    }

    public void PlaySoundWhenCarFinishFly()
    {
        PlayOneShot(finishFlySound, flyVolume);
    }

    // 暂停时停止引擎声和刹车声
    public void PauseSound()
    {
        _engineAudio.Pause();
        StopCarBrakeSkidSound();
    }

    public void PlaySoundWhenGameResuming()
    {
        // The engine resumes only while the component is enabled, so a disabled car stays silent.
        if (enabled)
        {
            _engineAudio.Play();
        }
    }

    // 游戏结束时停止车的所有音效
    public void StopSoundWhenGameOver()
    {
        _engineAudio.Stop();
        StopCarBrakeSkidSound();
    }

    private void PlayOneShot(AudioClip clip, float volume)
    {
        if (clip != null && _effectAudio.enabled)
        {
            _effectAudio.PlayOneShot(clip, volume);
        }
    }
}
