/*
 * Runs the two-statue final pick stage of the bonus game. Clicks go to the manager tagged with
 * stage 2, and `ShowEffect` plays the picked statue's animation. Its end callback then starts
 * `GiftStartFadeIn`. A reward shows the key and label, moves the label, and sends
 * `Send_SunTempleSelect(0)`. Any other pick shows the label and ends the bonus.
 * `AfterGetLevel5FromServer` starts the reward effect, whose end delegate, set in `Awake`, calls
 * `EndStage`.
 */
using UnityEngine;
using System.Collections;

public class AmazonStar_Bouns03_GameControl : AmazonStar_Bouns_GameControlTemplate
{
    public AmazonStar_Bouns03_StatueControl[] m_bouns03_StatueControls;
    public AmazonStar_Bouns03_RewardEffectControl m_bouns03_RewardEffectControl;
    /// <summary>
    /// Set from the `nextStage` argument of `ShowEffect`; at this stage it marks the reward path.
    /// </summary>
    bool getReward = false;
    bool isGameOverInStage3 = false;
    public GameObject m_KeyObj;
    /// <summary>
    /// Holds one position per statue slot; the label goes at twice the value, so slot 0 shows the
    /// label at (-197, -36).
    /// </summary>
    static Vector2[] labelPos = new Vector2[2] { new Vector2(-98.5f, -18f), new Vector2(98.5f, -18f) };
    int winThisTime = 0;
    // Use this for initialization
    void Awake()
    {
        ResetListOfResult(false);
        // Wires the reward effect's end to `EndStage`, so finishing the sun and gold effect closes
        // the bonus.
        m_bouns03_RewardEffectControl.boGame_Lv3_EffectEndCB = this.EndStage;
    }
    void Start()
    {
    }
    public override void LevelBegin(bool needWaitTransform)
    {
        if (m_listOfResultNow == null || m_bouns03_StatueControls[0].bounsSCAnimeForSpLoop == null)
        {
            ResetListOfResult(false);
        }
        // Music is always stopped here. `PlayBGM` restarts it only when there is no transition to
        // wait for.
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();
        RefreshStatueState();

        this.gameObject.SetActive(true);
        TweenAlpha ta = this.GetComponent<TweenAlpha>();
        ta.from = 0;
        ta.to = 1;
        ta.ResetToBeginning();
        ta.enabled = true;

        if(!needWaitTransform)
        {
            PlayBGM();
        }
        // In manager state `BOUNES_GAME_STATE_4`, every statue starts locked.
        if(m_bounsManager.m_bounesGameStateNow == AmazonStar_BounsManager.BounesGameState.BOUNES_GAME_STATE_4)
        {
            LockAllBtn();
        }
    }
    public override void OnSymbolClick(int ID)
    {
        base.OnSymbolClick(ID);
        // Passes 2 as the stage number together with the statue ID.
        m_bounsManager.OnSymbolClick(2, ID);
    }
    public override void LockAllBtn()
    {
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            m_bouns03_StatueControls[i].m_Button.enabled = false;
        }
    }

    public override void UnLockAllBtn()
    {
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            if (m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
            {
                m_bouns03_StatueControls[i].m_Button.enabled = true;
            }
        }
    }
    /// <summary>
    /// Unlike level 2, both UNSELECT and SUN use the flow-coin animation, posed at its first and
    /// last frame. EXIT uses the last gas frame, and any other value leaves the statue untouched.
    /// </summary>
    void RefreshStatueState()
    {
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            if (m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT)
            {
                AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns03_Statue_FlowCoinIndex + i];
                m_bouns03_StatueControls[i].PlaySymbolAnime(false, animeInfo, true);
                m_bouns03_StatueControls[i].AnimeResetToBeginning();
                m_bouns03_StatueControls[i].ChangeFrame(animeInfo.m_intOfMinOfAnimeFrame);
            }
            else if(m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_5_EXIT)
            {
                AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns03_Statue_GasIndex + i];
                m_bouns03_StatueControls[i].PlaySymbolAnime(false, animeInfo, true,false);
                m_bouns03_StatueControls[i].ChangeFrame(animeInfo.m_intOfMaxOfAnimeFrame);
            }
            else if (m_listOfResultNow[i] == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_1_SUN)
            {
                AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns03_Statue_FlowCoinIndex + i];
                m_bouns03_StatueControls[i].PlaySymbolAnime(false, animeInfo, true, false);
                m_bouns03_StatueControls[i].ChangeFrame(animeInfo.m_intOfMaxOfAnimeFrame);
            }
        }
    }
    /// <summary>
    /// Works like the level-2 version: it builds a fresh all-UNSELECT list when forced or missing,
    /// and always reassigns each statue's end callback.
    /// </summary>
    void ResetListOfResult(bool forceReset)
    {
        bool needLoadDefault = false;
        if (m_listOfResultNow == null || forceReset)
        {
            m_listOfResultNow = new System.Collections.Generic.List<int>();
            needLoadDefault = true;
        }
        if(m_listOfResultNow == null)
        {
            needLoadDefault = true;
        }
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            m_bouns03_StatueControls[i].bounsSCAnimeDone = new AmazonStar_Bouns_SymbolControlTemplate.bounsSCcallBack(AfterStatueAnimeDone);
            if(needLoadDefault)
            {
                m_listOfResultNow.Add((int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_0_UNSELECT);
            }
        }
    }
    /// <summary>
    /// Reward and plain picks both use the flow-coin animation, and game over uses gas. The result
    /// list is replaced by `m_listOfResultNext` only when there is no reward. Unlike level 2, the
    /// playing sound is not stopped first.
    /// </summary>
    public override void ShowEffect(bool nextStage, bool isGameOver, int winInThisSelect)
    {
        Debug.Log("AmazonStar_Bouns03_GameControl : ShowEffect!!!!!!!!!!!!!!!!");
        getReward = nextStage;
        isGameOverInStage3 = isGameOver;
        winThisTime = winInThisSelect;

        AmazonStar_AnimeInfo animeInfoOfStatueOpen;
        AudioClip sound;
        if(nextStage)
        {
            animeInfoOfStatueOpen = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns03_Statue_FlowCoinIndex + mIndexOfSelect];
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns02StatueOpenMonth;
        }
        else if(isGameOver)
        {
            animeInfoOfStatueOpen = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns03_Statue_GasIndex + mIndexOfSelect];
            m_listOfResultNow = m_listOfResultNext;
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGameOver;
        }
        else 
        {
            animeInfoOfStatueOpen = AmazonStar_Define.BounsGame_SymbolAnime[AmazonStar_Define.bouns03_Statue_FlowCoinIndex + mIndexOfSelect];
            m_listOfResultNow = m_listOfResultNext;
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns02StatueOpenMonth;
        }
        PlaySound(sound);

        // The end callback is enabled so this animation's end leads to `AfterStatueAnimeDone`.
        m_bouns03_StatueControls[mIndexOfSelect].PlaySymbolAnime(false, animeInfoOfStatueOpen, true);

    }
    void AfterStatueAnimeDone()
    {
        StartCoroutine(GiftStartFadeIn(winThisTime));
    }
    /// <summary>
    /// Takes one of two paths. The reward path fades the key in, then fades the label in, moves it,
    /// fades it out, and refreshes totals. The other path fades the label in and ends the bonus.
    /// </summary>
    IEnumerator GiftStartFadeIn(int winInThisSelect)
    {
        if (winInThisSelect != 0)
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = winInThisSelect.ToString();
        }
        else 
        {
            if (isGameOverInStage3)
            {
                m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = "Game Over";
            }
            else
            {
                m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = string.Empty;
            }
        }
        m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = labelPos[mIndexOfSelect] * 2;
        // The label is shown, moved and counted only on the reward path.
        if(getReward)
        {
            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns03SpiltMoney;
            PlaySound(sound);

            TweenAlpha taOfKey = m_KeyObj.GetComponent<TweenAlpha>();
            m_KeyObj.SetActive(true);
            m_KeyObj.transform.localPosition = labelPos[mIndexOfSelect];
            taOfKey.from = 0;
            taOfKey.to = 1;
            taOfKey.enabled = true;
 
            yield return new WaitForSeconds(taOfKey.duration);
            TweenAlpha taOfLabel = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
            taOfLabel.from = 0;
            taOfLabel.to = 1;

            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
            yield return new WaitForSeconds(taOfLabel.duration);
            TweenPosition tp = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();
            tp.from = m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
            tp.ResetToBeginning();
            tp.enabled = true;
            //播放移动金币的声音
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove;
            PlaySound(sound);

            taOfLabel.from = 1;
            taOfLabel.to = 0;
            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
            yield return new WaitForSeconds(tp.duration);
            
            m_bounsManager.ShowTotalWin();
            // The coin-add sound is skipped if the game-over flag is also set.
            if (!isGameOverInStage3)
            {
                //播放金币增加的声音
                sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd;
                PlaySound(sound);
            }
            // This path neither calls `EndStage` nor unlocks the statues. Within this file the
            // stage closes through the reward effect's end delegate.
            AmazonStar_Join_Send.Instance.Send_SunTempleSelect(0);

            m_bounsManager.m_GameManager.UpdateReghtNow();

        }
        else
        {
            // Every pick without a reward ends the bonus, even one that is not game over and has
            // an empty label, because there is no path back to `UnLockAllBtn`.
            TweenAlpha taOfLabel = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
            taOfLabel.from = 0;
            taOfLabel.to = 1;

            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
            yield return new WaitForSeconds(taOfLabel.duration);
            EndStage();
        }
    }
    public void AfterGetLevel5FromServer(int winThisTime)
    {
        // Starts the sun and gold sequence that shows this amount and finishes with `EndStage`.
        m_bouns03_RewardEffectControl.StartEffect(winThisTime);
    }

    public override void EndStage()
    {
        Debug.Log("Game Over At Stage 3 !!");
        // Refreshes the totals before asking the manager to end the bonus.
        m_bounsManager.m_GameManager.UpdateReghtNow();
        m_bounsManager.EndBouns();
    }

    /// <summary>
    /// Restores the start state: a fresh list posed as unselected, cleared flags, a hidden stage,
    /// re-enabled buttons, a rewound fade and the reward effects reset.
    /// </summary>
    public override void ResetStage()
    {
        base.ResetStage();

        m_KeyObj.GetComponent<TweenAlpha>().ResetToBeginning();

        ResetListOfResult(true);
        RefreshStatueState();

        getReward = false;
        isGameOverInStage3 = false;

        this.gameObject.SetActive(false);
        UnLockAllBtn();

        this.GetComponent<TweenAlpha>().ResetToBeginning();
        
        m_bouns03_RewardEffectControl.ResetAllEffect();
    }
    public override void PlayBGM()
    {
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();
        // Starts the bonus music with track index 2.
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_BOUNS, 2);
    }
}
