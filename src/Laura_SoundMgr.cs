/*
 * Wraps igamingslib.SoundManager for this game. It holds inspector-assigned clips and plays them
 * as effects, as music, or on numbered channels, and it can also delay playback with coroutines.
 * Start finds or builds the manager and sets the music volume. Play, DelayPlay and WaitPlay all
 * end in Play. setWaitPlayTime and WaitPlay share one pending wait, stored as a tick timestamp
 * plus a duration in seconds.
 */
using UnityEngine;
using System.Collections;

public class Laura_SoundMgr : MonoBehaviour 
{
	public AudioClip VOICE_BET;
	public AudioClip VOICE_CHANGE_JP;
	public AudioClip VOICE_CLICK_INFO;
	public AudioClip VOICE_AUTOON;
	public AudioClip VOICE_AUTOOFF;
	public AudioClip VOICE_WHEEL_STOP;
	public AudioClip VOICE_SHOW_LINE;
	public AudioClip VOICE_SHOW_HITBOX;
	public AudioClip VOICE_WHEEL_HANDUP;
	public AudioClip VOICE_SYMBOLWIN_WILD;
	public AudioClip VOICE_SYMBOLWIN_X2;
	public AudioClip VOICE_SYMBOLWIN_X3;
	public AudioClip VOICE_SYMBOLWIN_X4;
	public AudioClip VOICE_MAINGAME_FREESYMBOL1;
	public AudioClip VOICE_MAINGAME_FREESYMBOL2;
	public AudioClip VOICE_MAINGAME_FREESYMBOL3;
	public AudioClip VOICE_MAINGAME_FREESYMBOL4;
	public AudioClip VOICE_MAINGAME_FREESYMBOL5;
	public AudioClip BGM_WHEEL_START;
	public AudioClip BGM_JACKPOT;
	public AudioClip BGM_YOUWIN;
	public AudioClip BGM_BIGWIN;
	public AudioClip BGM_MAINGAMEB_BG;
	public AudioClip BGM_FREEGAME_BG;
	public AudioClip BGM_FREEGAME_AWARD;
	public AudioClip BGM_FREEGAME_SETTLE;
	public AudioClip VOICE_FREEGAME;
	public AudioClip VOICE_FREEGAME_BELL;
	public AudioClip VOICE_FREEGAME_SPIN;
	public AudioClip VOICE_FREEGAME_LINEAWARD;
	public AudioClip VOICE_FREEGAME_COUNTUP;
	public AudioClip VOICE_FREEGAME_COUNTUPFINE;
	public AudioClip VOICE_FREEGAME_FREESYMBOL1;
	public AudioClip VOICE_FREEGAME_FREESYMBOL2;
	public AudioClip VOICE_FREEGAME_FREESYMBOL3;
	public AudioClip VOICE_FREEGAME_FREESYMBOL4;
	public AudioClip VOICE_FREEGAME_FREESYMBOL5;
	public AudioClip VOICE_DINASOUR_READY;
	public AudioClip VOICE_DINASOUR_RUN;
	public AudioClip VOICE_DINASOUR_HIT;
	public AudioClip VOICE_DINASOUR_ROAR;
	public AudioClip VOICE_DINASOUR_TAIL;
	// Aladdin's own
	public AudioClip BGM_MAINGAME_BG;
	public AudioClip VOICE_GIANT_BG;
	public AudioClip VOICE_FEATURE_RUN_BG;
	
	/// <summary>
	/// Music volume applied once in Start.
	/// </summary>
	public readonly float DEF_BGM_VOLUME = 0.3f;

	igamingslib.SoundManager m_SndMgr = null;
	System.Collections.IEnumerator m_delay;
	/// <summary>
	/// Time the pending wait was set, in DateTime ticks (100 ns each); 0 means no wait is pending.
	/// m_fWaitTime is its length in seconds.
	/// </summary>
	long m_lSetWaitTime;
	float m_fWaitTime;
	
	// Use this for initialization
	void Start () 
	{
		m_SndMgr = igamingslib.SoundManager.Instance();

		// Without an existing manager, the code makes sure an AudioListener exists, adding one to
		// the first Camera found if needed, and then builds the manager object.
		if ( m_SndMgr == null )
		{
			AudioListener audioListener = FindObjectOfType( typeof( AudioListener ) ) as AudioListener;
			
			if ( audioListener == null )
			{
				Camera mainCamera = FindObjectOfType( typeof( Camera ) ) as Camera;
				
				if ( mainCamera != null )
				{
					audioListener = mainCamera.gameObject.AddComponent< AudioListener >();
				}
			}
			
			if ( audioListener != null )
			{
				// The two child AudioSources, musicAudioSource and soundAudioSource, are created
				// under the new object before the SoundManager component is added to it.
				GameObject	go		= new GameObject();
				
				new GameObject()
				{
					transform =
					{
						parent	= go.transform
					},
					name	= "musicAudioSource"
				}.AddComponent< AudioSource >();
				
				new GameObject()
				{
					transform =
					{
						parent	= go.transform
					},
					name	= "soundAudioSource"
				}.AddComponent< AudioSource >();
				
				go.name		= "SoundManager";
				m_SndMgr =  go.AddComponent< igamingslib.SoundManager >();
			}
		}
		
		m_SndMgr.SetMusicVolume(DEF_BGM_VOLUME);
		// The component is disabled once setup is done; its public methods can still be called.
		enabled = false;
	}
	
	void OnDestroy()
	{
		if ( m_delay != null )
		{
			StopCoroutine( m_delay );
			m_delay = null;
		}
	}

	/// <summary>
	/// Stops music and effects, and separately stops channel 2.
	/// </summary>
	public void clear()
	{
		StopMusic();
		StopSound();
		m_SndMgr.StopSoundbyOrder(2);
	}

	/// <summary>
	/// A channel other than -1 sends the clip to that ordered channel with volume_offset and bLoop,
	/// and ignores isBGM and volume. Otherwise a volume of 0 or more sets the whole effect or music
	/// volume, not just this clip's.
	/// </summary>
	public void Play (AudioClip clip, bool isBGM = false, float volume = -1, int channel = -1, float volume_offset = 0, bool bLoop = false)
	{
		if ( clip != null && m_SndMgr != null )
		{
			if (channel != -1)
			{
				m_SndMgr.PlaySoundByOrder(channel, clip, volume_offset, bLoop);
			}
			else
			{
				if (!isBGM)
				{
					m_SndMgr.PlaySound(clip);
				}
				else
				{
					m_SndMgr.PlayMusic(clip);
				}
				
				if (volume >= 0)
				{
					setVolume(volume, isBGM);
				}
			}
		}
	}
	
	public void DelayPlay (AudioClip clip, float delayTime, bool isBGM = false, float volume = -1, int channel = -1, float volume_offset = 0, bool bLoop = false)
	{
		if ( clip != null )
		{
			// Only the latest delayed coroutine is tracked; StopSound cancels every pending one.
			m_delay = _waitToPlay(clip, delayTime, isBGM, volume, channel, volume_offset, bLoop);
			StartCoroutine(m_delay);
		}
	}
	
	/// <summary>
	/// Waits delayTime seconds, then plays the clip through Play.
	/// </summary>
	System.Collections.IEnumerator _waitToPlay (AudioClip clip, float delayTime, bool isBGM, float volume,int channel = -1, float volume_offset = 0, bool bLoop = false)
	{
		yield return new WaitForSeconds(delayTime);
		
		Play(clip, isBGM, volume, channel, volume_offset, bLoop);
		
		StopCoroutine(_waitToPlay(clip, delayTime, isBGM, volume, channel, volume_offset, bLoop));
	}

	/// <summary>
	/// Keeps whichever wait has the most time left. Remaining time is m_fWaitTime minus the elapsed
	/// ticks times 1e-7. Example: a 2 s wait set 0.5 s ago has 1.5 s left, so a new 1 s request is
	/// ignored and a 3 s request replaces it.
	/// </summary>
	public void setWaitPlayTime (float waitTime)
	{
		long time		= System.DateTime.Now.Ticks;
		if ( m_lSetWaitTime == 0 
		     || m_fWaitTime - (time - m_lSetWaitTime) * 1.0E-7 < waitTime )
		{
			m_fWaitTime = waitTime;
			m_lSetWaitTime = time;
		}
	}
	
	/// <summary>
	/// Plays after the remaining pending time, clears the pending wait, and returns the delay that
	/// was used.
	/// </summary>
	public float WaitPlay (AudioClip clip, float volume = -1)
	{
		long time			= System.DateTime.Now.Ticks;
		float delayTime		= (float)(m_fWaitTime - (time - m_lSetWaitTime) * 1.0E-7);
		
		DelayPlay( clip, delayTime, false, volume );
		
		m_fWaitTime		= 0;
		m_lSetWaitTime	= 0;
		
		return delayTime;
	}

	public void StopSoundByOrder(int order)
	{
		m_SndMgr.StopSoundbyOrder(order);
	}

	/// <summary>
	/// Once any delayed play has been started, this stops every coroutine on the component,
	/// cancelling all pending delayed plays.
	/// </summary>
	public void StopSound ()
	{
		if ( m_SndMgr != null )
		{
			m_SndMgr.StopSound(false);
		}
		if ( m_delay != null )
		{
			StopAllCoroutines();
		}
	}
	
	public void StopMusic()
	{
		if ( m_SndMgr != null )
		{
			m_SndMgr.RemoveMusic();
		}
	}
	
	/// <summary>
	/// Sets the manager's global music or effect volume.
	/// </summary>
	public void setVolume ( float value, bool isBGM )
	{
		if (isBGM)
		{
			m_SndMgr.SetMusicVolume(value);
		}
		else
		{
			m_SndMgr.SetSoundVolume(value);
		}
	}
}
