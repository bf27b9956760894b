/*
 * Runs the four-statue pick stage of the bonus game that comes before level 2. `m_listOfResultNow`
 * holds one symbol ID per statue, and `RefreshStatueState` poses each statue from it. A click is
 * forwarded to the bonus manager, which answers through `ShowEffect`. `ShowEffect` stores the
 * outcome flags and plays the picked statue's animation. When that animation ends, the statue's
 * `bounsSCAnimeDone` callback calls `AfterStatueAnimeDone`, which starts `GiftStartFadeIn` to show
 * the win label and the key. That coroutine then opens the gate to load the next level, ends the
 * bonus, or unlocks the statues not yet picked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmazonStar_Bouns02_GameControl : AmazonStar_Bouns_GameControlTemplate
{
    /// <summary>
    /// Index i of this array lines up with `m_listOfResultNow[i]` and with offset i into the
    /// `BounsGame_SymbolAnime` table, so the array order must match the table layout.
    /// </summary>
    public AmazonStar_Bouns02_StatueControl[] m_bouns02_StatueControls;
    public AmazonStar_UISpriteAnimation m_GateAnime;
    /// <summary>
    /// `ShowEffect` sets these two flags, and `GiftStartFadeIn` reads them only after the statue
    /// animation finishes, so they carry the outcome across that delay.
    /// </summary>
    bool goNextStage = false;
    bool isGameOverInStage2 = false;
    public GameObject m_KeyObj;

    /// <summary>
    /// The outcome is stored here because the end-of-animation callback takes no arguments;
    /// `AfterStatueAnimeDone` passes it on to the coroutine.
    /// </summary>
    int winThisTime = 0;

    /// <summary>
    /// Holds one position per statue slot, indexed by `mIndexOfSelect`. The win label goes at twice
    /// this point and the key at the point itself; for slot 1 the label sits at (-197, -36) and the
    /// key at (-98.5, -18).
    /// </summary>
    static Vector2[] labelPos = new Vector2[4] {new Vector2(-211.5f,-53.5f),
        new Vector2(-98.5f,-18f),new Vector2(98.5f,-18f),new Vector2(211.5f,-53.5f)};
    // Use this for initialization
    void Awake()
    {
        // Builds the default result list and wires every statue's end callback before any level
        // begins.
        ResetListOfResult(false);
    }
    void Start()
    {
     
    }
    public override void LevelBegin(bool needWaitTransform)
    {
        // The list is rebuilt when it is missing or the first statue's `bounsSCAnimeForSpLoop` is
        // null. With `false`, an existing list keeps its values and only the callbacks are
        // rewired.
        if (m_listOfResultNow == null || m_bouns02_StatueControls[0].bounsSCAnimeForSpLoop == null)
        {
            ResetListOfResult(false);
        }
        // When `needWaitTransform` is true, the music is not started here and is left for a later
        // `PlayBGM` call.
        if(!needWaitTransform)
        {
            PlayBGM();
        }
        RefreshStatueState();
        this.gameObject.SetActive(true);
        // Fades the whole stage in from transparent each time the level begins.
        TweenAlpha ta = this.GetComponent<TweenAlpha>();
        ta.from = 0;
        ta.to = 1;
        ta.ResetToBeginning();
        ta.enabled = true;
    }
    /// <summary>
    /// With `forceReset`, or with no list yet, this creates a new list holding one UNSELECT entry
    /// per statue. Otherwise it keeps the list as it is and only reassigns each statue's
    /// `bounsSCAnimeDone` to `AfterStatueAnimeDone`.
    /// </summary>
    void ResetListOfResult(bool forceReset)
    {
        bool needLoadDefault = false;
        if (m_listOfResultNow == null || forceReset)
        {
            m_listOfResultNow = new List<int>();
            needLoadDefault = true;
        }
        if (m_listOfResultNow == null)
        {
            needLoadDefault = true;
        }
        for (int i = 0; i < m_bouns02_StatueControls.Length; i++)
        {
            // Plain assignment replaces any earlier delegate, so calling this again never stacks
            // duplicate callbacks.
            m_bouns02_StatueControls[i].bounsSCAnimeDone = new AmazonStar_Bouns_SymbolControlTemplate.bounsSCcallBack(AfterStatueAnimeDone);
            if (needLoadDefault)
            {
                m_listOfResultNow.Add((int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT);
            }
        }
    }
    /// <summary>
    /// Poses each statue as a still frame for its stored symbol. UNSELECT shows the first
    /// open-mouth frame, star results from STAR1 to STAR3 show the last flow-coin frame, EXIT shows
    /// the last gas frame, and SUN shows the last open-mouth frame. Any other value leaves the
    /// statue as it was.
    /// </summary>
    void RefreshStatueState()
    {
        for (int i = 0; i < m_bouns02_StatueControls.Length; i++)
        {
            if (m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
            {
                AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns02_Statue_OpenMouthIndex + i];
                // An UNSELECT statue is played, then rewound and set to the minimum frame. The
                // other branches pass `needPlay` false, so the tool stays paused on the frame that
                // `ChangeFrame` sets.
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, animeInfo, true);
                m_bouns02_StatueControls[i].AnimeResetToBeginning();
                m_bouns02_StatueControls[i].ChangeFrame(animeInfo.m_intOfMinOfAnimeFrame);
            }
            else if(m_listOfResultNow[i] >= (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_2_STAR1 && m_listOfResultNow[i] <= (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_4_STAR3)
            {
                AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns02_Statue_FlowCoinIndex + i];
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, animeInfo, true, false);
                m_bouns02_StatueControls[i].ChangeFrame(animeInfo.m_intOfMaxOfAnimeFrame);
            }
            else if (m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_5_EXIT)
            {
                AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns02_Statue_GasIndex + i];
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, animeInfo, true, false);
                m_bouns02_StatueControls[i].ChangeFrame(animeInfo.m_intOfMaxOfAnimeFrame);
            }
            else if (m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_1_SUN)
            {
                AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns02_Statue_OpenMouthIndex + i];
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, animeInfo, true, false);
                m_bouns02_StatueControls[i].ChangeFrame(animeInfo.m_intOfMaxOfAnimeFrame);
            }
        }
    }
    /// <summary>
    /// Disables every statue button, including those already picked.
    /// </summary>
    public override void LockAllBtn()
    {
        for (int i = 0; i < m_bouns02_StatueControls.Length; i++)
        {
            m_bouns02_StatueControls[i].m_Button.enabled = false;
        }
    }
    /// <summary>
    /// Re-enables only statues still marked UNSELECT, so picked statues stay locked after a pick
    /// resolves.
    /// </summary>
    public override void UnLockAllBtn()
    {
        for (int i = 0; i < m_bouns02_StatueControls.Length; i++)
        {
            if(m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
            {
                m_bouns02_StatueControls[i].m_Button.enabled = true;
            }
        }
    }
    public override void OnSymbolClick(int ID)
    {
        // Passes 1 as the stage number together with the statue ID; the level-3 control passes 2.
        base.OnSymbolClick(ID);
        m_bounsManager.OnSymbolClick(1,ID);
    }
    /// <summary>
    /// Runs after the statue animation. It sets the label text and position, shows the key first
    /// when advancing, then fades the label in, moves it unless the game is over, refreshes the
    /// totals, and chooses the next step.
    /// </summary>
    IEnumerator GiftStartFadeIn(int winInThisSelect)
    {
        

        // A nonzero win shows its amount. A zero win shows "Game Over" on game over and an empty
        // label otherwise.
        if(winInThisSelect != 0)
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = winInThisSelect.ToString();
        }
        else
        {
            if(isGameOverInStage2)
            {
                m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = "Game Over";
            }
            else
            {
                m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = string.Empty;
            }
        }
        m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = labelPos[mIndexOfSelect] * 2;
        // When advancing, the key fades in at the slot and the label waits for that fade to
        // finish.
        if(goNextStage)
        {
            TweenAlpha taOfKey = m_KeyObj.GetComponent<TweenAlpha>();
            m_KeyObj.SetActive(true);
            m_KeyObj.transform.localPosition = labelPos[mIndexOfSelect];
            taOfKey.from = 0;
            taOfKey.to = 1;
            taOfKey.enabled = true;


            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsShowKey;
            PlaySound(sound);

            yield return new WaitForSeconds(taOfKey.duration);

        }
        TweenAlpha taOfLabel = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
        taOfLabel.from = 0;
        taOfLabel.to = 1;

        taOfLabel.ResetToBeginning();
        taOfLabel.enabled = true;
        // The reward sound plays only when the pick neither ends the game nor advances the stage.
        if(isGameOverInStage2)
        {
        }
        else if(!goNextStage)
        {
            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGetReward;
            PlaySound(sound);
        }

        yield return new WaitForSeconds(taOfLabel.duration);
        TweenPosition tp = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();
        // On game over, the label stays where it is and is not faded out. The coroutine still
        // waits `tp.duration` before continuing.
        if(!isGameOverInStage2)
        {
            tp.from = m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
            tp.ResetToBeginning();
            tp.enabled = true;
            //播放移动金币的声音
            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove;
            PlaySound(sound);

            taOfLabel.from = 1;
            taOfLabel.to = 0;
            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
        }

        yield return new WaitForSeconds(tp.duration);
        if (!isGameOverInStage2)
        {
            //播放金币增加的声音
            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd;
            PlaySound(sound);
        }

        m_bounsManager.m_GameManager.UpdateReghtNow();
        m_bounsManager.ShowTotalWin();
        // Exactly one outcome follows: open the gate when advancing, end the bonus on game over,
        // or unlock the remaining statues for another pick.
        if (goNextStage)
        {
            OpenGate();
        }
        else if(isGameOverInStage2)
        {
            EndStage();
        }
        else
        {
            UnLockAllBtn();
        }
    }
    /// <summary>
    /// The manager calls this after a pick is resolved. Advancing uses the open-mouth animation,
    /// game over uses the gas animation, and any other result uses the flow-coin animation.
    /// </summary>
    public override void ShowEffect(bool nextStage,bool isGameOver, int winInThisSelect)
    {
        Debug.Log("AmazonStar_Bouns02_GameControl : ShowEffect!!!!!!!!!!!!!!!!");
        goNextStage = nextStage;
        isGameOverInStage2 = isGameOver;
        winThisTime = winInThisSelect;
        AmazonStar_AnimeInfo animeInfoOfStatueOpen;
        AudioClip sound;
        if (nextStage)
        {
            animeInfoOfStatueOpen = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns02_Statue_OpenMouthIndex + mIndexOfSelect];
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns02StatueOpenMonth;
        }

        else if(isGameOver)
        {
            animeInfoOfStatueOpen = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns02_Statue_GasIndex + mIndexOfSelect];
            // In the two non-advancing branches, the current list becomes the same `List` object
            // as `m_listOfResultNext`, because this is a reference assignment. When advancing, the
            // list is left unchanged.
            m_listOfResultNow = m_listOfResultNext;
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGameOver;

        }

        else 
        {
            animeInfoOfStatueOpen = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns02_Statue_FlowCoinIndex + mIndexOfSelect];
            m_listOfResultNow = m_listOfResultNext;
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns02StatueOpenMonth;

        }
        // Stops whatever sound is playing so the statue sound is not layered on top of it.
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
        PlaySound(sound);

        // Passes true for the end callback, so this animation's end triggers
        // `AfterStatueAnimeDone` and the rest of the sequence.
        m_bouns02_StatueControls[mIndexOfSelect].PlaySymbolAnime(false, animeInfoOfStatueOpen, true);

    }
    void AfterStatueAnimeDone()
    {
        StartCoroutine(GiftStartFadeIn(winThisTime));
    }
    /// <summary>
    /// Plays the gate animation with `AfterOpenGate` as its end callback, so loading the next level
    /// waits for the gate to finish opening.
    /// </summary>
    void OpenGate()
    {
        m_GateAnime.enabled = true;
        m_GateAnime.Play(AfterOpenGate);
        AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsOpenGate;
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
        PlaySound(sound);
    }
    void AfterOpenGate()
    {
        GoNextStage();
    }
    public override void GoNextStage()
    {
        Debug.Log("GoNextStage 2 !!!!!");
        // Asks the manager to load bonus level 2, passing false.
        m_bounsManager.LoadBounsLevel(2, false);
    }
    public override void EndStage()
    {
        Debug.Log("Game Over At Stage 2 !!");
        m_bounsManager.EndBouns();
    }
    /// <summary>
    /// Restores the starting state. It forces a fresh all-UNSELECT list and poses the statues from
    /// it, clears the outcome flags, hides the stage, re-enables all buttons, and rewinds the stage
    /// fade and the gate to its first sprite.
    /// </summary>
    public override void ResetStage()
    {
        base.ResetStage();

        m_KeyObj.GetComponent<TweenAlpha>().ResetToBeginning();

        ResetListOfResult(true);
        RefreshStatueState();
        
        

        goNextStage = false;
        isGameOverInStage2 = false;

        this.gameObject.SetActive(false);
        UnLockAllBtn();

        this.GetComponent<TweenAlpha>().ResetToBeginning();
        // The gate's sprite list is rebuilt before it is rewound and set to sprite 0.
        m_GateAnime.RebuildSpriteList();
        m_GateAnime.ResetToBeginning(false, false);

        m_GateAnime.ChangeSprite(0);

    }

    public override void PlayBGM()
    {
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();
        // Starts the bonus music with track index 1; the level-3 control uses 2.
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_BOUNS, 1);
    }
}
