/*
 * Plays looping background music and one-shot action clips, both gated by GameInfo sound flags.
 * Awake stores this component in the static mySound field and starts the background music.
 */
using UnityEngine;

public class MySound : MonoBehaviour
{
    public AudioSource bgAudioSource;
    public AudioClip bgAudioClip;
    public AudioSource actionAudioSource;
    public AudioClip[] actionAudioClips;
    public static MySound mySound;

    public void playActionMusic(int clipIndex)
    {
        // Out-of-range clip indexes are ignored. Action clips play at the full
        // gameBackgroudAudioVolume, while the music uses half of it.
        if ((GameInfo.isOpenGameSoundOutSideBackGroundSound && (this.actionAudioSource != null)) && ((clipIndex < this.actionAudioClips.Length) && (clipIndex >= 0)))
        {
            this.actionAudioSource.clip = this.actionAudioClips[clipIndex];
            this.actionAudioSource.volume = GameInfo.gameBackgroudAudioVolume;
            this.actionAudioSource.Play();
        }
    }

    private void Awake()
    {
        mySound = this;
        this.playBgMusic(true);
    }

    public void playBgMusic(bool isPlay)
    {
        // When GameInfo.isOpenGameBackSound is off, the call neither plays nor stops, so music
        // that is already playing keeps playing.
        if (GameInfo.isOpenGameBackSound && ((this.bgAudioSource != null) && (this.bgAudioClip != null)))
        {
            this.bgAudioSource.clip = this.bgAudioClip;
            this.bgAudioSource.volume = GameInfo.gameBackgroudAudioVolume * 0.5f;
            this.bgAudioSource.loop = true;
            if (isPlay)
            {
                this.bgAudioSource.Play();
            }
            else
            {
                this.bgAudioSource.Stop();
            }
        }
    }
}
