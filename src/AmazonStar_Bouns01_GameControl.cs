/*
 * Runs the first bonus stage, a row of totems that each hide a key or a ruby. Totems still
 * unselected glow one at a time. Each glow's end callback, AfterTotamAnimeDone, starts the glow on
 * the next unselected totem, so the glow passes round the row. When a pick's result arrives,
 * ShowEffect breaks the picked totem and GiftStartFadeIn reveals the gift, animates the win label
 * and updates the total. It then either opens the gate, fades the stage and loads bonus level 1,
 * or unlocks the buttons, which re-runs LevelBegin. The result list and the current-glow index are
 * shared by all of these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmazonStar_Bouns01_GameControl : AmazonStar_Bouns_GameControlTemplate 
{
	/// <summary>
	/// Totems in display order; the same index selects the matching entry in m_KeyObj, m_RubyObj,
	/// labelPos and the result list.
	/// </summary>
	public AmazonStar_Bouns01_TotamControl[]		m_bouns01_TotamControls;
	
	public GameObject[] 							m_KeyObj;
	public GameObject[] 							m_RubyObj;


    public AmazonStar_UISpriteAnimation             m_GateAnime;
	
	/// <summary>
	/// Win-label position for each totem index; there are four entries, so indexing by
	/// mIndexOfSelect only works for up to four totems.
	/// </summary>
	private static Vector2[] labelPos = new Vector2[4]{new Vector2(-303f, 117f),new Vector2(-100f, 169f),new Vector2(100f, 169f),new Vector2(303f, 117f)};
	
	/// <summary>
	/// Totem whose glow is currently playing; AfterTotamAnimeDone advances it cyclically and
	/// LockAllBtn sets it back to 0.
	/// </summary>
	private int 									mIndexOfNowAnimingTotam;
	
	/// <summary>
	/// Lets the BGM and the ruby reveal on already-opened totems happen only on the first
	/// LevelBegin after a reset.
	/// </summary>
	private bool									isFirstBeginDone		=	false;
	
	/// <summary>
	/// Set by ShowEffect and read at the end of GiftStartFadeIn to choose between opening the gate
	/// and unlocking buttons.
	/// </summary>
	private bool									goNextStage				=	false;

	void Awake () 
	{
		
		ResetListOfResult(false);
	}
	
	/// <summary>
	/// Builds a fresh list with one UNSELECT entry per totem when forced or when no list exists; an
	/// existing list is kept as it is. The glow-chain callback is re-hooked on every call either
	/// way. Example: three totems with forceReset true gives [UNSELECT, UNSELECT, UNSELECT].
	/// </summary>
	void ResetListOfResult(bool forceReset)
	{
		bool needSetToZero	=	false;
		
		if(m_listOfResultNow == null || forceReset == true )
		{
			m_listOfResultNow	=	new List<int>();
			needSetToZero		=	true;
		}
		
		if(m_listOfResultNow == null)
		{
			needSetToZero	=	true;
		}
		
		for( int i=0; i<m_bouns01_TotamControls.Length; i++ )
		{
			m_bouns01_TotamControls[i].bounsSCAnimeForSpLoop	 = new AmazonStar_Bouns_SymbolControlTemplate.bounsSCcallBack(AfterTotamAnimeDone);
			
			if(needSetToZero == true)
			{
				m_listOfResultNow.Add((int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT);
			}
		}
		
	}
	
	void Start () 
	{
		
	}
	
	
	public override void LevelBegin(bool needWaitTransform)
	{
		Debug.Log("Level 01 Begin !!!!!!!!!!!!!!!!!!!!!!!!");
		
		// Falls back to Awake's setup when the result list or the first totem's chain callback is
		// missing.
		if(m_listOfResultNow == null || m_bouns01_TotamControls[0].bounsSCAnimeForSpLoop == null)
		{
			Awake();
		}
		
		bool hasFirstUnopened	=	false;
		
		// The first unselected totem plays its glow and becomes current, and later unselected ones
		// are loaded paused at their first frame. Opened totems show the broken sprite. Example:
		// results [opened, U, U] leaves totem 1 glowing, totem 2 parked and totem 0 broken.
		for( int i=0; i<m_bouns01_TotamControls.Length; i++ )
		{
            AmazonStar_AnimeInfo totamGlow = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns01_Totem_GlowIndex + i];
			if( m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT )
			{	
				// needPlay false loads the glow paused; the callback flag makes its end run
				// AfterTotamAnimeDone once it is played.
				m_bouns01_TotamControls[i].PlaySymbolAnime(false, totamGlow, true, false);
				if(hasFirstUnopened == true)
				{
					m_bouns01_TotamControls[i].ChangeFrame( totamGlow.m_intOfMinOfAnimeFrame );
				}
				else
				{
					hasFirstUnopened	=	true;
					mIndexOfNowAnimingTotam	=	i;
					m_bouns01_TotamControls[i].JustPlaySymbolAnime();
				}
			}
			else
			{
                m_bouns01_TotamControls[i].gameObject.GetComponent<UISprite>().atlas = m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[0];
                m_bouns01_TotamControls[i].gameObject.GetComponent<UISprite>().spriteName = "TotemBroke";
				if(isFirstBeginDone == false)
				{
					m_RubyObj[i].GetComponent<UISprite>().alpha = 1;
				}
			}
			
			m_bouns01_TotamControls[i].gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}
		
		// Music starts only when no transition is pending and this is the first begin since the
		// last reset.
		if(needWaitTransform == false)
		{
			if(isFirstBeginDone == false)
				PlayBGM();
		}
		
		isFirstBeginDone = true;
		
		this.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Advances the index cyclically to the next unselected totem and plays its glow with the
	/// callback again, so the chain continues. Example: 4 totems, index 3, results [U, opened, U,
	/// U] wraps to 0 and plays totem 0. When every totem is opened nothing plays and the chain
	/// ends. Otherwise the while loop is sure to find an UNSELECT entry.
	/// </summary>
	void AfterTotamAnimeDone()
	{
		
		mIndexOfNowAnimingTotam++;
		if(mIndexOfNowAnimingTotam >= m_bouns01_TotamControls.Length )
		{
			mIndexOfNowAnimingTotam = 0;
		}
		
		bool	allOpened	= true;
		int i = 0;
		for( i=0; i<m_bouns01_TotamControls.Length; i++ )
		{
			if(m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
			{
				allOpened = false;
			}
		}
		
		if(allOpened == false)
		{
			while(true)
			{
				if(m_listOfResultNow[mIndexOfNowAnimingTotam] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
				{
                    AmazonStar_AnimeInfo    totamGlow   =   AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns01_Totem_GlowIndex + mIndexOfNowAnimingTotam];
					m_bouns01_TotamControls[mIndexOfNowAnimingTotam].PlaySymbolAnime(false, totamGlow, true);
                    break;
				}
				else
				{
					mIndexOfNowAnimingTotam++;
					if(mIndexOfNowAnimingTotam >= m_bouns01_TotamControls.Length )
					{
						mIndexOfNowAnimingTotam = 0;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Disables every totem button and rewinds the animation on unselected ones, so no glow
	/// callback keeps the chain going.
	/// </summary>
	public override void LockAllBtn()
	{
		for(int i=0;i<m_bouns01_TotamControls.Length; i++)
		{
			m_bouns01_TotamControls[i].gameObject.GetComponent<UIButton>().enabled = false;
			
			if(m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
			{
				m_bouns01_TotamControls[i].AnimeResetToBeginning(false);
			}
		}
		
		mIndexOfNowAnimingTotam = 0;
	}

    /// <summary>
    /// Re-enables only unselected totems. When the stage is active, it restarts the glow chain
    /// through LevelBegin from the first unselected totem.
    /// </summary>
    public override void UnLockAllBtn()
    {
		for(int i=0;i<m_bouns01_TotamControls.Length; i++)
		{
			if(m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
			{
				m_bouns01_TotamControls[i].gameObject.GetComponent<UIButton>().enabled = true;
			}
		}
		
		if(this.gameObject.active == true)
		{
            LevelBegin(false);
		}
    }
	
	public override void OnSymbolClick( int ID )
	{
		base.OnSymbolClick(ID);
		// Passes the click to the manager tagged as stage 0.
		m_bounsManager.OnSymbolClick( 0, ID );
		
		
	}

    public override void ShowEffect(bool nextStage, bool isGameOver, int winInThisSelect)
    {
		Debug.Log("m_bouns01_TotamControls : ShowEffect!!!!!!!!!!!!!!!!");
		goNextStage	=	nextStage;
		// The break animation runs without the chain callback, so the picked totem stops the glow
		// chain.
		AmazonStar_AnimeInfo	totamWinGift	=	AmazonStar_Define.BounsGame_SymbolAnime[ AmazonStar_Define.bouns01_Totem_BrokeIndex + mIndexOfSelect ];
		m_bouns01_TotamControls[mIndexOfSelect].PlaySymbolAnime(false, totamWinGift, false);
		
		if(nextStage == true)
		{

			StartCoroutine(GiftStartFadeIn(m_KeyObj[mIndexOfSelect], winInThisSelect));
		}
        else
		{
            // Swapping in the next results before the reveal means the UnLockAllBtn and LevelBegin
            // at the end of the coroutine read the updated list.
            m_listOfResultNow   =   m_listOfResultNext;
            StartCoroutine(GiftStartFadeIn(m_RubyObj[mIndexOfSelect], winInThisSelect));
			
		}
    }
	
    /// <summary>
    /// Runs the reveal in steps: wait 1 s, fade in the gift, then show and fade in the win label
    /// with a sound. Next it slides and fades out the label, then refreshes the totals. Each wait
    /// uses the tween's own duration, so one step finishes before the next begins.
    /// </summary>
    IEnumerator GiftStartFadeIn(GameObject obj, int winInThisSelect)
    {
		yield return new WaitForSeconds( 1f );
		
		TweenAlpha		ta				=	obj.GetComponent<TweenAlpha>();
		ta.enabled	=	true;

		yield return new WaitForSeconds(ta.duration);
		
		
		m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = labelPos[mIndexOfSelect];
		m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text 	= winInThisSelect.ToString();
		
		ta	=	m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
		ta.from 	= 0;
		ta.to		= 1;
		ta.ResetToBeginning();
		ta.enabled	=	true;
		
		
		AudioClip sound;
		// The sound is chosen from the gift object's name prefix: key objects get the key sound,
		// everything else the reward sound.
		if(obj.name.StartsWith("Sprite_Key"))
		{
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsShowKey; 
		}
		else
		{
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGetReward; 
		}
		m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
		PlaySound(sound);
		
		
		yield return new WaitForSeconds(ta.duration);
		
		
		TweenPosition   tp	= 	m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();
		// The slide starts from where the label was just placed; its destination comes from the
		// component as configured.
		tp.from		= m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
		tp.ResetToBeginning();
		tp.enabled  =	true;
		
		ta.from 	= 1;
		ta.to		= 0;
		ta.ResetToBeginning();
		ta.enabled	=	true;
		
		
		sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove; 
		PlaySound(sound);
		
		yield return new WaitForSeconds(tp.duration);
		  
		m_bounsManager.m_GameManager.UpdateReghtNow();

		sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd; 
		PlaySound(sound);
		
		m_bounsManager.ShowTotalWin();

        if (goNextStage == true)
		{
			OpenGate();
		}
		else
		{
			UnLockAllBtn();
		}

    }
	
    /// <summary>
    /// Gate animation end calls AfterOpenGate, which fades the stage out and then loads the next
    /// level.
    /// </summary>
    void OpenGate()
    {
        
		m_GateAnime.enabled = true;
		m_GateAnime.Play(AfterOpenGate);
		
		
		
		AudioClip sound;

        sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsOpenGate; 
		
		m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
		PlaySound(sound);
		
    }

    void AfterOpenGate()
    {
		StartCoroutine(StageFadeOut());
    }
	
	IEnumerator StageFadeOut()
	{
		TweenAlpha	ta	=	GetComponent<TweenAlpha>();
		ta.from		=	1.0f;
		ta.to		=	0.0f;
		ta.ResetToBeginning();
		ta.enabled	=	true;
		
		yield return new WaitForSeconds(ta.duration);
		
        GoNextStage();
		
	}
	
	
	public override void GoNextStage()
    {
        Debug.Log("GoNextStage !!!");

        m_bounsManager.LoadBounsLevel(1, false);
    }
	
	/// <summary>
	/// Restores the initial stage: all totems unselected, flags cleared, key and ruby tweens
	/// rewound, and the gate and stage alpha reset. The loop reads m_RubyObj by m_KeyObj's length,
	/// so both arrays need the same size. The object is deactivated before UnLockAllBtn, so buttons
	/// are enabled without LevelBegin running.
	/// </summary>
	public override void ResetStage()
	{
		base.ResetStage();
		
		ResetListOfResult(true);
		
		goNextStage	=	false;
		isFirstBeginDone	=	false;
		
		for(int i=0; i<m_KeyObj.Length; i++)
		{
			m_KeyObj[i].GetComponent<TweenAlpha>().ResetToBeginning();
			m_RubyObj[i].GetComponent<TweenAlpha>().ResetToBeginning();
		}
		gameObject.SetActive(false);
		
		m_GateAnime.RebuildSpriteList();
		m_GateAnime.ResetToBeginning(false, false);
		m_GateAnime.ChangeSprite(0);
		GetComponent<TweenAlpha>().ResetToBeginning();
		UnLockAllBtn();
	}
	
	public override void PlayBGM()
	{
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_BOUNS, 0);
	}
	
}
