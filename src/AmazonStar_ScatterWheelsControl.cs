/*
 * Coordinates the scatter reels. Start gives each reel its fake wheel from ScatterFakeWheel by
 * index. ScatterWheelsIn shows the group, tweens the main game and the reels in, starts every reel
 * spinning and finally sets m_IsScatterDown. Every reel's key frame callback reads the shared
 * flags m_bIsGetResult, m_IsScatterDown, m_bIsPreWin and m_bIsWin to decide when to land, and they
 * are cleared together when the reels leave. Each reel reports stopping through
 * WhenWheelAnimeStop, which lights glows and fires swc_WhenAllWheelsStop once all have stopped.
 * m_wheels and m_SymbolEffectGameObj are indexed in parallel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmazonStar_ScatterWheelsControl : MonoBehaviour 
{
	public GameObject m_Group;
	public AmazonStar_GameManager m_GameManager;

	public GameObject[] m_wheels;
	/// <summary>
	/// Fast pre-win steps the last reel takes after its normal countdown; each reel copies this
	/// value on PlayWithNostop.
	/// </summary>
	public int m_RunTimeInPreWin = 10;

	public GameObject[] m_SymbolEffectGameObj;

	public TweenPosition m_tweenPosOfAllMainGame;
	public TweenPosition m_whellsTweenPosition;
	public TweenScale m_wheelsTweenScale;
	/// <summary>
	/// Seconds ScatterWheelsIn waits after activating the group before the main game tween starts.
	/// </summary>
	public float m_delayOfScatterIn;

	public bool m_bIsGetResult;
	public bool m_IsScatterDown;
	public bool m_bIsPreWin;
	public bool m_bIsWin;

	public delegate void swcCallback();
	public swcCallback swc_WhenAllWheelsStop;

	// Use this for initialization
	void Start () 
	{
		m_whellsTweenPosition.from = new Vector2(0.0f, 500.0f);
		m_whellsTweenPosition.to = new Vector2(0.0f, 0.0f);
		m_whellsTweenPosition.ResetToBeginning();

		for (int indexOfWheels = 0; indexOfWheels < m_wheels.Length; indexOfWheels++)
		{
			m_wheels[indexOfWheels].GetComponent<AmazonStar_ScatterSymbolControl>().SetFakeWheel( AmazonStar_Define.ScatterFakeWheel[indexOfWheels] );
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Waits m_delayOfScatterIn, plays the main game tween for 2 s, starts the reels, scales them
	/// from 1 to 1.2 and drops them from y 500 to 0. After the drop it restores scale and main game
	/// position. Only AfterScatterWheelsIn sets m_IsScatterDown, so the reels spin blurred until
	/// this coroutine ends.
	/// </summary>
	public IEnumerator ScatterWheelsIn()
	{
		m_Group.SetActive(true);

		yield return new WaitForSeconds(m_delayOfScatterIn);

		m_tweenPosOfAllMainGame.ResetToBeginning();
		m_tweenPosOfAllMainGame.enabled = true;

		yield return new WaitForSeconds(2.0f);

		PlayNoStop();

		m_wheelsTweenScale.from = new Vector2(1.0f, 1.0f);
		m_wheelsTweenScale.to = new Vector2(1.2f, 1.2f);
		m_wheelsTweenScale.ResetToBeginning();
		m_wheelsTweenScale.enabled =true;

		m_whellsTweenPosition.from = new Vector2(0.0f, 500.0f);
		m_whellsTweenPosition.to = new Vector2(0.0f, 0.0f);
		m_whellsTweenPosition.ResetToBeginning();
		m_whellsTweenPosition.enabled =true;
		yield return new WaitForSeconds(m_whellsTweenPosition.duration);

		m_GameManager.GlobalResource.SoundManager.Play(m_GameManager.GlobalResource.SoundManager._scatterIntoFreeOrBouns);
		m_whellsTweenPosition.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		m_tweenPosOfAllMainGame.ResetToBeginning();
		m_tweenPosOfAllMainGame.enabled = false;
		m_tweenPosOfAllMainGame.transform.localPosition = Vector3.zero;

		AfterScatterWheelsIn();
	}

	/// <summary>
	/// Raises the reels from y 0 back to 500 and hides glows; after the tween it stops the sun
	/// effect, hides the group and clears the shared flags.
	/// </summary>
	public IEnumerator ScatterWheelsOut(float waitSecs)
	{
		yield return new WaitForSeconds(waitSecs);

		m_GameManager.GlobalResource.SoundManager.Play(m_GameManager.GlobalResource.SoundManager._scatterWheelsLeave);

		m_whellsTweenPosition.from = new Vector2(0.0f, 0.0f);
		m_whellsTweenPosition.to = new Vector2(0.0f, 500.0f);
		m_whellsTweenPosition.ResetToBeginning();
		m_whellsTweenPosition.enabled =true;

		HideAllSymbolGlowEffect();

		yield return new WaitForSeconds(m_whellsTweenPosition.duration);

		m_GameManager.wheelsControl.m_SunSymbolAnimeControl.StopEffect();
		m_Group.SetActive(false);
		AfterScatterWheelsOut();
	}

	/// <summary>
	/// Does the same cleanup without sound or tween: the reels jump straight to y 500 and the group
	/// stays active.
	/// </summary>
	public IEnumerator ScatterWheelsOutASAP(float waitSecs)
	{
		yield return new WaitForSeconds(waitSecs);

		HideAllSymbolGlowEffect();
		m_whellsTweenPosition.transform.localPosition = new Vector2(0.0f, 500.0f);
		AfterScatterWheelsOut();
	}

	/// <summary>
	/// With m_IsScatterDown and m_bIsGetResult cleared, reels on the next spin ignore their
	/// countdowns until both are set again.
	/// </summary>
	void AfterScatterWheelsOut()
	{
		m_bIsGetResult = false;
		m_IsScatterDown = false;
		m_bIsPreWin = false;
		m_bIsWin = false;
	}

	void AfterScatterWheelsIn()
	{
		AudioClip normalSound = m_GameManager.GlobalResource.SoundManager._scatterWheelsSpining;
		m_GameManager.GlobalResource.SoundManager.Play(normalSound);
		m_IsScatterDown = true;
	}

	/// <summary>
	/// Checks both indices, then shows the symbol's default sprite from the atlas its turn
	/// animation uses and records the symbol and its animation on the reel.
	/// </summary>
	public void SetSymbol(int indexOfWheel, int indexOfSymbol)
	{
		if (indexOfWheel >= 0 && indexOfWheel < m_wheels.Length && indexOfSymbol >= 0 && indexOfSymbol < AmazonStar_Define.ScatterGame_SymbolInfo.Length)
		{
			int indexOfAtlas = AmazonStar_Define.ScatterGame_SymbolInfo[indexOfSymbol].m_AnimeTrun.m_indexOfAtlasOfAnime;
			m_wheels[indexOfWheel].GetComponent<UISprite>().atlas = m_GameManager.GlobalResource.m_atlasOfSymbol[indexOfAtlas];
			m_wheels[indexOfWheel].GetComponent<UISprite>().spriteName = AmazonStar_Define.DIC_DEFAULT_SPRITE_NAME[indexOfAtlas];
			m_wheels[indexOfWheel].GetComponent<UISprite>().MakePixelPerfect();

			m_wheels[indexOfWheel].GetComponent<AmazonStar_ScatterSymbolControl>().m_symbolOfNow = AmazonStar_Define.ScatterGame_SymbolInfo[indexOfSymbol];
			m_wheels[indexOfWheel].GetComponent<AmazonStar_ScatterSymbolControl>().m_animeOfPlaying = AmazonStar_Define.ScatterGame_SymbolInfo[indexOfSymbol].m_AnimeTrun;
		}
		else
		{
			Debug.LogError("SetSymbol ERROR!!!!");
		}
	}

	/// <summary>
	/// Runs on every reel's stop callback and recounts states rather than keeping a counter.
	/// Example with three reels in pre-win: after two stop the count is 2, equal to 3 - 1, so glows
	/// 0 and 2 light while the remaining reel still spins fast.
	/// </summary>
	void WhenWheelAnimeStop()
	{
		int countOfWheelStop = 0;

		for (int indexOfWheel = 0; indexOfWheel < m_wheels.Length; indexOfWheel++)
		{
			if (m_wheels[indexOfWheel].GetComponent<AmazonStar_ScatterSymbolControl>().wheelState == AmazonStar_Define.WheelState.WHEEL_STATE_STOP)
			{
				countOfWheelStop++;
			}
		}

		if (countOfWheelStop == m_wheels.Length - 1 && m_bIsPreWin == true)
		{
			ShowSymbolGlowEffect(0);
			ShowSymbolGlowEffect(2);
		}

		// Every wheel is stopped: glow and animate the winners only if the next game state is not
		// the main game, then stop the loop sound and notify.
		if (countOfWheelStop == m_wheels.Length)
		{
			if (AmazonStar_GameData.m_MainGameSpin.m_iNextGameState != (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
			{
				ShowSymbolGlowEffect(1);
			
				for (int indexWheel = 0; indexWheel < m_wheels.Length; indexWheel++)
				{
					ShowSymbolAnimeEffect(indexWheel);
				}
			}

			// Stopping sound here ends the spinning sound that AfterScatterWheelsIn started.
			m_GameManager.GlobalResource.SoundManager.StopSound();

			if (swc_WhenAllWheelsStop != null)
			{
				swc_WhenAllWheelsStop();
			}
		}
	}

	/// <summary>
	/// Resets colours and glows, then starts each reel and assigns its stop callback; plain
	/// assignment replaces any earlier handler, so WhenWheelAnimeStop is never registered twice.
	/// </summary>
	public void PlayNoStop()
	{
		HideAllLineEffect(Color.white);

		for (int indexOfWheel = 0; indexOfWheel < m_wheels.Length; indexOfWheel++)
		{
			m_wheels[indexOfWheel].GetComponent<AmazonStar_ScatterSymbolControl>().PlayWithNostop();
			m_wheels[indexOfWheel].GetComponent<AmazonStar_ScatterSymbolControl>().dg_WhenWheelStop = WhenWheelAnimeStop;
			m_wheels[indexOfWheel].GetComponent<UISprite>().color = Color.white;
		}
	}

	void HideAllLineEffect(Color symbolColor)
	{
		for (int indexOfSymbol = 0; indexOfSymbol < m_wheels.Length; indexOfSymbol++)
		{
			m_wheels[indexOfSymbol].GetComponent<UISprite>().color = symbolColor;
			m_SymbolEffectGameObj[indexOfSymbol].SetActive(false);
		}
	}

	public void ShowSymbolGlowEffect(int symbolIndex)
	{
		m_wheels[symbolIndex].GetComponent<UISprite>().color = Color.white;

		m_SymbolEffectGameObj[symbolIndex].SetActive(true);
		// Restarts the glow animation from its first frame on each call.
		m_SymbolEffectGameObj[symbolIndex].GetComponent<iG_UISpriteAnimation>().ResetToBeginning(false);
		m_SymbolEffectGameObj[symbolIndex].GetComponent<iG_UISpriteAnimation>().Play(null);
	}

	/// <summary>
	/// Symbols without a normal animation are skipped; the others loop it without an end callback.
	/// </summary>
	public void ShowSymbolAnimeEffect(int symbolIndex)
	{
		AmazonStar_ScatterSymbolControl wheelAndSymbol = m_wheels[symbolIndex].GetComponent<AmazonStar_ScatterSymbolControl>();

		if (wheelAndSymbol.m_symbolOfNow.m_AnimeNormal == null)
		{
			return;
		}

		wheelAndSymbol.PlaySymbolAnime(true ,wheelAndSymbol.m_symbolOfNow.m_AnimeNormal);
	}

	/// <summary>
	/// Besides hiding every glow, any reel whose symbol has a normal animation is stopped and its
	/// static sprite restored through SetSymbol.
	/// </summary>
	public void HideAllSymbolGlowEffect()
	{
		for (int indexOfSymbol = 0; indexOfSymbol < m_wheels.Length; indexOfSymbol++)
		{
			m_SymbolEffectGameObj[indexOfSymbol].SetActive(false);
			m_SymbolEffectGameObj[indexOfSymbol].GetComponent<iG_UISpriteAnimation>().ResetToBeginning(false);
			m_SymbolEffectGameObj[indexOfSymbol].GetComponent<iG_UISpriteAnimation>().Pause();

			AmazonStar_ScatterSymbolControl wheelAndSymbol = m_wheels[indexOfSymbol].GetComponent<AmazonStar_ScatterSymbolControl>();

			if (wheelAndSymbol.m_symbolOfNow.m_AnimeNormal != null)
			{
				wheelAndSymbol.StopAnime();
				SetSymbol(indexOfSymbol, wheelAndSymbol.m_symbolOfNow.m_SymbolID);
			}
		}
	}
}
