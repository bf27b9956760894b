/*
 * Drives the slot reels' spin start and win presentation. Win lines are indexes into
 * AmazonStar_Define.LineInfo, whose iLineSymbol entries index m_wheels and m_SymbolEffectGameObj.
 * BeginRunLine shows one line at a time: a particle travels from start to middle to end,
 * coroutines call back into RunWinLine, and after the last line every winning line and symbol
 * effect lights up. BeginShowWinLine instead flashes each line for about a third of a second
 * before lighting all symbol effects. PlayNoStop starts the spin and registers WhenWheelAnimeStop,
 * which fires wc_WhenAllWheelsStop 0.3 s after every wheel has stopped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AmazonStar_WheelsControl : MonoBehaviour {
	
	
	public AmazonStar_GameManager			m_GameManager;
	
	public GameObject[]				m_wheels;
	
	/// <summary>
	/// Indexed by win-line ID, not by position in the win list.
	/// </summary>
	public GameObject[]				m_Line;
	
	
	public GameObject[]				m_SymbolEffectGameObj;
	
	public List<int> m_winLineIndexArray { get { return mWinLineIndexArray; }set{mWinLineIndexArray=value;} }	
	
	private List<int>		mWinLineIndexArray	=	new List<int>() {};
	
	
	public GameObject						m_gLineEffPartice;

    public ParticleSystem               m_ParticleSystem;
    public ParticleSystem               m_ParticleSystemWhite;
    
    /// <summary>
    /// Position in mWinLineIndexArray, -1 when idle; RunWinLine and ShowWinLine pre-increment it,
    /// so both sequences share this cursor and must not run together.
    /// </summary>
    private int                         mLineIdRunNow   =   -1;
	public int							m_RunTimeInPreWin	=	10;
	
	/// <summary>
	/// Spin counter that selects the spinning-sound variant; cycles through 0..150.
	/// </summary>
	private	int			mCountOfSpiningSound	=	0;
    public AmazonStar_SunSymbolAnimeControl m_SunSymbolAnimeControl;
	
	/// <summary>
	/// Highest symbol ID found on the winning lines, or -1; HideSymbolEffect resets it.
	/// </summary>
	public int							m_indexOfSymbolSoundShouldPlay	=	-1;
	
	public bool			m_bIsGetResult	=	false;
	
	public bool 		m_bIsPreWin		=	false;
	
	/// <summary>
	/// Seconds for each half of the particle's path.
	/// </summary>
	public float		m_LineEffectSpeed	=	0.25f;
	
	public delegate void wcCallback();
    public delegate void wcCallback1(int indexOfWinLine);

	public wcCallback wc_WhenRunEffectStop;
    public wcCallback wc_WhenShowEffectStop;
    public wcCallback wc_WhenAllWheelsStop;

    public AmazonStar_BigWinControl.bwCallBack wc_WhenBigWinNumberRunEnd;

    public wcCallback1 wc_WhenRunEffectSwitchNext;
    public wcCallback1 wc_WhenShowEffectSwitchNext;
	
	/// <summary>
	/// Gives wheel i the strip FakeWheel[i], so FakeWheel needs at least as many entries as there
	/// are wheels.
	/// </summary>
	void Start () {
		for( int i=0; i<m_wheels.Length; i++ ){
		    m_wheels[i].GetComponent<AmazonStar_SymbolControl>().SetFakeWheel(AmazonStar_Define.FakeWheel[i]);
		}
	}
	
    void Update () 
	{
	}
	
	/// <summary>
	/// Both indexes are range-checked; otherwise it only logs. The atlas comes from the symbol's
	/// turn animation and the sprite name is that atlas's default. The symbol's fuzzy animation
	/// becomes the one to play.
	/// </summary>
	public void SetSymbol( int indexOfWheel, int indexOfSymbol )
	{
        if (indexOfWheel >= 0 && indexOfWheel < m_wheels.Length && indexOfSymbol >= 0 && indexOfSymbol < AmazonStar_Define.SlotGame_SymbolInfo.Length)
        {
            int indexOfAtlas = AmazonStar_Define.SlotGame_SymbolInfo[indexOfSymbol].m_AnimeTrun.m_indexOfAtlasOfAnime;

            m_wheels[indexOfWheel].GetComponent<UISprite>().atlas = m_GameManager.GlobalResource.m_atlasOfSymbol[indexOfAtlas];
            m_wheels[indexOfWheel].GetComponent<UISprite>().spriteName = AmazonStar_Define.DIC_DEFAULT_SPRITE_NAME[indexOfAtlas];
            m_wheels[indexOfWheel].GetComponent<UISprite>().MakePixelPerfect();
            m_wheels[indexOfWheel].GetComponent<AmazonStar_SymbolControl>().m_symbolOfNow = AmazonStar_Define.SlotGame_SymbolInfo[indexOfSymbol];
            m_wheels[indexOfWheel].GetComponent<AmazonStar_SymbolControl>().m_animeOfPlaying = AmazonStar_Define.SlotGame_SymbolInfo[indexOfSymbol].m_AnimeTrunFuzzy;
        }
        else
        {
            Debug.LogError("SetSymbol ERROR!!!!");
            
        }
	}
	
    /// <summary>
    /// Lights the line's symbols against the gray set by RunWinLine, colors the particle and tweens
    /// it from start to middle. The second half reads the line through
    /// mWinLineIndexArray[mLineIdRunNow], which names the same line while the cursor is unchanged.
    /// </summary>
    IEnumerator ParticeRunPathBeginToMiddle(int index)
    {

        for (int i = 0; i < AmazonStar_Define.LineInfo[index].iLineSymbol.Length; i++)
        {
            int wheelId = AmazonStar_Define.LineInfo[index].iLineSymbol[i];
            m_wheels[wheelId].GetComponent<UISprite>().color = Color.white;
        }

        m_ParticleSystem.startColor = AmazonStar_Define.LineInfo[index].effectColor;
        m_gLineEffPartice.transform.localPosition   =   AmazonStar_Define.LineInfo[index].vec2PointStart;

        m_ParticleSystem.Play();
        m_ParticleSystemWhite.Play();

        m_gLineEffPartice.SetActive(true);

        TweenPosition   tp  =   m_gLineEffPartice.GetComponent<TweenPosition>();
        tp.from     =   AmazonStar_Define.LineInfo[index].vec2PointStart;
        tp.to       =   AmazonStar_Define.LineInfo[index].vec2PointMiddle;

        tp.ResetToBeginning();
        tp.duration =   m_LineEffectSpeed;
        tp.enabled  =   true;

        yield return  new WaitForSeconds(m_LineEffectSpeed);

        StartCoroutine(ParticeRunPathMiddleToEnd());

    }

    IEnumerator ParticeRunPathMiddleToEnd()
    {
        TweenPosition tp            =   m_gLineEffPartice.GetComponent<TweenPosition>();
        tp.from                     =   AmazonStar_Define.LineInfo[ mWinLineIndexArray[mLineIdRunNow] ].vec2PointMiddle;
        tp.to                       =   AmazonStar_Define.LineInfo[ mWinLineIndexArray[mLineIdRunNow] ].vec2PointEnd;

        tp.ResetToBeginning();
        tp.duration                 =   m_LineEffectSpeed;
        tp.enabled                  =   true;

        yield return new WaitForSeconds(m_LineEffectSpeed);

        m_gLineEffPartice.SetActive(false);
        m_ParticleSystem.Stop();
        m_ParticleSystemWhite.Stop();

        // Short gap with no particle before the next line begins.
        yield return new WaitForSeconds(0.2f);
        
        RunWinLine();
    }

    void RunWinLine()
    {
        for (int i = 0; i < m_wheels.Length; i++)
        {
            m_wheels[i].GetComponent<UISprite>().color = Color.gray;
        }

        mLineIdRunNow++;

        if (mLineIdRunNow < mWinLineIndexArray.Count)
        {
            if (wc_WhenRunEffectSwitchNext != null)
            {
                wc_WhenRunEffectSwitchNext(mLineIdRunNow);
            }
            StartCoroutine(ParticeRunPathBeginToMiddle(mWinLineIndexArray[mLineIdRunNow]));
        }
        else
        {
            mLineIdRunNow = -1;

            Debug.Log("Run Effect END!!!!!");

            if (wc_WhenRunEffectStop != null)
            {
                wc_WhenRunEffectStop();
            }

            if (mWinLineIndexArray.Count > 0)
            {
			
                for( int i=0; i<mWinLineIndexArray.Count; i++)
                {
                    for (int j = 0; j < AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol.Length; j++)
                    {
                        int wheelId = AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol[j];
					
                        AmazonStar_SymbolControl    sc  =   m_wheels[wheelId].GetComponent<AmazonStar_SymbolControl>();

                        // Sun and wild are left out here. Example: symbols with IDs 2, 5 and a
                        // wild give 5.
                        if (sc.m_symbolOfNow.m_SymbolID > m_indexOfSymbolSoundShouldPlay && sc.m_symbolOfNow.m_SymbolID != (int)AmazonStar_Define.AmazonStar_SymbolID.M7_SUN && sc.m_symbolOfNow.m_SymbolID != (int)AmazonStar_Define.AmazonStar_SymbolID.M6_WILD)
                        {
                            m_indexOfSymbolSoundShouldPlay = sc.m_symbolOfNow.m_SymbolID;
                        }
                    }
                }
			
                for(int i=0; i<mWinLineIndexArray.Count; i++ ){
				
                    m_Line[ mWinLineIndexArray[i] ].SetActive(true);
                    for (int j = 0; j < AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol.Length; j++)
                    {
                        int wheelId = AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol[j];


                        ShowSymbolEffect(wheelId);
                    }
                }
            }else{
                for( int i=0; i<m_wheels.Length; i++ ){
                    m_wheels[i].GetComponent<UISprite>().color = Color.white;
                }
			
            }
        }
    }

    public void BeginRunLine()
    {
        mLineIdRunNow = -1;

        RunWinLine();
    }

    public void BeginShowWinLine()
    {

        mLineIdRunNow = -1;

        StartCoroutine(ShowWinLine());

    }
	
    /// <summary>
    /// Each step hides everything in gray, lights one line and its symbols, waits 0.3333 s and
    /// starts itself again. The final step recomputes the top symbol, leaving out only wild so sun
    /// counts here, and turns on symbol effects. Line objects stay hidden after that step's
    /// HideAllLineEffect.
    /// </summary>
    IEnumerator ShowWinLine()
    {
        // Passing false keeps sounds playing; every symbol is still reset through
        // HideSymbolEffect.
        HideAllLineEffect(Color.gray, false);

        mLineIdRunNow++;

        if (mLineIdRunNow < mWinLineIndexArray.Count)
        {
            if (wc_WhenShowEffectSwitchNext != null)
            {
                wc_WhenShowEffectSwitchNext(mLineIdRunNow);
            }


            int winLineID = mWinLineIndexArray[mLineIdRunNow];

             for (int i = 0; i < AmazonStar_Define.LineInfo[winLineID].iLineSymbol.Length; i++)
                {
                    int wheelId = AmazonStar_Define.LineInfo[winLineID].iLineSymbol[i];
                    m_wheels[wheelId].GetComponent<UISprite>().color = Color.white;
                }
            
                    m_Line[ winLineID ].SetActive(true);

            yield return new WaitForSeconds(0.3333f);

            StartCoroutine(ShowWinLine());
        }
        else
        {
            mLineIdRunNow = -1;

            Debug.Log("Show Effect END!!!!!");

            if (wc_WhenShowEffectStop != null)
            {
                wc_WhenShowEffectStop();
            }

            for (int i = 0; i < mWinLineIndexArray.Count; i++)
            {
                for (int j = 0; j < AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol.Length; j++)
                {
                    int symbolIndex = AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol[j];
					
                    AmazonStar_SymbolControl    sc  =   m_wheels[  symbolIndex].GetComponent<AmazonStar_SymbolControl>();

                    if (sc.m_symbolOfNow.m_SymbolID > m_indexOfSymbolSoundShouldPlay && sc.m_symbolOfNow.m_SymbolID != (int)AmazonStar_Define.AmazonStar_SymbolID.M6_WILD)
                    {
                        m_indexOfSymbolSoundShouldPlay = sc.m_symbolOfNow.m_SymbolID;
                    }

                   
                }
            }

            for (int i = 0; i < mWinLineIndexArray.Count; i++)
            {
                for (int j = 0; j < AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol.Length; j++)
                {
                    int symbolIndex = AmazonStar_Define.LineInfo[mWinLineIndexArray[i]].iLineSymbol[j];
                    ShowSymbolEffect(symbolIndex);
                }
            }
        }
    }
    
		
	/// <summary>
	/// Always whitens the wheel and restarts its circle effect. Wild starts the sun controller's
	/// effect, a sun symbol gets no further animation, and any other symbol loops its normal
	/// animation.
	/// </summary>
	public void ShowSymbolEffect( int symbolIndex ){
		
		m_wheels[symbolIndex].GetComponent<UISprite>().color = Color.white;

		m_SymbolEffectGameObj[symbolIndex].SetActive(true);
        m_SymbolEffectGameObj[symbolIndex].GetComponent<iG_UISpriteAnimation>().ResetToBeginning(false);
        m_SymbolEffectGameObj[symbolIndex].GetComponent<iG_UISpriteAnimation>().Play(null);
		
        AmazonStar_SymbolControl symbolControl = m_wheels[symbolIndex].GetComponent<AmazonStar_SymbolControl>();

        if (symbolControl.m_symbolOfNow.m_SymbolID == (int)AmazonStar_Define.AmazonStar_SymbolID.M6_WILD)
        {
            m_SunSymbolAnimeControl.StartEffect(false);
        }
        else if (symbolControl.m_symbolOfNow.m_SymbolID != (int)AmazonStar_Define.AmazonStar_SymbolID.M7_SUN)
        {
            symbolControl.PlaySymbolAnime(true, symbolControl.m_symbolOfNow.m_AnimeNormal, false, 0, 0, 10, true);
        }
	}
	
	/// <summary>
	/// A wild stops the sun effect; any other symbol is paused and re-set through SetSymbol, which
	/// puts back its static sprite.
	/// </summary>
	public void HideSymbolEffect( int symbolIndex, bool needStopSound ){
		
		if(needStopSound)
		{
			m_GameManager.GlobalResource.SoundManager.StopSound();		
		}
		
		HideCircleEffect(symbolIndex);
		
		AmazonStar_SymbolControl symbolControl = m_wheels[symbolIndex].GetComponent<AmazonStar_SymbolControl>();
		if(symbolControl.m_symbolOfNow.m_SymbolID == (int)AmazonStar_Define.AmazonStar_SymbolID.M6_WILD)
        {
            m_SunSymbolAnimeControl.StopEffect();
        }
		else
		{
			symbolControl.Pause();
            SetSymbol(symbolIndex, symbolControl.m_symbolOfNow.m_SymbolID);
		}
		
        // Runs for each hidden symbol, so HideAllLineEffect always leaves it at -1.
        m_indexOfSymbolSoundShouldPlay = -1;
	}

    public void HideCircleEffect(int symbolIndex)
    {
        m_SymbolEffectGameObj[symbolIndex].SetActive(false);
        m_SymbolEffectGameObj[symbolIndex].GetComponent<iG_UISpriteAnimation>().ResetToBeginning(false);
        m_SymbolEffectGameObj[symbolIndex].GetComponent<iG_UISpriteAnimation>().Pause();
    }
	
	public void HideAllLineEffect( Color symbolColor, bool needStopSound )
	{
		for( int i=0; i<m_Line.Length; i++ ){
			m_Line[i].SetActive(false);
		}

		for( int i=0; i<m_wheels.Length; i++ )
        {
			m_wheels[i].GetComponent<UISprite>().color = symbolColor;
		    HideSymbolEffect(i, needStopSound);
        }

	}
	
	/// <summary>
	/// Stores the caller's list reference itself and always returns true.
	/// </summary>
	public bool SetWinLineIndexArray( List<int> winLineIndexArray ){
		
		mWinLineIndexArray	=	winLineIndexArray;
		
		return true;
	}
	
	
	/// <summary>
	/// Registered as each wheel's stop callback. It schedules the all-stopped notice only when
	/// every wheel reports WHEEL_STATE_STOP.
	/// </summary>
	private void WhenWheelAnimeStop()
	{
		int iCountOfStop    =   0;
		for( int i=0; i<m_wheels.Length; i++ ){
			if( m_wheels[i].GetComponent<AmazonStar_SymbolControl>().wheelState==AmazonStar_Define.WheelState.WHEEL_STATE_STOP ){
				iCountOfStop++;		
			}
		}
			
		if( iCountOfStop==m_wheels.Length )
		{
            StartCoroutine(WaitAndCallAllWheelsStop(0.3f));

        }
	}
	
	
	private IEnumerator WaitAndCallAllWheelsStop( float waitTime )
	{
		yield return new WaitForSeconds(waitTime);
		
		if (wc_WhenAllWheelsStop != null)
		{
            wc_WhenAllWheelsStop();
		}
		
	}
	
	/// <summary>
	/// The spinning clip depends on the counter before it is incremented: 0–50 use clip 0, 51–100
	/// clip 1 and 101–150 clip 2. After 150 the counter wraps to 0. Example: the 52nd spin (counter
	/// 51) plays clip 1.
	/// </summary>
	public void PlayNoStop()
	{
        HideAllLineEffect(Color.white, true);

        
		if(mCountOfSpiningSound <= 50)
		{
            m_GameManager.GlobalResource.SoundManager.Play(m_GameManager.GlobalResource.SoundManager._mainGameWheelsSpining[0], false, -1);
		}
		else if(mCountOfSpiningSound <= 100)
		{
            m_GameManager.GlobalResource.SoundManager.Play(m_GameManager.GlobalResource.SoundManager._mainGameWheelsSpining[1], false, -1);		
		}
		else
		{
            m_GameManager.GlobalResource.SoundManager.Play(m_GameManager.GlobalResource.SoundManager._mainGameWheelsSpining[2], false, -1);		
		}
		
		mCountOfSpiningSound++;
		if(mCountOfSpiningSound > 150)
		{
			mCountOfSpiningSound = 0;
		}
			

		for( int i=0; i<m_Line.Length; i++ ){
			m_Line[i].SetActive(false);
		}
		for( int i=0; i<m_wheels.Length; i++ ){
			m_wheels[i].GetComponent<AmazonStar_SymbolControl>().PlayWithNostop();
			// The stop callback is re-assigned on every spin.
			m_wheels[i].GetComponent<AmazonStar_SymbolControl>().dg_WhenWheelStop    =  new AmazonStar_SymbolControl.scCallback(this.WhenWheelAnimeStop);
            m_wheels[i].GetComponent<UISprite>().color	=	Color.white;
		}
			
	}
	
	/// <summary>
	/// Sets each wheel's m_intOfNowRunTimeToStop to 0.
	/// </summary>
	public void AllWheelsStop()
	{
		for( int i=0; i<m_wheels.Length; i++ ){
			m_wheels[i].GetComponent<AmazonStar_SymbolControl>().m_intOfNowRunTimeToStop	=	0;
		}
	}

}
