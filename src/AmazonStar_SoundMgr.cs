/*
 * Wraps the igamingslib SoundManager singleton. Play routes a clip to the sound or music channel
 * and optionally sets that channel's volume, PlayBGM picks the background clip for a game type,
 * and StopSound and StopMusic halt playback. Symbol animation sounds are throttled with one flag
 * per symbol: PlaySymbolAnimeSound plays a clip only when its flag is clear and then sets it, and
 * ChangeSoundFlag clears it a second later. Start disables the component, which only stops Unity
 * from calling Update.
 */
using UnityEngine;
using System.Collections;
using igamingslib;

public class AmazonStar_SoundMgr : MonoBehaviour 
{
	public enum GameType
	{
		GAME_TYPE_NONE = 0,
		GAME_TYPE_MAIN,
		GAME_TYPE_FREE,
		GAME_TYPE_BOUNS
	}

	/// <summary>
	/// Music volume that PlayBGM applies on every call.
	/// </summary>
	public readonly float DEF_BGM_VOLUME = 0.5f;
	public AudioClip _sysPressBetPerLine;
	public AudioClip _sysAutoPlaySwitch;
	public AudioClip _sysErrorSound;
	public AudioClip _sysInfoPageShow;

	public AudioClip _winRank_YouWin;
	public AudioClip _winRank_BigWin;
	public AudioClip _winRank_MegaWin;

	public AudioClip _mainGameBGM;
	public AudioClip[] _mainGameWheelsSpining;
	public AudioClip _mainGameWheelsStop;
	public AudioClip _mainGameLastWheelPreWinSpining;
	public AudioClip _mainGameLastWheelPreWinStop;
	public AudioClip _mainGameLastWheelPreWinHitWin;
	public AudioClip _mainGameRunLineEffect;
	public AudioClip[] _mainGameLineEffect;
	public AudioClip _mainGameAllOfKind;
	public AudioClip[] _mainGameSymbolAnime;
	public AudioClip _mainGameSymbolAnime_Frog;
	public AudioClip _mainGameSymbolAnime_Monkey;
	public AudioClip _mainGameSymbolAnime_Alligator;
	public AudioClip _mainGameSymbolAnime_Leopard;
	public AudioClip _mainGameSymbolAnime_Python;
	public AudioClip _mainGameSymbolAnime_Eagle;
	public AudioClip _mainGameSymbolAnime_Wizard;

	public AudioClip _scatterSymbolAnime_Sun;
	public AudioClip _scatterGetSunSymbol;
	public AudioClip _scatterIntoScatter;
	public AudioClip _scatterWheelsSpining;
	public AudioClip _scatterWheelsLeave;
	public AudioClip _scatterWheelsFail;
	public AudioClip _scatterIntoFreeOrBouns;
	public AudioClip _scatterIntoFreeGameTextSound;
	public AudioClip _scatterIntoBounsGameTextSound;

	public AudioClip _freeGameBGM;
	public AudioClip _bigWinNumberRun;
	public AudioClip _bigWinNumberRunLast;

	public AudioClip[] _bounsGameBGM;
	public AudioClip _bouns01TotamGlow;
	public AudioClip _bouns01TotamBreak;
	public AudioClip _bouns02StatueOpenMonth;
	public AudioClip _bounsGetReward;
	public AudioClip _bounsShowKey;
	public AudioClip _bounsAllPass;
	public AudioClip _bounsOpenGate;
	public AudioClip _bounsGameOver;
	public AudioClip _bouns03SpiltMoney;
	public AudioClip _bouns03BigSun;
	public AudioClip _bounsNumberMove;
	public AudioClip _bounsNumberAdd;
	public AudioClip _bounsShowGoldMontain;

	IEnumerator m_delay;
	public AudioClip m_clipBgm;

	long m_lSetWaitTime;
	float m_fWaitTime = 0;


	/// <summary>
	/// Per-symbol busy flags 1 to 7, in the order frog, monkey, alligator, leopard, python, eagle,
	/// wizard, matched by clip name below.
	/// </summary>
	public bool m_isSymbol_1_SoundPlaing = false;
	public bool m_isSymbol_2_SoundPlaing = false;
	public bool m_isSymbol_3_SoundPlaing = false;
	public bool m_isSymbol_4_SoundPlaing = false;
	public bool m_isSymbol_5_SoundPlaing = false;
	public bool m_isSymbol_6_SoundPlaing = false;

	public bool m_isSymbol_7_SoundPlaing = false;
	// Use this for initialization
	void Start () 
	{
		this.enabled = false;
	}

	void OnDestroy()
	{
		if(m_delay != null )
		{
			StopCoroutine( m_delay );
			m_delay = null;
		}
	}
	
	/// <summary>
	/// Does nothing for a null clip or a missing SoundManager; a negative volume leaves the channel
	/// volume as it is.
	/// </summary>
	public void Play(AudioClip clip, bool isBGM = false, float volume = -1)
	{
		if (clip != null && SoundManager.Instance() != null)
		{
			if (isBGM == false)
			{
				SoundManager.Instance().PlaySound(clip);
			}
			else
			{
				SoundManager.Instance().PlayMusic(clip);
			}

			if (volume >= 0)
			{
				setVolume(volume, isBGM);
			}
		}
	}

	/// <summary>
	/// Halts sound effects but not music, which StopMusic handles separately.
	/// </summary>
	public void StopSound()
	{
		Debug.Log(" ====== Stop Sound");

		if (SoundManager.Instance() != null)
		{
			SoundManager.Instance().StopSound(false);
		}

		if (m_delay != null)
		{
			StopCoroutine(m_delay);
		}

		StartCoroutine(ChangeSoundFlag());
	}

	public void StopMusic()
	{
		Debug.Log(" ====== Stop Music ");

		if (SoundManager.Instance() != null)
		{
			SoundManager.Instance().RemoveMusic();
		}
	}

	/// <summary>
	/// An unrecognised type, or a bonus stage of -1 or past the end of the array, keeps the
	/// previous m_clipBgm and plays it again. Example: bonus with stage 1 and three clips plays
	/// _bounsGameBGM[1].
	/// </summary>
	public void PlayBGM(GameType gameType, int stage = -1)
	{
		Debug.Log(" ====== Play BGM :" + gameType);

		if (gameType == GameType.GAME_TYPE_MAIN)
		{
			m_clipBgm = _mainGameBGM;
		}
		else if (gameType == GameType.GAME_TYPE_FREE)
		{
			m_clipBgm = _freeGameBGM;
		}
		else if (gameType == GameType.GAME_TYPE_BOUNS && stage != -1 && stage < _bounsGameBGM.Length)
		{
			m_clipBgm = _bounsGameBGM[stage];
		}


		Play(m_clipBgm, true, DEF_BGM_VOLUME);
	}

	public void setVolume(float value, bool isBGM)
	{
		if (isBGM)
		{
			SoundManager.Instance().SetMusicVolume(value);
		}
		else
		{
            SoundManager.Instance().SetSoundVolume(value);
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// A clip plays only if its name matches a symbol's clip and indexShouldPlay equals that
	/// symbol's m_SymbolID in SlotGame_SymbolInfo, and only while that symbol's flag is clear.
	/// Example: the frog clip requested twice within 1 s plays once.
	/// </summary>
	public void PlaySymbolAnimeSound(AudioClip sound, int indexShouldPlay)
	{
		bool needPlaySound = false;

		if (sound.name == _mainGameSymbolAnime_Frog.name && indexShouldPlay == AmazonStar_Define.SlotGame_SymbolInfo[0].m_SymbolID)
		{
			if (m_isSymbol_1_SoundPlaing == false)
			{
				needPlaySound = true;
				m_isSymbol_1_SoundPlaing = true;
			}
		}
		else if (sound.name == _mainGameSymbolAnime_Monkey.name && indexShouldPlay == AmazonStar_Define.SlotGame_SymbolInfo[1].m_SymbolID)
		{
			if (m_isSymbol_2_SoundPlaing == false)
			{
				needPlaySound = true;
				m_isSymbol_2_SoundPlaing = true;
			}
		}
		else if (sound.name == _mainGameSymbolAnime_Alligator.name && indexShouldPlay == AmazonStar_Define.SlotGame_SymbolInfo[2].m_SymbolID)
		{
			if (m_isSymbol_3_SoundPlaing == false)
			{
				needPlaySound = true;
				m_isSymbol_3_SoundPlaing = true;
			}
		}
		else if (sound.name == _mainGameSymbolAnime_Leopard.name && indexShouldPlay == AmazonStar_Define.SlotGame_SymbolInfo[3].m_SymbolID)
		{
			if (m_isSymbol_4_SoundPlaing == false)
			{
				needPlaySound = true;
				m_isSymbol_4_SoundPlaing = true;
			}
		}
		else if (sound.name == _mainGameSymbolAnime_Python.name && indexShouldPlay == AmazonStar_Define.SlotGame_SymbolInfo[4].m_SymbolID)
		{
			if (m_isSymbol_5_SoundPlaing == false)
			{
				needPlaySound = true;
				m_isSymbol_5_SoundPlaing = true;
			}
		}
		else if (sound.name == _mainGameSymbolAnime_Eagle.name && indexShouldPlay == AmazonStar_Define.SlotGame_SymbolInfo[5].m_SymbolID)
		{
			if (m_isSymbol_6_SoundPlaing == false)
			{
				needPlaySound = true;
				m_isSymbol_6_SoundPlaing = true;
			}
		}

		if (needPlaySound == true)
		{
			Play(sound);

			// The flag set above is cleared after the 1 s wait in ChangeSoundFlag.
			StartCoroutine(ChangeSoundFlag(sound));
		}
	}

	/// <summary>
	/// With changeImmat set, all seven flags are cleared after a zero-second wait; otherwise it
	/// waits 1 s. After either wait, the flag that matches the given clip's name is cleared.
	/// </summary>
	IEnumerator ChangeSoundFlag(AudioClip sound = null, bool changeImmat = false)
	{
		if (changeImmat == true)
		{
			yield return new WaitForSeconds(0.0f);
			m_isSymbol_1_SoundPlaing = false;
			m_isSymbol_2_SoundPlaing = false;
			m_isSymbol_3_SoundPlaing = false;
			m_isSymbol_4_SoundPlaing = false;
			m_isSymbol_5_SoundPlaing = false;
			m_isSymbol_6_SoundPlaing = false;
			m_isSymbol_7_SoundPlaing = false;
		}
		else
		{
			yield return new WaitForSeconds(1.0f);
		}

		if (sound != null)
		{
			if (sound.name == _mainGameSymbolAnime_Frog.name)
			{
				m_isSymbol_1_SoundPlaing = false;
			}
			else if (sound.name == _mainGameSymbolAnime_Monkey.name)
			{
				m_isSymbol_2_SoundPlaing = false;
			}
			else if (sound.name == _mainGameSymbolAnime_Alligator.name)
			{
				m_isSymbol_3_SoundPlaing = false;
			}
			else if (sound.name == _mainGameSymbolAnime_Leopard.name)
			{
				m_isSymbol_4_SoundPlaing = false;
			}
			else if (sound.name == _mainGameSymbolAnime_Python.name)
			{
				m_isSymbol_5_SoundPlaing = false;
			}
			else if (sound.name == _mainGameSymbolAnime_Eagle.name)
			{
				m_isSymbol_6_SoundPlaing = false;
			}
			else if (sound.name == _mainGameSymbolAnime_Wizard.name)
			{
				m_isSymbol_7_SoundPlaing = false;
			}
		}
	}
}
