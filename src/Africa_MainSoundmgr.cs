/*
 * Holds the main game's clips as fields set in the scene and plays them through the shared
 * SoundManager singleton. Play chooses the music or sound channel, and the order-based methods
 * pass a channel order straight through.
 */
using UnityEngine;
using igamingslib;

/// <summary>
/// The main game's clips, played through the shared igamingslib.SoundManager.
/// </summary>
public class Africa_MainSoundmgr : MonoBehaviour
{
	public AudioClip REEL_STOP;
	public AudioClip BONUS_FRAME;
	public AudioClip BONUS_SYMBOL;
	public AudioClip WILD_ANI;
	public AudioClip BIG_WIN;
	public AudioClip MEGA_WIN;
	public AudioClip BONUS_ANI;
	public AudioClip LINE_WIN;
	public AudioClip SPIN_START;
	public AudioClip SPIN_STOP;
	public AudioClip INCREASE_BTN;
	public AudioClip DECREASE_BTN;
	public AudioClip INFO_PAYTABLE;
	public AudioClip MAIN_LION;
	public AudioClip MAIN_ELEPHANT;
	public AudioClip MAIN_RHINOCEROS;
	public AudioClip MAIN_ZEBRA;
	public AudioClip MAIN_OSTRICH;
	public AudioClip WHEEL_BGM;
	/// <summary>
	/// BONUS_FREE_BG is an AudioSource rather than a clip, so it cannot be passed to Play, which
	/// takes a clip.
	/// </summary>
	public AudioSource BONUS_FREE_BG;

	/// <summary>
	/// On the music channel when isBGM, else on the sound channel, at that channel's volume.
	/// </summary>
	public void Play(AudioClip clip, bool isBGM, float volume)
	{
		if (isBGM)
		{
			SoundManager.Instance().SetMusicVolume(volume);
			SoundManager.Instance().PlayMusic(clip);
		}
		else
		{
			SoundManager.Instance().SetSoundVolume(volume);
			SoundManager.Instance().PlaySound(clip);
		}
	}

	public void PlaySoundByOrder(enSound_Order order, AudioClip clip, float volume, bool loop = false)
	{
		SoundManager.Instance().PlaySoundByOrder(order, clip, volume, loop);
	}

	public void StopSoundbyOrder(enSound_Order order)
	{
		// The order enum is cast to int for this call, while PlaySoundByOrder passes the enum
		// itself.
		SoundManager.Instance().StopSoundbyOrder((int)order);
	}

	public void StopSound()
	{
		SoundManager.Instance().StopSound(false);
	}

	public void StopMusic()
	{
		SoundManager.Instance().RemoveMusic();
	}

	public void PlayWheelBGM()
	{
		// The wheel music goes on the music channel at volume 0.3.
		Play(WHEEL_BGM, true, 0.3f);
	}
}
