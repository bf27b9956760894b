/*
 * Runs one reel cell: it cycles through a list of symbol indices, advancing one symbol each time
 * the sibling animator reaches an entry's special frame, and lands on a result symbol once the
 * reel has a result and a countdown runs out. PlayWithNostop loads the countdowns and starts a
 * looping blur. CallBackWhenRunKeyFrame then plays the next strip symbol's blur, a fast blur for
 * the last reel in pre-win, or the final landing animation. The landing animation's end callback
 * marks the cell stopped and reports through dg_WhenWheelStop. For the last reel in pre-win,
 * DelayAndPlaySound reports instead. Action animations play a matching sound chosen by animation
 * name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 挂载于 每一个SYMBOL OBJ
/// </summary>
[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_SymbolControl : MonoBehaviour
{
    #region Declares

    public AmazonStar_WheelsControl wheelsControl;
    public UISprite m_spriteOfBG;
    /// <summary>
    /// Only the last reel gets the pre-win fast spin, the pre-win sounds and the delayed stop
    /// report.
    /// </summary>
    public bool isLastWheel;
    /// <summary>
    /// Extra key-frame passes after the result arrives before landing; PlayWithNostop copies it
    /// into the live countdown.
    /// </summary>
    public int m_iRunTimeBeforeStop;
    /// <summary>
    /// Index into SlotGame_SymbolInfo of the symbol to land on.
    /// </summary>
    public int m_iIndexOfResultSymbol;
    public scCallback dg_WhenWheelStop = null;
    public delegate void scCallback();
    /// <summary>
    /// Strip of SlotGame_SymbolInfo indices cycled while spinning. It must be set through
    /// SetFakeWheel before spinning, because every key-frame pass indexes it.
    /// </summary>
    public List<int> m_fakeWheel = null;

    public AmazonStar_UISpriteAnimation m_spriteAnimeTool = null;
    public AmazonStar_AnimeInfo m_animeOfPlaying = null;

    private AmazonStar_SymbolInfo mSymbolOfNow = null;
	/// <summary>
	/// Wraps to 0 when it reaches the strip length, and is reset to 0 after landing so each spin
	/// starts from the strip head.
	/// </summary>
	private int indexOfNowAnime = 0;	// index 到那個Sprite
	private int intOfNowRunTimeToStop = 0;  // 跑這個時間 後 停止
    /// <summary>
    /// Spent only on the last reel in pre-win, and only after the main countdown reaches 0. It is
    /// loaded from wheelsControl.m_RunTimeInPreWin.
    /// </summary>
    private int intOfNowRunTimeToStopWhenPreWin = 0;        //跑這個時間 後 停止(预赢:小于等于宠物个数,且大于等于2,或者是当免费游戏剩1次免费次数)

    public AmazonStar_Define.WheelState wheelState;

    #endregion Declares

    #region Class Function

    public int m_intOfNowRunTimeToStop
    {
        get { return intOfNowRunTimeToStop; }
        set { intOfNowRunTimeToStop = value; }
    }

    public AmazonStar_SymbolInfo m_symbolOfNow
    {
        get { return mSymbolOfNow; }
        set { mSymbolOfNow = value; }
    }

    #endregion Class Function

    #region Utility

    void Awake()
    {
        m_spriteAnimeTool = gameObject.GetComponent<AmazonStar_UISpriteAnimation>();

        // Starts with the first entry of both tables, so PlayWithNostop and PlaySymAnimeSound have
        // an entry before any spin.
        m_animeOfPlaying = AmazonStar_Define.SlotGame_SymbolAnime[0];
        m_symbolOfNow = AmazonStar_Define.SlotGame_SymbolInfo[0];
    }

	void Start () 
	{
        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_STOP;
	}
	
	void Update () 
	{
	
	}

    //m_spriteAnimeTool 回调函数


    /// <summary>
    /// 接收到动画的回调
    /// </summary>
    /// <param name="spriteAnime"></param>
    void CallBackWhenRunKeyFrame(AmazonStar_UISpriteAnimation spriteAnime)
    {
        bool keepSpinning = true;

        //無限旋轉輪帶控制
        if (indexOfNowAnime >= m_fakeWheel.Count)
        {
            indexOfNowAnime = 0;
        }


        int nowSymbolID = AmazonStar_Define.SlotGame_SymbolInfo[m_fakeWheel[indexOfNowAnime]].m_SymbolID;
   
        //狮子在转场过程和结果输出过程不播图腾的动画

        AmazonStar_SymbolInfo symbolInfo = AmazonStar_Define.SlotGame_SymbolInfo[m_fakeWheel[indexOfNowAnime]];        

        // In free-game state, a sun on the strip is shown with the blur of SymbolInfo entry 0
        // instead.
        if(nowSymbolID == (int)AmazonStar_Define.AmazonStar_SymbolID.M7_SUN && wheelsControl.m_GameManager.GetGameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            symbolInfo = AmazonStar_Define.SlotGame_SymbolInfo[0];
        }

        AmazonStar_AnimeInfo nextAnime = symbolInfo.m_AnimeTrunFuzzy;
        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING_FUZZY;


        // The countdown runs only once wheelsControl has a result; until then the reel keeps
        // blurring strip symbols. Example: with a countdown of 3 and a pre-win count of 2 on the
        // last reel, passes 1–3 count 3→0, passes 4–5 fast-blur (2→0), and pass 6 lands.
        if (wheelsControl.m_bIsGetResult == true)      
        {
            if (intOfNowRunTimeToStop <= 0)
            {
                if (isLastWheel && wheelsControl.m_bIsPreWin && intOfNowRunTimeToStopWhenPreWin > 0)
                {
                    #region 最後一輪預贏時快速旋轉
                    // The counter equals its loaded value only on the first fast pass, so the spin
                    // sound starts once.
                    if (intOfNowRunTimeToStopWhenPreWin == wheelsControl.m_RunTimeInPreWin)
                    {
                        AudioClip spinSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinSpining;
                        wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(spinSound, false);
                    }

                    nextAnime = AmazonStar_Define.SlotGame_SymbolInfo[m_fakeWheel[indexOfNowAnime]].m_AnimeTrunFuzzyFast;
                    m_symbolOfNow = AmazonStar_Define.SlotGame_SymbolInfo[m_fakeWheel[indexOfNowAnime]];
                    wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING_FUZZY_FAST;

                    intOfNowRunTimeToStopWhenPreWin--;
                    #endregion
                }
                else
                {
                    #region 否則停止
                    // keepSpinning set to false here gives: no looping, an end callback
                    // attached, and the strip index reset to 0 after the call below.
                    keepSpinning = false;
                    // Landing: the result symbol's m_AnimeTrun, played without looping and with
                    // the end callback attached.
                    nextAnime = AmazonStar_Define.SlotGame_SymbolInfo[m_iIndexOfResultSymbol].m_AnimeTrun;
                    m_symbolOfNow = AmazonStar_Define.SlotGame_SymbolInfo[m_iIndexOfResultSymbol];
                    wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING;

                    // In pre-win, the last reel stops other sounds and plays the pre-win stop
                    // sound after 0.3 s, and that coroutine then reports the stop. This is why
                    // CallBackWhenAnimeEnd skips the report in that case.
                    if (isLastWheel && wheelsControl.m_bIsPreWin)
                    {
                        StartCoroutine(DelayAndPlaySound(0.3f, wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinStop,true));
                    }
                    else
                    {
                        StartCoroutine(DelayAndPlaySound(0.4f,wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameWheelsStop,false));
                    }
                    #endregion
                }
               
            }
            else
            {
                intOfNowRunTimeToStop--;
            }
        }

        // Each pass starts the next entry at its own special frame, with loopTime 2 and 30 fps.
        // keepSpinning chooses between looping and ending with a callback.
        PlaySymbolAnime(keepSpinning, nextAnime, !keepSpinning, nextAnime.m_spFrame, 2,30,false );


        indexOfNowAnime += 1;

        if (!keepSpinning) //第一次还是重头开始
        {
            indexOfNowAnime = 0;
        }
    
    }

    /// <summary>
    /// 动画结束消息回调
    /// </summary>
    void CallBackWhenAnimeEnd()
    {
        // The state is set to stopped even when the report below is skipped.
        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_STOP;


        //当为最后一个轮子并开启预赢状态时，不触发回调，交与过场动画处理
        if(isLastWheel && wheelsControl.m_bIsPreWin)

        {
            return;
        }


        if (dg_WhenWheelStop != null)
        {
            dg_WhenWheelStop();
        }

    }

    /// <summary>
    /// 动作动画循环的回调
    /// </summary>
    void CallBackWhenSymbolAnimeLoop()
    {
        // Used as the end callback for plays with a background, so the symbol's sound repeats on
        // every pass.
        PlaySymAnimeSound();
    }

    #endregion Utility


    /// <summary>
    /// 触发轮子在无停止点时的效果
    /// </summary>
    public void PlayWithNostop()
    {
        if (null == m_fakeWheel)
        {
            Debug.LogError(" m_fakeWheel Not Set!!! ");
        }

        // Both countdowns are loaded here, so m_iRunTimeBeforeStop and
        // wheelsControl.m_RunTimeInPreWin must be set before the call.
        intOfNowRunTimeToStop = m_iRunTimeBeforeStop;
        intOfNowRunTimeToStopWhenPreWin = wheelsControl.m_RunTimeInPreWin;
        m_animeOfPlaying = mSymbolOfNow.m_AnimeTrunFuzzy;

        //动画会播到CallBackWhenRunKeyFrame
        PlaySymbolAnime(true, m_animeOfPlaying, false, 0, 2, 30, false);

        // The blur loops with no end callback; spinning goes on only through
        // CallBackWhenRunKeyFrame at the special frame.
        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING;
    }

    /// <summary>
    /// 设置轮子所需的虚拟带子信息
    /// </summary>
    /// <param name="list"></param>
    public void SetFakeWheel(List<int> list)
    {
        m_fakeWheel = list;
    }

    public void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEnd = false, int startFrame = 0, int loopTime = 0 , int fps = 30,bool showBG = false )
    {

        // The background shows only when asked for and when the current symbol has a background
        // name; every other case hides it.
        if (showBG)
        {
            if (mSymbolOfNow.m_AnimeNorBG_Name != string.Empty)
            {
                m_spriteOfBG.gameObject.SetActive(true);
                m_spriteOfBG.spriteName = mSymbolOfNow.m_AnimeNorBG_Name;
                m_spriteOfBG.MakePixelPerfect();
            }
            else
            {
                m_spriteOfBG.gameObject.SetActive(false);
            }
        }
        else
        {
            m_spriteOfBG.gameObject.SetActive(false);
        }


        // m_animeOfPlaying is updated before PlaySymAnimeSound runs, so the sound matches the new
        // entry.
        m_spriteAnimeTool.Pause();

        m_spriteAnimeTool.m_FPS = fps;
        m_animeOfPlaying = animeInfo;

        m_spriteAnimeTool.enabled = true;

        PlaySymAnimeSound();

        // All three variants keep CallBackWhenRunKeyFrame as the special-frame callback. The end
        // callback is CallBackWhenAnimeEnd when requested, none for a plain play, or
        // CallBackWhenSymbolAnimeLoop for a play with a background.
        if (needCallBackWhenEnd)
        {
            m_spriteAnimeTool.ChangePlayInfo(
                isLoop,
                loopTime,
                wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime],
                animeInfo.m_strOfAnimePrefix,
                animeInfo.m_intOfMinOfAnimeFrame,
                animeInfo.m_intOfMaxOfAnimeFrame,
                animeInfo.m_spFrame,
                startFrame,
                0,
                CallBackWhenRunKeyFrame,
                CallBackWhenAnimeEnd

                );
        }
        else if(!showBG)
        {
            m_spriteAnimeTool.ChangePlayInfo(
               isLoop,
               loopTime,
               wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime],
               animeInfo.m_strOfAnimePrefix,
               animeInfo.m_intOfMinOfAnimeFrame,
               animeInfo.m_intOfMaxOfAnimeFrame,
               animeInfo.m_spFrame,
               startFrame,
               0,
               CallBackWhenRunKeyFrame,
               null
               );
        }
        else
        {        
            m_spriteAnimeTool.ChangePlayInfo(
                isLoop, 
                loopTime, 
                 wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime],
                animeInfo.m_strOfAnimePrefix, 
                animeInfo.m_intOfMinOfAnimeFrame, 
                animeInfo.m_intOfMaxOfAnimeFrame, 
                animeInfo.m_spFrame,
                startFrame, 
                0, 
                CallBackWhenRunKeyFrame, 
                CallBackWhenSymbolAnimeLoop
           );

        }


        // startFrame 0 restarts from the first frame; any other value continues from the frame
        // ChangePlayInfo just set.
        if (startFrame == 0)
        {
            m_spriteAnimeTool.ResetToBeginning();
        }
        else
        {
            m_spriteAnimeTool.JustPlay();
        }
    }

    public void PlaySymAnimeSound()
    {
        //播放动作动画
        AudioClip audioClip = null;

        // Matches by name against the normal animation of SYMBOL1 to SYMBOL7; any other entry,
        // blurs included, leaves the clip null and plays nothing.
        if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[(int)AmazonStar_Define.SYMBOL_ID.SYMBOL1].m_AnimeNormal.m_animeName)
        {
            audioClip = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Frog;
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[(int)AmazonStar_Define.SYMBOL_ID.SYMBOL2].m_AnimeNormal.m_animeName)
        {
            audioClip = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Monkey;
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[(int)AmazonStar_Define.SYMBOL_ID.SYMBOL3].m_AnimeNormal.m_animeName)
        {
            audioClip = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Alligator;
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[(int)AmazonStar_Define.SYMBOL_ID.SYMBOL4].m_AnimeNormal.m_animeName)
        {
            audioClip = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Leopard;
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[(int)AmazonStar_Define.SYMBOL_ID.SYMBOL5].m_AnimeNormal.m_animeName)
        {
            audioClip = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Python;
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[(int)AmazonStar_Define.SYMBOL_ID.SYMBOL6].m_AnimeNormal.m_animeName)
        {
            audioClip = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Eagle;
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[(int)AmazonStar_Define.SYMBOL_ID.SYMBOL7].m_AnimeNormal.m_animeName)
        {
            audioClip = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Wizard;
        }

        // Plays only while no big win is showing and the manager allows symbol sounds, in the slot
        // given by m_indexOfSymbolSoundShouldPlay.
        if (audioClip != null&&!wheelsControl.m_GameManager.m_BigWinControl.m_isBigWinShowing && wheelsControl.m_GameManager.IsCanPlaySymbolSound)
        {
            wheelsControl.m_GameManager.GlobalResource.SoundManager.PlaySymbolAnimeSound(audioClip, wheelsControl.m_indexOfSymbolSoundShouldPlay);
        }
    }

    public void Pause()
    {
        m_spriteAnimeTool.Pause();
    }

   

    IEnumerator DelayAndPlaySound(float delayTime, AudioClip sound,bool needStopSound = false)
    {
        yield return new WaitForSeconds(delayTime);

        if (needStopSound)
        {
            wheelsControl.m_GameManager.GlobalResource.SoundManager.StopSound();
        }
        wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(sound);

        // The pre-win stop is recognised by clip name. The stop is reported 0.3 s after that sound
        // starts.
        if (isLastWheel && wheelsControl.m_bIsPreWin&&sound.name == wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinStop.name)
        {

            yield return new WaitForSeconds(0.3f);
            if (dg_WhenWheelStop != null)
            {
                dg_WhenWheelStop();
            }
        }

    }


}
