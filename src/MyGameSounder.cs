/*
 * Plays the game's sound effects and looping background music from one object. Awake adds six
 * AudioSources (music, gold, item, explosion, general and oil warning) and applies the on/off
 * settings stored in GameInfo. Each public Play method routes its clip to one of these channels
 * through a coroutine. The coroutine plays the clip with PlayOneShot, adds one to
 * GameInfo.currentPlaySoundCount, and takes it off again after clip.length seconds. The gold, item
 * and explosion channels also keep their own in-flight counters to cap overlap, and gold sounds
 * must be spaced in time; some effects are delayed with Invoke, and the oil warning repeats until
 * it is stopped.
 */
using UnityEngine;
using System.Collections;

public class MyGameSounder : MonoBehaviour
{ 
	/// <summary>
	/// A request on a capped channel is dropped once that channel's in-flight counter is above this
	/// value.
	/// </summary>
	private const int const_Limit_PlayCount = 8;//限制每种同类声音同时最多响8次
	public AudioClip getItemSound;
	public AudioClip getGoldSound;
	public AudioClip getBulletBoxSound;
	public AudioClip getHighSpeedSound;
	public AudioClip openMagnetEffectSound;
	public AudioClip openUnbeatableEffectSound;
	public AudioClip openProtectShieldEffectSound;
	public AudioClip openHealBoxEffectSound;
	public AudioClip addSpeedSound;
	public AudioClip oilWarnSound;
	public AudioClip carPassCheckPointSound;
	public AudioClip carEnterAddSpeedLineAreaSound;
	public AudioClip carExplosionSound;
	public AudioClip gameResultGoldSound;
	public AudioClip gameWinSound;
	public AudioClip gameLoseSound;
	public AudioClip userLevelUpSound;
	public AudioClip gameCountDownSoundThree;
	public AudioClip gameCountDownSoundTwo;
	public AudioClip gameCountDownSoundOne;
	public AudioClip gameCountDownSoundGo;
	public AudioClip shootRocketSound;
	/// <summary>
	/// Per-clip volume scales handed to PlayOneShot; gold starts quieter, at 0.6.
	/// </summary>
	public float getItemVolume = 1f;
	public float getGoldVolume = 0.6f;
	public float getBulletBoxVolume = 1f;
	public float getHighSpeedVolume = 1f;
	public float openMagnetEffectVolume = 1f;
	public float openUnbeatableEffectVolume = 1f;
	public float openProtectShieldEffectVolume = 1f;
	public float openHealBoxEffectVolume = 1f;
	public float addSpeedVolume = 1f;
	public float oilWarnVolume = 1f;
	public float carPassCheckPointVolume = 1f;
	public float carEnterAddSpeedLineAreaVolume = 1f;
	public float carExplosionVolume = 1f;
	public float gameResultGoldVolume = 1f;
	public float gameWinVolume = 1f;
	public float gameLoseVolume = 1f;
	public float userLevelUpVolume = 1f;
	public float gameCountDownVolumeThree = 1f;
	public float gameCountDownVolumeTwo = 1f;
	public float gameCountDownVolumeOne = 1f;
	public float gameCountDownVolumeGo = 1f;
	public float shootRocketVolume = 1f;
	/// <summary>
	/// Music source created in Awake; BackgroundMusic below is the clip assigned to it.
	/// </summary>
	private AudioSource backgroundMusic;
	public AudioClip BackgroundMusic;
	public float BackgroundMusicVolume = 0.8f;
	private AudioSource getGoldAudio;
	private AudioSource getItemAudio;
	private AudioSource explosionAudio;
	private AudioSource normalAudio;
	private AudioSource oilWarnAudio;
	/// <summary>
	/// Counts gold clips that have started but have not yet run for their length; only
	/// PlayGetGoldOneShotSound raises and lowers it.
	/// </summary>
	private int limitGetGoldPlayOneShot = 0;//限制每种同类声音同时最多响8次
	private int limitGetItemPlayOneShot = 0;//限制每种同类声音同时最多响8次
	private int limitExplosionPlayOneShot = 0;//限制每种同类声音同时最多响8次
	private int limitNormalPlayOneShot = 0;//限制每种同类声音同时最多响8次

	/// <summary>
	/// Time.time of the last gold clip that actually played; it is seeded in Start and compared
	/// against const_Limit_PlayGetGoldSoundSpace.
	/// </summary>
	private float _curPlayGetGoldSoundTime = 0f;
	private const float const_Limit_PlayGetGoldSoundSpace = 0.1f;//玩家最短获取金币的时间间隔((过后再播放声音)

	private const float Const_Delay_PlayEffectTime = 0.1f;//延时播放音效间隔

	/// <summary>
	/// Sources are created here so they already exist when OnEnable calls Play on the music source.
	/// </summary>
	private void Awake()
	{
		//背景音乐
		backgroundMusic = gameObject.AddComponent<AudioSource>();
		backgroundMusic.loop = true;
		backgroundMusic.playOnAwake = false;
		backgroundMusic.clip = BackgroundMusic;
		backgroundMusic.maxDistance = 20;
		backgroundMusic.minDistance = 5;
		backgroundMusic.volume = BackgroundMusicVolume;

		//获取金币音源
		getGoldAudio = gameObject.AddComponent<AudioSource>();
		getGoldAudio.loop = false;
		getGoldAudio.playOnAwake = false;
		//获取道具音源
		getItemAudio = gameObject.AddComponent<AudioSource>();
		getItemAudio.loop = false;
		getItemAudio.playOnAwake = false;
		//爆炸音源
		explosionAudio = gameObject.AddComponent<AudioSource>();
		explosionAudio.loop = false;
		explosionAudio.playOnAwake = false;
		//一般音源
		normalAudio = gameObject.AddComponent<AudioSource>();
		normalAudio.loop = false;
		normalAudio.playOnAwake = false;
		//油量警告音源
		oilWarnAudio = gameObject.AddComponent<AudioSource>();
		oilWarnAudio.loop = false;
		oilWarnAudio.playOnAwake = false;

		// The stored settings go last because the setters touch every source. A disabled effect
		// source makes its play coroutine exit without playing or counting.
		SetBackSoundActive(GameInfo.isOpenGameBackSound);
		SetGameSoundOutSideBackGroundSoundActive(GameInfo.isOpenGameSoundOutSideBackGroundSound);

	}

	private void Start()
	{
		// Because of this seed, a gold sound requested within 0.1 seconds after Start is skipped.
		_curPlayGetGoldSoundTime = Time.time;
	}

	private void OnEnable()
	{
		backgroundMusic.Play();
	}

	private void OnDisable()
	{
		// Pairs with OnEnable, which starts the music again.
		backgroundMusic.Stop();
		oilWarnAudio.Stop();
	}

	//设置背景声音的打开或关闭
	public void SetBackSoundActive(bool active)
	{
		// This switches the AudioSource component itself on or off rather than changing its
		// volume.
		backgroundMusic.enabled = active;
	}

	//设置游戏中的非背景音乐音效的打开或关闭
	public void SetGameSoundOutSideBackGroundSoundActive(bool active)
	{
		// The play coroutines and the oil warning loop check these enabled flags, so turning
		// effects off also stops new plays from being started or counted.
		getGoldAudio.enabled = active;
		getItemAudio.enabled = active;
		explosionAudio.enabled = active;
		normalAudio.enabled = active;
		oilWarnAudio.enabled = active;
	}


	//游戏结束时停止所有音效,只有背景音乐继续播放
	public void StopSoundWhenGameOver()
	{
		StopOilWarnSound();
		// Resets the shared count of playing sounds that the play coroutines raise and lower.
		GameInfo.currentPlaySoundCount = 0;
	}

	//暂停时暂停背景音乐
	public void PauseSound()
	{
		// Only the music is paused; one-shots already playing on the effect sources are left
		// alone.
		backgroundMusic.Pause();
	}

	//游戏继续时恢复背景音乐
	public void PlaySoundWhenGameResuming()
	{
		backgroundMusic.Play();
	}

	/// <summary>
	/// A gold play passes three gates in order: the source is enabled, the counter is not above the
	/// cap, and at least 0.1 seconds have passed since the last gold clip played. Example: a clip
	/// played at 5.00 s blocks a request at 5.05 s, while one at 5.12 s plays and moves the mark to
	/// 5.12.
	/// </summary>
	IEnumerator PlayGetGoldOneShotSound(AudioClip clip, float volume)
	{
		if (!getGoldAudio.enabled)
			yield break;

		if (limitGetGoldPlayOneShot > const_Limit_PlayCount)
		{
			yield break;
		}

		if ((Time.time - _curPlayGetGoldSoundTime) < const_Limit_PlayGetGoldSoundSpace)//玩家最短获取金币的时间间隔(过后再播放声音)
		{
			yield break;
		}

		// The timestamp moves only when a clip really plays, so dropped requests do not push the
		// next allowed time back.
		_curPlayGetGoldSoundTime = Time.time;

		getGoldAudio.PlayOneShot(clip, volume);

		limitGetGoldPlayOneShot++;

		GameInfo.currentPlaySoundCount++;

		// Waiting for the clip's length stands in for the end of the one-shot; the counts are
		// released only after it.
		yield return new WaitForSeconds(clip.length);

		limitGetGoldPlayOneShot--;

		GameInfo.currentPlaySoundCount--;
	}
	/// <summary>
	/// Starts the coroutine on this component so callers need not do it.
	/// </summary>
	void PlayGetGoldOneShot(AudioClip clip, float volume)
	{
		StartCoroutine(PlayGetGoldOneShotSound(clip, volume));
	}

	/// <summary>
	/// Same path as gold, but without the time spacing.
	/// </summary>
	IEnumerator PlayGetItemOneShotSound(AudioClip clip, float volume)
	{
		if (!getItemAudio.enabled)
			yield break;

		if (limitGetItemPlayOneShot > const_Limit_PlayCount)
		{
			yield break;
		}

		getItemAudio.PlayOneShot(clip, volume);
		limitGetItemPlayOneShot++;

		GameInfo.currentPlaySoundCount++;

		yield return new WaitForSeconds(clip.length);

		limitGetItemPlayOneShot--;

		GameInfo.currentPlaySoundCount--;
	}

	void PlayGetItemOneShot(AudioClip clip, float volume)
	{
		StartCoroutine(PlayGetItemOneShotSound(clip, volume));
	}

	IEnumerator PlayExplosionOneShotSound(AudioClip clip, float volume)
	{
		if (!explosionAudio.enabled)
			yield break;

		if (limitExplosionPlayOneShot > const_Limit_PlayCount)
		{
			yield break;
		}

		explosionAudio.PlayOneShot(clip, volume);
		limitExplosionPlayOneShot++;

		GameInfo.currentPlaySoundCount++;

		yield return new WaitForSeconds(clip.length);

		limitExplosionPlayOneShot--;

		GameInfo.currentPlaySoundCount--;
	}

	void PlayExplosionOneShot(AudioClip clip, float volume)
	{
		StartCoroutine(PlayExplosionOneShotSound(clip, volume));
	}

	/// <summary>
	/// General channel: there is no overlap cap, only the enabled check and the shared count.
	/// </summary>
	IEnumerator PlayNormalOneShotSound(AudioClip clip, float volume)
	{
		if (!normalAudio.enabled)
			yield break;

		normalAudio.PlayOneShot(clip, volume);

		GameInfo.currentPlaySoundCount++;

		yield return new WaitForSeconds(clip.length);

		GameInfo.currentPlaySoundCount--;
	}

	void PlayNormalOneShot(AudioClip clip, float volume)
	{
		// A clip field left unassigned just produces no sound on this channel.
		if (clip != null)
			StartCoroutine(PlayNormalOneShotSound(clip, volume));
	}

	//0
	public void PlayGetGoldSound()
	{
		PlayGetGoldOneShot(getGoldSound, getGoldVolume);
	}

	//1
	public void PlayGetHighSpeedSound()
	{
		PlayNormalOneShot(getHighSpeedSound, getHighSpeedVolume);
	}

	//2
	public void PlayGetItemsSound()
	{
		PlayGetItemOneShot(getItemSound, getItemVolume);
	}

	//3
	public void PlayGetBulletBoxSound()
	{
		PlayNormalOneShot(getBulletBoxSound, getBulletBoxVolume);
	}

	//4
	public void PlayOpenMagnetSound()
	{
		// Invoke finds the method by its name string after 0.1 seconds, so renaming
		// DelayPlayOpenMagnetSound breaks this without any compile error.
		Invoke("DelayPlayOpenMagnetSound", Const_Delay_PlayEffectTime);
	}
	
	void DelayPlayOpenMagnetSound()
	{
		PlayNormalOneShot(openMagnetEffectSound, openMagnetEffectVolume);
	}

	//5
	public void PlayOpenUnbeatableSound()
	{
		Invoke("DelayPlayOpenUnbeatableSound", Const_Delay_PlayEffectTime);
	}

	void DelayPlayOpenUnbeatableSound()
	{
		PlayNormalOneShot(openUnbeatableEffectSound, openUnbeatableEffectVolume);
	}

	//6
	public void PlayOpenProtectShieldSound()
	{
		Invoke("DelayPlayOpenProtectShieldSound", Const_Delay_PlayEffectTime);
	}

	void DelayPlayOpenProtectShieldSound()
	{
		PlayNormalOneShot(openProtectShieldEffectSound, openProtectShieldEffectVolume);
	}

	//7
	public void PlayOpenHealBoxSound()
	{
		PlayNormalOneShot(openHealBoxEffectSound, openHealBoxEffectVolume);
	}

	//8
	public void PlayCarExplosionSound()
	{
		// Same delayed pattern as the other Invoke calls; the explosion then goes through the
		// capped explosion channel.
		Invoke("DelayPlayExplosionSound", Const_Delay_PlayEffectTime);
	}

	void DelayPlayExplosionSound()
	{
		PlayExplosionOneShot(carExplosionSound, carExplosionVolume);
	}
	
	//3-2-1倒数声音
	public void PlayGameCountDownSound(int curNum)
	{
		// Maps the remaining count to a clip: 3, 2 and 1 play their numbers, 0 plays the go clip,
		// and any other value plays nothing.
		switch (curNum)
		{
				//9
			case 0:
				PlayNormalOneShot(gameCountDownSoundGo, gameCountDownVolumeGo);
				break;
				//10
			case 1:
				PlayNormalOneShot(gameCountDownSoundOne, gameCountDownVolumeOne);
				break;
				//11
			case 2:
				PlayNormalOneShot(gameCountDownSoundTwo, gameCountDownVolumeTwo);
				break;
				//12
			case 3:
				PlayNormalOneShot(gameCountDownSoundThree, gameCountDownVolumeThree);
				break;
		}
	}

	//13
	public void PlayGameResultGoldSound()
	{
		PlayNormalOneShot(gameResultGoldSound, gameResultGoldVolume);
	}

	//14
	public void PlayOilWarnSound()
	{
		// Started by name so that StopOilWarnSound can end it with StopCoroutine's string
		// overload, which only stops coroutines that were started by name.
		StartCoroutine("StartPlayOilWarnSound");
	}

	/// <summary>
	/// Repeats the warning with shrinking gaps. Tracing playSpace, each play is followed by a wait
	/// of 0.9, 0.8, 0.7 and so on seconds, held at the 0.3 floor from then on. The loop ends only
	/// when the oil source is disabled or the coroutine is stopped.
	/// </summary>
	IEnumerator StartPlayOilWarnSound()
	{
		// 声音间隔从1秒逐次缩短0.1秒,最短0.3秒
		float minPlaySpace = 0.3f;
		float playSpace = 1f;
		while (true)
		{
			if (!oilWarnAudio.enabled) break;
			oilWarnAudio.PlayOneShot(oilWarnSound, oilWarnVolume);

			playSpace -= 0.1f;

			if (playSpace < minPlaySpace)
				playSpace = minPlaySpace;

			yield return new WaitForSeconds(playSpace);
		}
	}

	//15
	public void StopOilWarnSound()
	{
		// Stops the loop first; Stop on the source then cuts any warning clip still sounding.
		StopCoroutine("StartPlayOilWarnSound");
		oilWarnAudio.Stop();
	}

	//16
	public void PlaySoundWhenPlayerPassCheckPoint()
	{
		PlayNormalOneShot(carPassCheckPointSound, carPassCheckPointVolume);
	}

	//17
	public void PlayShootRocketSound()
	{
		PlayNormalOneShot(shootRocketSound, shootRocketVolume);
	}
	
	//18
	public void PlayAddSpeedSound()
	{
		PlayNormalOneShot(addSpeedSound, addSpeedVolume);
	}
	
	//19
	public void PlayCarEnterAddSpeedLineAreaSound()
	{
		PlayNormalOneShot(carEnterAddSpeedLineAreaSound, carEnterAddSpeedLineAreaVolume);
	}

	//20
	public void PlayGameWinSound() {
		PlayNormalOneShot(gameWinSound, gameWinVolume);
	}

	//21
	public void PlayGameLoseSound() {
		PlayNormalOneShot(gameLoseSound, gameLoseVolume);
	}

	//22
	public void PlayUserLevelUpSound() {
		PlayNormalOneShot(userLevelUpSound, userLevelUpVolume);
	}
	
}
