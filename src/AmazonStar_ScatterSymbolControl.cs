/*
 * Drives one scatter reel as a sprite animation. PlayWithNostop starts a looping spin, and each
 * key frame callback steps through the fake wheel list, showing each entry's blurred animation.
 * Once the owning wheels control reports both a result and that the reels have dropped in, a
 * countdown runs out. The last reel may then spin fast through a pre-win count, and after that the
 * result symbol's animation plays once. The end callback marks the reel stopped, plays a stop
 * sound and invokes dg_WhenWheelStop, which the wheels control uses to count stopped reels; for
 * the last reel this happens after a coroutine delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_ScatterSymbolControl : MonoBehaviour 
{
	public AmazonStar_ScatterWheelsControl wheelsControl;
	public bool isLastWheel;

	/// <summary>
	/// Key frames the reel keeps spinning once the result is known; copied into the countdown on
	/// each PlayWithNostop.
	/// </summary>
	public int m_iRunTimeBeforeStop;
	private int intOfNowRunTimeToStop;
	private int intOfNowRunTimeToStopWhenPreWin;
	/// <summary>
	/// Index into ScatterGame_SymbolInfo of the symbol the reel lands on, read only at the moment
	/// of landing.
	/// </summary>
	public int m_iIndexOfResultSymbol;

	public delegate void scCallback();
	public scCallback dg_WhenWheelStop;

	public List<int> m_fakeWheel;
	private int indexOfNowAnime;

	public AmazonStar_UISpriteAnimation m_spriteAnimeTool;
	public AmazonStar_AnimeInfo m_animeOfPlaying;

	private AmazonStar_SymbolInfo mSymbolOfNow;
	public AmazonStar_SymbolInfo m_symbolOfNow { get{ return mSymbolOfNow; } set{ mSymbolOfNow = value; } }

	public AmazonStar_Define.WheelState wheelState;


	void Awake() 
	{
		m_spriteAnimeTool = gameObject.GetComponent<AmazonStar_UISpriteAnimation>();
	}

	// Use this for initialization
	void Start () 
	{
		wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_STOP;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Runs on every key frame of the looping spin. Example with m_iRunTimeBeforeStop 3 and no
	/// pre-win, once both flags are set: calls one to three count down to 0, and the fourth
	/// switches to the result's turn animation, stops looping and asks for the end callback.
	/// </summary>
	void CallBackWhenRunKeyFrame(AmazonStar_UISpriteAnimation i_animeControl)
	{
		bool keepSpinning = true;

		// Wraps past the last entry of m_fakeWheel.
		if (indexOfNowAnime >= m_fakeWheel.Count)
		{
			indexOfNowAnime = 0;
		}

		AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.ScatterGame_SymbolInfo[ m_fakeWheel[indexOfNowAnime] ].m_AnimeTrunFuzzy;

		wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING_FUZZY;

		// Until both flags are true the reel loops blurred frames without consuming the countdown.
		if (wheelsControl.m_bIsGetResult == true && wheelsControl.m_IsScatterDown == true)
		{
			if (intOfNowRunTimeToStop <= 0)
			{
				if (isLastWheel == true && wheelsControl.m_bIsPreWin == true && intOfNowRunTimeToStopWhenPreWin > 0)
				{
					// The loop sound starts only on the first fast step, while the pre-win count
					// still equals its starting value; with 10 there are ten fast steps, and the
					// eleventh call lands.
					if (intOfNowRunTimeToStopWhenPreWin == wheelsControl.m_RunTimeInPreWin)
					{
						AudioClip loopSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinSpining;
						wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(loopSound, false, -1);
					}

					animeInfo = AmazonStar_Define.ScatterGame_SymbolInfo[ m_fakeWheel[indexOfNowAnime] ].m_AnimeTrunFuzzyFast;

					m_symbolOfNow = AmazonStar_Define.ScatterGame_SymbolInfo[ m_fakeWheel[indexOfNowAnime] ];
					wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING_FUZZY_FAST;
					intOfNowRunTimeToStopWhenPreWin--;
				}
				else
				{
					// Landing turns looping off and requests the end callback, so the result plays
					// once and then CallBackWhenAnimeEnd runs.
					keepSpinning = false;

					animeInfo = AmazonStar_Define.ScatterGame_SymbolInfo[ m_iIndexOfResultSymbol ].m_AnimeTrun;

					m_symbolOfNow = AmazonStar_Define.ScatterGame_SymbolInfo[ m_iIndexOfResultSymbol ];

					wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING;
				}
			}
			else
			{
				intOfNowRunTimeToStop--;
			}
		}

		// Starting at m_spFrame means PlaySymbolAnime resumes with JustPlay rather than resetting
		// whenever that frame is non-zero.
		PlaySymbolAnime(keepSpinning, animeInfo, keepSpinning == false, animeInfo.m_spFrame, 2);
		indexOfNowAnime++;

		if (keepSpinning == false)
		{
			// Resetting makes the next spin start from the first fake wheel entry.
			indexOfNowAnime = 0;
		}
	}

	void CallBackWhenAnimeEnd()
	{
		wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_STOP;

		// The last reel defers its stop callback to DelayAndPlaySound, so its stop sound and a
		// win-dependent pause come first.
		if (isLastWheel == true)
		{
			StartCoroutine(DelayAndPlaySound(0.0f, wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinStop, true));
		}
		else
		{
			AudioClip stopSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameWheelsStop;
			wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(stopSound);

			if (dg_WhenWheelStop != null)
			{
				dg_WhenWheelStop();
			}
		}
	}

	public void PlayWithNostop()
	{
		if (m_fakeWheel == null)
		{
			Debug.LogError(" m_fakeWheel Not Set!!! ");
		}

		// Both countdowns are rearmed here, so each spin starts with the full normal and pre-win
		// counts.
		intOfNowRunTimeToStop = m_iRunTimeBeforeStop;
		intOfNowRunTimeToStopWhenPreWin = wheelsControl.m_RunTimeInPreWin;

		PlaySymbolAnime(true, m_animeOfPlaying, false, 0, 2);
		wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING;
	}

	public void SetFakeWheel(List<int> list)
	{
		m_fakeWheel = list;
	}

	/// <summary>
	/// Pauses, then reconfigures the sprite tool with the atlas picked by the animation's atlas
	/// index; the end callback is passed only when requested. A start frame of 0 resets to the
	/// beginning, and any other frame just resumes play.
	/// </summary>
	public void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEnd = false, int startFrame = 0, int loopTime = 0)
	{
		m_spriteAnimeTool.Pause();
		m_animeOfPlaying = animeInfo;

		m_spriteAnimeTool.enabled = true;

		if (needCallBackWhenEnd == true)
		{
			m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime]
				,animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame,
				startFrame,
				0,
				CallBackWhenRunKeyFrame,
				CallBackWhenAnimeEnd);
		}
		else
		{
			m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime]
				,animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame,
				startFrame,
				0,
				CallBackWhenRunKeyFrame);
		}

		if (startFrame == 0)
		{
			m_spriteAnimeTool.ResetToBeginning(false, true);
		}
		else
		{
			m_spriteAnimeTool.JustPlay();
		}
	}

	public void StopAnime()
	{
		m_spriteAnimeTool.ResetToBeginning(false, true);
		m_spriteAnimeTool.Pause();
	}

	/// <summary>
	/// With needStopSound set, other sounds stop first. For the last reel's pre-win stop clip,
	/// matched by name, the stop callback follows after 0.5 s on a win or 1 s otherwise.
	/// </summary>
	IEnumerator DelayAndPlaySound(float delayTime, AudioClip sound, bool needStopSound = false)
	{
		yield return new WaitForSeconds(delayTime);

		if (needStopSound == true)
		{
			wheelsControl.m_GameManager.GlobalResource.SoundManager.StopSound();
		}

		wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(sound);

		if (isLastWheel == true && sound.name == wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinStop.name)
		{
			if (wheelsControl.m_bIsWin == true)
			{
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				yield return new WaitForSeconds(1.0f);
			}

			if (dg_WhenWheelStop != null)
			{
				dg_WhenWheelStop();
			}
		}
	}
}
