/*
 * Runs one slot-game scene as a per-frame state machine. Update dispatches on the manager state.
 * Button callbacks set one-shot click flags, and the matching Wait method consumes them to send a
 * spin, free-spin or stop request. Server replies reach OnCommand, are parsed by the join-receive
 * singleton and call back into the After_Recv and settle handlers. Those handlers load reel
 * results, switch between main, free and sun-temple modes, and start coroutines for the
 * transitions. Wheel, scatter, big-win and transform controls report completion through delegates
 * wired in Start, so a main spin runs request, ack, stop, line effects, optional big win, settle,
 * and then back to INIT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gt2.Common;
using DragonBones;
using iGame16;
using Debug = UnityEngine.Debug;
using AmazonStar;
using TopGame.Util;

public class AmazonStar_GameManager : MonoBehaviour
{

    /// <summary>
    /// Each value selects one fixed combination of the eight slot-bar button flags that
    /// _setSlotBtnStu applies. DISABLE_AUTONOT and DISABLE_ALL differ only in that DISABLE_AUTONOT
    /// keeps the auto-spin button shown while auto-spin is on.
    /// </summary>
    public enum BtnState
    {
        DISABLE_AUTONOT = 0,
        DISABLE_ALL = 1,
        WAIT_TO_SPIN = 2,
        WAIT_TO_STOP = 3,
        WAIT_TO_START = 4,
        WAIT_TO_TAKE = 5,
        DISABLE_IN_START = 6
    }

    /// <summary>
    /// Read only by MainGame_Spin_ForTest and SunTemple_Select_ForTest.
    /// </summary>
    public int m_iBetForTest;
    public int m_iSelectForTest;
    /// <summary>
    /// Update switches on this value. Only INIT, WAIT_SPIN_CLICK, WAIT_FREE_GAME_START and
    /// WAIT_DO_STOP do per-frame work. In every other value the manager idles until a callback or
    /// coroutine moves it on. The Pre field receives the old value before most transitions.
    /// </summary>
    private AmazonStar_Define.AS_ManagerState m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_NONE;
    private AmazonStar_Define.AS_ManagerState m_mgrStateStatePre = AmazonStar_Define.AS_ManagerState.AS_NONE;
    /// <summary>
    /// Both game-state fields are written only by SetGameState. m_gameStatePre is what
    /// DelayAndFadeOutToMainGame and DelayAndEnd read to learn which mode has just ended.
    /// </summary>
    private AmazonStar_Define.AS_GameState m_gameStatePre = AmazonStar_Define.AS_GameState.AS_GAME_STATE_NONE;
    private AmazonStar_Define.AS_GameState m_gameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_NONE;
    public GameObject m_MainGameBG;
    public GameObject m_FreeGameBG;
    public GameObject m_mainGameRoot;
    public AmazonStar_WheelsControl wheelsControl;
    public AmazonStar_ScatterWheelsControl scatterWheelsControl;
    public AmazonStar_BounsManager bounsManager;
    public AmazonStar_GlobalResource GlobalResource;
    public AmazonStar_TransformEffectControl transformEffectControl;
    public AmazonStar_BigWinControl m_BigWinControl;
    public GameObject m_InfoPage;
    public TweenAlpha m_blackMask;
    public TweenAlpha m_tweenAlphaOfFreeGameBG;
    public TweenAlpha m_tweenAlphaOfNumberOfFreeGame;
    public UILabel m_NumberOfFreeGame;

    /// <summary>
    /// Win shown on the slot bar. WaitSpinClick resets it to 0, RunLineEffectSwitch adds each
    /// line's win, and recovery into free or bonus mode loads it from the saved total.
    /// </summary>
    private int mTotalWin;
    /// <summary>
    /// Set only in onAutoSpinStateChg. It decides which buttons the layouts enable and how long
    /// DelayAndEnd waits.
    /// </summary>
    private bool mbIsAutoSpin;
    /// <summary>
    /// Total bet for the current round. onSpinClick takes it from the slot bar, and recovery sets
    /// it to the saved line bet times 9. It is the divisor for every win-odds calculation.
    /// </summary>
    private int mTotalBetThisTime;
    /// <summary>
    /// One-shot click flags. Button callbacks set them only while the matching manager state is
    /// current. Update-driven Wait methods act on them, and _initFlag clears all three.
    /// </summary>
    private bool m_bSpinStartClick = false;
    private bool m_bSpinStopClick = false;
    private bool m_bStartBtnClick = false;
    /// <summary>
    /// Last message printed by trace, kept so a repeat can be skipped.
    /// </summary>
    string m_szBefMsg = string.Empty;

    public AmazonStar_Define.AS_GameState GetGameStateNow
    {
        get { return m_gameStateNow; }
    }

    public int GetTotalBetThisTime
    {
        get { return mTotalBetThisTime; }
    }

    /// <summary>
    /// Written as the out result of SlotBar.SetMoney. init enters WAIT_SPIN_CLICK only while it is
    /// true.
    /// </summary>
    bool m_bCanSpinNext;									//可以繼續執行SPIN?
    /// <summary>
    /// Money added by notifications but not yet shown. _addUsrMoney applies it to the top bar and
    /// then resets it to 0.
    /// </summary>
    int m_iAddMoney;
    /// <summary>
    /// Passed to SlotBar.SetMoney only from _addUsrMoney. _updUsrMoney always passes false instead.
    /// </summary>
    bool m_bIgnoreCheckBtn = false;                     //不檢查下面的洗分門檻 (如果不忽略, 但又不能下SPIN)
    /// <summary>
    /// Cleared when the bet is changed and set again when a spin starts. Exposed through
    /// IsCanPlaySymbolSound.
    /// </summary>
    private bool m_isCanPlaySymbolSound = true;
    public bool IsCanPlaySymbolSound
    {
        get { return m_isCanPlaySymbolSound; }
        set { m_isCanPlaySymbolSound = value; }
    }

    /// <summary>
    /// Replaces every shared data container with a new object before Start. Receive handlers for
    /// this scene therefore fill fresh data rather than values left from a previous visit.
    /// </summary>
    void Awake()
    {
        AmazonStar_GameData.m_ThemeSetting = new iG16_ThemeSetting();
        AmazonStar_GameData.m_gameSetting = new iG16_GameSetting();
        AmazonStar_GameData.m_recoverData = new iG16_RecoverData();
        AmazonStar_GameData.m_MainGameSpin = new iG16_MainGameSpin();
        AmazonStar_GameData.m_FreeGame = new iG16_FreeGame();
        AmazonStar_GameData.m_SunTemple = new iG16_SunTemple();
    }

    void Start()
    {
        // Registers the network game client only when the lobby join has not completed, and parks
        // the manager in WAIT_JOIN_COMPLETE until After_Recv_JoinLobbyComplete moves it on. When
        // the join is already complete, the manager state stays NONE.
        iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();
        AmazonStarClient.Instance.dgOnCommand = new AmazonStarClient.delegateRecvCmd(OnCommand);

        if (!AmazonStar_GameData.m_bJoinLobbyComplete) {
            ClientNetwork.Instance.RegistGameClient(AmazonStar.AmazonStarClient.Instance, 3204, "IG_AmazonStar");
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT_JOIN_COMPLETE;
        }

        AmazonStarClient.Instance.m_dgExitThemeCB = new AmazonStarClient.dgExitThemeCB(OnExitThemeCB);
        //註冊button事件
        GlobalResource.TopBar.SetHomeBtnClickedCB(new HomeBtnClickedCB(this.onBtnHomeClick));
        GlobalResource.TopBar.SetInfoBtnClickedCB(new InfoBtnClickedCB(PressedInfoBtn));


        // Each parsed server reply is routed to its handler. Both sun-temple replies go straight
        // to bounsManager instead of this class.
        AmazonStar_Join_Recv.Instance.dgRecv_JoinLobbyComplete = new AmazonStar_Join_Recv.dgCallback(After_Recv_JoinLobbyComplete);
        AmazonStar_Join_Recv.Instance.dgRecv_MainGameSpinAck = new AmazonStar_Join_Recv.dgCallback(After_Recv_MainGameSpinAck);
        AmazonStar_Join_Recv.Instance.dgRecv_FreeGame = new AmazonStar_Join_Recv.dgCallback(After_Recv_FreeGameAck);
        AmazonStar_Join_Recv.Instance.dgRecv_MainGameSpinSettleAck = new AmazonStar_Join_Recv.dgCallback(AfterGetMainGame_Spin_Settle);
        AmazonStar_Join_Recv.Instance.dgRecv_FreeGameSettle = new AmazonStar_Join_Recv.dgCallback(AfterGetFreeGame_Spin_Settle);
        AmazonStar_Join_Recv.Instance.dgRecv_SunTemple = new AmazonStar_Join_Recv.dgCallback(bounsManager.After_Recv_SunTemple);
        AmazonStar_Join_Recv.Instance.dgRecv_SunTempleSettle = new AmazonStar_Join_Recv.dgCallback(bounsManager.After_Recv_SunTempleSettle);

        // The positive and negative bet buttons share one handler, so either change clears the
        // previous win display in the same way.
        GlobalResource.SlotBar.SetSpinBtnClickedCB(new SpinBtnClickedCB(this.onSpinClick));
        GlobalResource.SlotBar.SetStartBtnClickedCB(new StartBtnClickedCB(this.onStartClick));
        GlobalResource.SlotBar.SetChangeAutoSpinStateCB(new ChangeAutoSpinStateCB(this.onAutoSpinStateChg));
        GlobalResource.SlotBar.SetTakeBtnClickedCB(new TakeBtnClickedCB(this.AfterClickTake));
        GlobalResource.SlotBar.SetNegativeBtnClickedCB(new NegativeBtnClickedCB(this.AfterClickSubOrPlusBtnOfBet));
        GlobalResource.SlotBar.SetPositiveBtnClickedCB(new PositiveBtnClickedCB(this.AfterClickSubOrPlusBtnOfBet));

        // The run-line and show-line effect paths report both their per-line step and their end to
        // the same two handlers. That is why RunLineEffectSwitch and
        // RunLineEffectEndAndCheckBigWin serve both paths.
        wheelsControl.wc_WhenAllWheelsStop = new AmazonStar_WheelsControl.wcCallback(After_AllWheelsStop);
        scatterWheelsControl.swc_WhenAllWheelsStop = new AmazonStar_ScatterWheelsControl.swcCallback(After_AllScatterWheelsStop);
        wheelsControl.wc_WhenRunEffectSwitchNext = new AmazonStar_WheelsControl.wcCallback1(this.RunLineEffectSwitch);
        wheelsControl.wc_WhenShowEffectSwitchNext = new AmazonStar_WheelsControl.wcCallback1(this.RunLineEffectSwitch);
        wheelsControl.wc_WhenRunEffectStop = new AmazonStar_WheelsControl.wcCallback(this.RunLineEffectEndAndCheckBigWin);
        wheelsControl.wc_WhenShowEffectStop = new AmazonStar_WheelsControl.wcCallback(this.RunLineEffectEndAndCheckBigWin);
        m_BigWinControl.bwCallBack_WhenBigWinEffectRunEnd = new AmazonStar_BigWinControl.bwCallBack(this.AfterBigWinRunFin);
        transformEffectControl.transformEndCB = new AmazonStar_TransformEffectControl.te_CallBack(this.After_TransformEffectEnd);

        // Money notifications from the client. onMoneyChange has an empty body, so only the
        // added-money notifications change the display.
        AmazonStarClient.Instance.dgOnMoneyChange = new AmazonStarClient.dgMoneyChange(onMoneyChange);
        AmazonStarClient.Instance.dgOnMoneyAdded = new AmazonStarClient.dgMoneyAdd(onMoneyAdded);
        AmazonStarClient.Instance.dgOnLiveMoneyAdded = new AmazonStarClient.dgMoneyAdd(onLiveMoneyAdded);
        AmazonStarClient.Instance.dgOnReconnectNotify = new AmazonStarClient.delegateDef(onReconnectNotify);
    }

    // 點擊Info按鈕
    void PressedInfoBtn()
    {
        // The info-page sound plays on both opening and closing. activeInHierarchy decides which
        // way the page toggles.
        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._sysInfoPageShow, false);
        if (m_InfoPage.activeInHierarchy)
        {
            m_InfoPage.SetActive(false);
        }
        else
        {
            m_InfoPage.SetActive(true);
        }
    }

    //當翻滾行為中，強行關閉頁面（如果有的話）
    //並且要消失掉聲音
    void ForceInfoPageOff()
    {
        // The close sound plays only if the page was open. The page is then hidden either way, so
        // calling this from every spin, start, take and bet click is harmless when it is already
        // closed.
        if (m_InfoPage.activeSelf == true)
        {
            GlobalResource.SoundManager.Play(GlobalResource.SoundManager._sysInfoPageShow, false);
        }
        m_InfoPage.SetActive(false);
    }
    /// <summary>
    /// Called every frame. Each Wait method acts only when its click flag is set, so while no
    /// button has been pressed a frame costs only the flag check.
    /// </summary>
    void Update()
    {
        switch (m_mgrStateStateNow)
        {
            case AmazonStar_Define.AS_ManagerState.AS_INIT:
                init();
                break;
            case AmazonStar_Define.AS_ManagerState.AS_WAIT_SPIN_CLICK:
                WaitSpinClick();
                break;
            case AmazonStar_Define.AS_ManagerState.AS_WAIT_FREE_GAME_START:
                WaitStartClick();
                break;
            case AmazonStar_Define.AS_ManagerState.AS_WAIT_DO_STOP:
                WaitStopClick();
                break;
        }
    }
    /// <summary>
    /// When m_bCanSpinNext is false, the state stays INIT and this method reapplies the
    /// WAIT_TO_SPIN layout every frame. The next money update that sets the flag lets the following
    /// frame continue. Passing false to trace keeps that repeated frame from flooding the log.
    /// </summary>
    void init()
    {
        trace("[init]判斷接下來可以繼續SPIN m_bCanSpinNext = " + m_bCanSpinNext, false);
        if (m_bCanSpinNext == true)
        {
            m_mgrStateStatePre = m_mgrStateStateNow;
            // The brief move to AS_WAIT is replaced by WAIT_SPIN_CLICK at the end of this same
            // call.
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT;//init to decide which game state

            trace("█████ ===== INIT ===== █████");
            _initFlag();
            GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);

            // In auto-spin mode the spin and top-bar buttons stay locked. Otherwise they are
            // enabled for a manual spin.
            if (mbIsAutoSpin == true)
            {
                trace("m_bAutoSpin ---> true !!!");
                //auto,disable spin
                _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
                GlobalResource.TopBar.SetAllBtnsDisable(true);
            }
            else
            {
                trace("m_bAutoSpin ---> false !!!");
                _setSlotBtnStu(BtnState.WAIT_TO_SPIN);
                GlobalResource.TopBar.SetAllBtnsDisable(false);
            }

            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT_SPIN_CLICK;
        }
        else
        {
            GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
            _setSlotBtnStu(BtnState.WAIT_TO_SPIN);
            GlobalResource.TopBar.SetAllBtnsDisable(false);
        }
    }


    void _initFlag()
    {
        trace("(initFlag)初始旗標");
        m_bSpinStartClick = false;
        m_bSpinStopClick = false;
        m_bStartBtnClick = false;
    }

    /// <summary>
    /// Maps each protocol reply type to its parser. The four double-related replies are only
    /// logged, and any type not listed is ignored.
    /// </summary>
    public void OnCommand(Command command)
    {
        switch (command.type)
        {
            case (uint)AmazonStar_Protocol.AS_G2U_JOIN_LOBBY_COMPLETE:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_JOIN_LOBBY_COMPLETE!!");
                AmazonStar_Join_Recv.Instance.Recv_JoinLobbyComplete(command);
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_SPIN_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_SPIN_ACK!!");
                AmazonStar_Join_Recv.Instance.Recv_MainGameSpinAck(command);
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_SPIN_SETTLE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_SPIN_SETTLE_ACK!!");
                AmazonStar_Join_Recv.Instance.Recv_MainGameSpinSettleAck(command);
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_DOUBLE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_DOUBLE_ACK!!");
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_DOUBLE_SPIN_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_DOUBLE_SPIN_ACK!!");
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_DOUBLE_SETTLE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_DOUBLE_SETTLE_ACK!!");
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_DOUBLE_LEAVE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_DOUBLE_LEAVE_ACK!!");
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_FREE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_FREE_ACK!!");
                AmazonStar_Join_Recv.Instance.Recv_FreeGame(command);
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_FREE_SETTLE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_FREE_SETTLE_ACK!!");
                AmazonStar_Join_Recv.Instance.Recv_FreeGameSettle(command);
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_SUNTEMPLE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_SUNTEMPLE_ACK!!");
                AmazonStar_Join_Recv.Instance.Recv_SunTemple(command);
                break;
            case (uint)AmazonStar_Protocol.AS_G2U_SUNTEMPLE_SETTLE_ACK:
                UnityEngine.Debug.Log("OnCommand -----------AmazonStar_Protocol.AS_G2U_SUNTEMPLE_SETTLE_ACK!!");
                AmazonStar_Join_Recv.Instance.Recv_SunTempleSettle(command);
                break;
        }
    }

    void OnExitThemeCB()
    {
        // Clearing the flag makes the next Start register the client and wait for a fresh lobby
        // join.
        AmazonStar_GameData.m_bJoinLobbyComplete = false;
    }

    /// <summary>
    /// Restores the scene from the recover data after a lobby join or reconnect: bet levels, money,
    /// reel positions, and then the mode the server reports. Main mode resumes at INIT. Free and
    /// sun-temple modes rebuild the bet, lock the top bar and re-enter the special game
    /// immediately, without the usual transition delay.
    /// </summary>
    public void After_Recv_JoinLobbyComplete()
    {
        GlobalResource.TopBar.SetAllBtnsDisable(false);
        SetGameState(AmazonStar_GameData.m_recoverData.m_iGameState);

        //更新投注線數級別
        int[] betLevelArray = new int[AmazonStar_GameData.m_ThemeSetting.m_vecLineBetRange.Count];
        // Each allowed line bet is scaled by the ratio. For example, range {1, 2, 5} with ratio 10
        // gives levels {10, 20, 50}.
        for (int i = 0; i < betLevelArray.Length; i++)
        {
            betLevelArray[i] = AmazonStar_GameData.m_ThemeSetting.m_vecLineBetRange[i] * AmazonStar_GameData.m_ThemeSetting.m_iRatio;
        }
        GlobalResource.SlotBar.SetBetLevel(betLevelArray);

        //先更新User身上金錢
        _updUsrMoney(AmazonStarClient.Instance.m_userClient.money, true);

        //針對轉輪到上次停輪的位置
        for (int i = 0; i < wheelsControl.m_wheels.Length; i++)
        {
            // Indexes the saved symbol list by wheel index, so the list needs at least as many
            // entries as there are wheels.
            wheelsControl.SetSymbol(i, AmazonStar_GameData.m_recoverData.m_vecLastMainSymbols[i]);
        }
        //Scatter轉輪一定要停在上次的位置 [0] [] []
        scatterWheelsControl.SetSymbol(0, 1);
        scatterWheelsControl.SetSymbol(1, 0);
        scatterWheelsControl.SetSymbol(2, 1);

        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            m_mgrStateStatePre = m_mgrStateStateNow;
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_INIT;
            _setSlotBtnStu(BtnState.WAIT_TO_SPIN);
            GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_MAIN);
            m_MainGameBG.SetActive(true);
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            // Rebuilds the total bet as line bet times 9. For example, a saved line bet of 20
            // gives 180, which later divides the free-game total win for the big-win odds.
            mTotalBetThisTime = AmazonStar_GameData.m_recoverData.m_iLastLineBet * 9;
            GlobalResource.SlotBar.SetBetForce(AmazonStar_GameData.m_recoverData.m_iLastLineBet);
            //StartBtn顯示，只能Start不能Stop
            GlobalResource.TopBar.SetAllBtnsDisable(true);
            _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
            // Passing true skips the transition wait, so the free-game background and
            // WAIT_FREE_GAME_START are set within a frame.
            IntoFreeGame(AmazonStar_GameData.m_recoverData.m_iRemainingTimes, true);
            mTotalWin = AmazonStar_GameData.m_recoverData.m_iLastTotalWin;
            GlobalResource.SlotBar.SetWinMoneyNow(mTotalWin);
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE)
        {
            mTotalBetThisTime = AmazonStar_GameData.m_recoverData.m_iLastLineBet * 9;
            GlobalResource.SlotBar.SetBetForce(AmazonStar_GameData.m_recoverData.m_iLastLineBet);
            //斗內遊戲都是不能Spin
            GlobalResource.TopBar.SetAllBtnsDisable(true);
            int levelOfBouns = AmazonStar_GameData.m_recoverData.m_iSunTempleLevel;
            // At level 3 the bonus game is loaded straight away, with no transform effect and no
            // restored button results.
            if (levelOfBouns == 3)
            {
                _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
                StartCoroutine(IntoBounsGame(true, levelOfBouns, true));
                mTotalWin = AmazonStar_GameData.m_recoverData.m_iLastTotalWin;
                GlobalResource.SlotBar.SetWinMoneyNow(mTotalWin);
            }
            else
            {
                // Levels 0 and 1 use the saved button list as it is. Level 2 gets a new list with
                // only the first two saved entries, so that level needs at least two saved values.
                if (levelOfBouns < 2)
                {
                    bounsManager.m_bounsLvControl[levelOfBouns].m_listOfResultNow = AmazonStar_GameData.m_recoverData.m_vecSunTempleButton;
                }
                else
                {
                    bounsManager.m_bounsLvControl[levelOfBouns].m_listOfResultNow = new List<int>();
                    var savedButtons = AmazonStar_GameData.m_recoverData.m_vecSunTempleButton;
                    bounsManager.m_bounsLvControl[levelOfBouns].m_listOfResultNow.Add(savedButtons[0]);
                    bounsManager.m_bounsLvControl[levelOfBouns].m_listOfResultNow.Add(savedButtons[1]);
                }
                StartCoroutine(transformEffectControl.ShowEffect(AmazonStar_TransformEffectControl.TransformTo.TRANSFORM_TO_BOUNS));
                _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
                StartCoroutine(IntoBounsGame(true, levelOfBouns, true));
                mTotalWin = AmazonStar_GameData.m_recoverData.m_iLastTotalWin;
                GlobalResource.SlotBar.SetWinMoneyNow(mTotalWin);
            }
        }
        // The scene is then revealed by resetting and enabling the black-mask alpha tween.
        // DelayAndPlay waits out its duration before doing anything else.
        AmazonStarClient.Instance.SetLoadingBarReady();

        //開場淡入畫面
        m_blackMask.ResetToBeginning();
        m_blackMask.enabled = true;

        StartCoroutine(DelayAndPlay());
    }

    /// <summary>
    /// For a recovered free or sun-temple game, runs the same handler that normally follows a
    /// transform effect once the fade-in ends. This enables the Start button, or the bonus sound
    /// and music, that a live transition would have set up.
    /// </summary>
    IEnumerator DelayAndPlay()
    {
        yield return new WaitForSeconds(m_blackMask.duration);
        if (m_gameStateNow != AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            After_TransformEffectEnd();
        }
    }

    IEnumerator DelayAndPlaySound(float waitTime, AudioClip sound)
    {
        yield return new WaitForSeconds(waitTime);
        GlobalResource.SoundManager.Play(sound, false);
    }

    /// <summary>
    /// rightNow sets the top-bar amount at once through SetMoneyNow, while false goes through
    /// SetMoney. Either way the slot bar gets the same amount and recomputes m_bCanSpinNext, with
    /// the ignore flag false.
    /// </summary>
    void _updUsrMoney(int money, bool rightNow)
    {
        trace("(_updUsrMoney)");
        if (rightNow)
        {
            GlobalResource.TopBar.SetMoneyNow(money);
        }
        else
        {
            GlobalResource.TopBar.SetMoney(money);
        }
        GlobalResource.SlotBar.SetMoney(money, out m_bCanSpinNext, false);
    }

    public void UpdateReghtNow()
    {
        _updUsrMoney(AmazonStarClient.Instance.m_userClient.money, true);
    }
    // 收到SPIN返回
    public void After_Recv_MainGameSpinAck()
    {
        // Moving to WAIT_DO_STOP is what lets a spin-button press now count as Stop in
        // onSpinClick.
        m_mgrStateStatePre = m_mgrStateStateNow;
        m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT_DO_STOP;

        for (int i = 0; i < wheelsControl.m_wheels.Length; i++)
        {
            wheelsControl.m_wheels[i].GetComponent<AmazonStar_SymbolControl>().m_iIndexOfResultSymbol = AmazonStar_GameData.m_MainGameSpin.m_vecMainSymbols[i];
        }
        //如果SPIN數據中西服列全為PerWin代表此次輪迴為PerWin
        bool isPreWin = true;
        int firstSymbol = -1;
        for (int i = 0; i < AmazonStar_GameData.m_MainGameSpin.m_vecMainSymbols.Count - 1; i++)
        {
            if (firstSymbol == -1)
            {
                firstSymbol = AmazonStar_GameData.m_MainGameSpin.m_vecMainSymbols[i];
            }
            else if (firstSymbol != AmazonStar_GameData.m_MainGameSpin.m_vecMainSymbols[i])
            {
                isPreWin = false;
                break;
            }
        }
        // Hands the loaded results and the pre-win decision to the wheel control.
        wheelsControl.m_bIsGetResult = true;
        wheelsControl.m_bIsPreWin    = isPreWin;
    }
    void After_Recv_FreeGameAck()
    {
        m_mgrStateStatePre = m_mgrStateStateNow;
        // Free spins move to WAIT rather than WAIT_DO_STOP. Because Update polls for Stop only in
        // WAIT_DO_STOP, a free spin cannot be stopped early.
        m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT;

        for (int i = 0; i < wheelsControl.m_wheels.Length; i++)
        {
            wheelsControl.m_wheels[i].GetComponent<AmazonStar_SymbolControl>().m_iIndexOfResultSymbol = AmazonStar_GameData.m_FreeGame.m_vecMainSymbols[i];
        }
        //如果SPIN數據中西服列全為PerWin代表此次輪迴為PerWin
        bool isPreWin = true;
        int firstSymbol = -1;
        for (int i = 0; i < AmazonStar_GameData.m_FreeGame.m_vecMainSymbols.Count - 1; i++)
        {
            if (firstSymbol == -1)
            {
                firstSymbol = AmazonStar_GameData.m_FreeGame.m_vecMainSymbols[i];
            }
            else if (firstSymbol != AmazonStar_GameData.m_FreeGame.m_vecMainSymbols[i])
            {
                isPreWin = false;
                break;
            }
        }
        wheelsControl.m_bIsGetResult = true;
        wheelsControl.m_bIsPreWin    = isPreWin;
        //更改Free Game場景上的剩餘次數
        m_NumberOfFreeGame.text = AmazonStar_GameData.m_FreeGame.m_iRemainingTimes.ToString();
    }
    // Main game中所有轉輪結束時
    private void After_AllWheelsStop()
    {
        // Clears the result flags so the next spin starts without a stale result. The manager then
        // waits in WAIT until the line-effect or scatter chain calls back.
        wheelsControl.m_bIsGetResult = false;
        wheelsControl.m_bIsPreWin = false;
        m_mgrStateStatePre = m_mgrStateStateNow;
        m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT;//continue to wait spin Ack

        Debug.Log("-----------------------------\n" +
            "-----------------------------\n" +
                      "------ALL WHEELS STOP!!------\n" +
            "-----------------------------\n" +
            "-----------------------------");

        int holdSymbol = -1;            //檢查太陽動畫是否有播放
        float delayTime      = 0f;              //檢查是否有播放
        //轉輪動畫停止聲音
        GlobalResource.SoundManager.StopSound();
        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)  // 此狀態只有在MainGame中可以
        {
            int indexOfLastWheelSymbol = AmazonStar_GameData.m_MainGameSpin.m_vecMainSymbols[AmazonStar_GameData.m_MainGameSpin.m_vecMainSymbols.Count - 1];
            // In main mode only, when the last wheel shows the symbol ID of the final
            // SlotGame_SymbolInfo entry, the round goes to the scatter wheels instead of the line
            // effects. Free mode never checks for this.
            if (indexOfLastWheelSymbol == AmazonStar_Define.SlotGame_SymbolInfo[AmazonStar_Define.SlotGame_SymbolInfo.Length - 1].m_SymbolID && m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
            {
                _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
                //執行Scatter Game
                IntoScatter();
                GlobalResource.SoundManager.Play(GlobalResource.SoundManager._scatterGetSunSymbol, false);
                //顯示贏得金錢
                GlobalResource.SlotBar.SetWinMoneyNow(AmazonStar_GameData.m_MainGameSpin.m_iWin);
            }
            else
            {
                holdSymbol = AmazonStar_GameData.m_MainGameSpin.m_iHoldSymbol;
                //執行動畫
                if (holdSymbol != -1)
                {
                    delayTime = 1.5f;
                    GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameLastWheelPreWinHitWin, false);
                }

                StartCoroutine(RunMainGameLineEffect(delayTime));
            }
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            holdSymbol = AmazonStar_GameData.m_FreeGame.m_iHoldSymbol;
            //執行動畫
            if (holdSymbol != -1)
            {
                delayTime = 1.5f;
                GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameLastWheelPreWinHitWin, false);
            }

            StartCoroutine(RunMainGameLineEffect(delayTime));
        }
    }

    /// <summary>
    /// Loads the scatter wheel results and derives the pre-win and win flags from the special
    /// symbols. Pre-win needs the first and last values equal, and win also needs the first and
    /// second equal. For example, {2,5,2} gives pre-win only, and {2,2,2} gives both.
    /// </summary>
    void IntoScatter()
    {
        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._scatterIntoScatter, false);
        //設定Scatter轉輪滾動結果
        for (int i = 0; i < scatterWheelsControl.m_wheels.Length; i++)
        {
            scatterWheelsControl.m_wheels[i].GetComponent<AmazonStar_ScatterSymbolControl>().m_iIndexOfResultSymbol = AmazonStar_GameData.m_MainGameSpin.m_vecSpecialSymbols[i];
        }

        //判斷是否有PreWin跟Win
        bool isPreWin = false;
        bool isWin    = false;
        if (AmazonStar_GameData.m_MainGameSpin.m_vecSpecialSymbols[0] == AmazonStar_GameData.m_MainGameSpin.m_vecSpecialSymbols[AmazonStar_GameData.m_MainGameSpin.m_vecSpecialSymbols.Count - 1])
        {
            isPreWin = true;
            if (AmazonStar_GameData.m_MainGameSpin.m_vecSpecialSymbols[0] == AmazonStar_GameData.m_MainGameSpin.m_vecSpecialSymbols[1])
            {
                isWin = true;
            }
        }
        //太陽進入動畫
        wheelsControl.m_SunSymbolAnimeControl.StartEffect(true);
        //scatter轉輪進入
        scatterWheelsControl.StopCoroutine("ScatterWheelsOut");
        StartCoroutine(scatterWheelsControl.ScatterWheelsIn());

        scatterWheelsControl.m_bIsGetResult = true;
        scatterWheelsControl.m_IsScatterDown = false;
        scatterWheelsControl.m_bIsPreWin    = isPreWin;
        scatterWheelsControl.m_bIsWin       = isWin;
    }

    // Scatter中所有轉輪結束時
    private void After_AllScatterWheelsStop()
    {
        Debug.Log("-----------------------------\n" +
            "-----------------------------\n" +
                      "------ALL SCATTER WHEELS STOP!!------\n" +
            "-----------------------------\n" +
            "-----------------------------");

        //更新滾完撿到錢，太陽三兄弟播動畫之前就加錢
        _updUsrMoney(AmazonStarClient.Instance.m_userClient.money, true);
        //接下來狀態：
        //1. 沒有中Scatter, 回到main game
        //2. 免遊戲
        //3. 斗內遊戲
        if (AmazonStar_GameData.m_MainGameSpin.m_iNextGameState == (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            //播放沒有scatter失敗音效
            StartCoroutine(DelayAndPlaySound(0.2f, GlobalResource.SoundManager._scatterWheelsFail));

            //主輪軸淡出
            scatterWheelsControl.HideAllSymbolGlowEffect();
            // The 1.5 is passed as the coroutine argument by name, so the exit animation runs on
            // the scatter control itself.
            scatterWheelsControl.StartCoroutine("ScatterWheelsOut", 1.5f);
            //關掉第6輪太陽光環
            wheelsControl.HideCircleEffect(6);
            // Wheel 6 loses its circle effect and its sprite takes a fixed tint.
            wheelsControl.m_wheels[6].GetComponent<UISprite>().color = new Color(144f / 255f, 144f / 255f, 144f / 255f);

            //太陽關閉
            wheelsControl.m_SunSymbolAnimeControl.gameObject.SetActive(false);

            AmazonStar_Join_Send.Instance.Send_MainGame_Spin_Settle();
        }
        else if (AmazonStar_GameData.m_MainGameSpin.m_iNextGameState == (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE
            || AmazonStar_GameData.m_MainGameSpin.m_iNextGameState == (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE)
        {
            GlobalResource.SlotBar.SetWinMoneyNow(0);
            GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameLastWheelPreWinHitWin, false);
            if (AmazonStar_GameData.m_MainGameSpin.m_iNextGameState == (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
            {
                //去Free遊戲前撥放音效 Into Free Games!!
                StartCoroutine(DelayAndPlaySound(GlobalResource.SoundManager._mainGameLastWheelPreWinHitWin.length - 0.5f, GlobalResource.SoundManager._scatterIntoFreeGameTextSound));
            }
            else
            {
                //去斗內遊戲前撥放音效 Into bouns games!!
                StartCoroutine(DelayAndPlaySound(GlobalResource.SoundManager._mainGameLastWheelPreWinHitWin.length - 0.5f, GlobalResource.SoundManager._scatterIntoBounsGameTextSound));
            }
            AmazonStar_Join_Send.Instance.Send_MainGame_Spin_Settle();
        }
    }
    /// <summary>
    /// Reached when a transform effect ends, and directly from DelayAndPlay after recovery. Free
    /// mode enables the Start button and free-game music. Sun temple either sends selection 0 at
    /// once when the bonus manager is in BOUNES_GAME_STATE_4, or allows bonus sounds; in both cases
    /// it then starts the bonus music.
    /// </summary>
    void After_TransformEffectEnd()
    {
        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            _setSlotBtnStu(BtnState.WAIT_TO_START);
            GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_FREE);
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE)
        {
            if (bounsManager.m_bounesGameStateNow == AmazonStar_BounsManager.BounesGameState.BOUNES_GAME_STATE_4)
            {   //要五杯，自動送出即可
                AmazonStar_Join_Send.Instance.Send_SunTempleSelect(0);
            }
            else
            {   //可以在BonusGame放音效
                bounsManager.CanPlaySound();
            }
            
            bounsManager.PlayBGM();
        }
    }

    //進出斗內遊戲
    public IEnumerator IntoBounsGame(bool goIn, int level = 0, bool switchImmediate = false)
    {
        if (goIn == true)
        {
            if (!switchImmediate)
            {
                yield return new WaitForSeconds(transformEffectControl.m_tpUpPart.duration + transformEffectControl.delayTimeForIn + 3f);
            }

            //關閉太陽
            wheelsControl.m_SunSymbolAnimeControl.StopEffect();

            //BounsGames進場
            bounsManager.gameObject.SetActive(true);
            m_mainGameRoot.SetActive(false);
            bounsManager.LoadBounsLevel(level, true);
            //如果為AUTO，斗內遊戲全鎖住
            if (mbIsAutoSpin == true)
            {
                _setSlotBtnStu(BtnState.DISABLE_ALL);
            }
        }
        else
        {
            GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_MAIN);
            bounsManager.ResetBouns();
            m_mainGameRoot.SetActive(true);
            if (mbIsAutoSpin == true)
            {
                _setSlotBtnStu(BtnState.DISABLE_ALL);
            }
        }
    }

    //進出免費遊戲
    void IntoFreeGame(int numberOfFreeGame, bool switchImmediate = false)
    {
        StartCoroutine(FreeGameBG_FadeEffect(true, numberOfFreeGame, switchImmediate));
    }
    /// <summary>
    /// Entering waits for the transform unless switchImmediate is set. Setting the background tween
    /// duration to 0 makes the following wait last a single frame, so the backgrounds swap at once.
    /// The method then moves to WAIT_FREE_GAME_START so Start clicks are accepted. The exit branch
    /// has no yield, so it finishes within the StartCoroutine call.
    /// </summary>
    IEnumerator FreeGameBG_FadeEffect(bool goIn, int numberOfFreeGame = 0, bool switchImmediate = false)
    {
        GlobalResource.SoundManager.StopMusic();
        m_tweenAlphaOfFreeGameBG.ResetToBeginning();
        if (goIn == true)
        {
            if (!switchImmediate)
            {
                yield return new WaitForSeconds(transformEffectControl.m_tpUpPart.duration + transformEffectControl.delayTimeForIn + 3f);
            }

            //進場
            m_tweenAlphaOfNumberOfFreeGame.ResetToBeginning();
            m_tweenAlphaOfNumberOfFreeGame.enabled = true;

            m_tweenAlphaOfFreeGameBG.enabled = true;

            m_tweenAlphaOfFreeGameBG.duration = 0f;
            yield return new WaitForSeconds(m_tweenAlphaOfFreeGameBG.duration);
            m_MainGameBG.SetActive(false);
            m_FreeGameBG.SetActive(true);

            m_mgrStateStatePre = m_mgrStateStateNow;
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT_FREE_GAME_START;

            m_NumberOfFreeGame.text = numberOfFreeGame.ToString();

            GlobalResource.SoundManager.StopMusic();
        }
        else
        {
            //退場
            m_MainGameBG.SetActive(true);
            m_FreeGameBG.SetActive(false);
            GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_MAIN);
        }
    }

    /// <summary>
    /// After the optional delay, collects the win-line indexes for the current mode and queues them
    /// on the wheel control. If SetWinLineIndexArray returns false, neither effect starts here.
    /// Outside main and free modes the lists stay empty.
    /// </summary>
    IEnumerator RunMainGameLineEffect(float delayTime = 0)
    {
        yield return new WaitForSeconds(delayTime);

        List<int> indexList = new List<int>();
        List<iG16_WinLine> _vecWinLines = new List<iG16_WinLine>();
        int _iHoldSymbol = -1;

        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            _vecWinLines = AmazonStar_GameData.m_MainGameSpin.m_vecWinLines;
            _iHoldSymbol = AmazonStar_GameData.m_MainGameSpin.m_iHoldSymbol;
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            _vecWinLines = AmazonStar_GameData.m_FreeGame.m_vecWinLines;
            _iHoldSymbol = AmazonStar_GameData.m_FreeGame.m_iHoldSymbol;
        }

        for (int i = 0; i < _vecWinLines.Count; i++)
        {
            indexList.Add(_vecWinLines[i].m_lineIndex);
        }
        //輪軸Line有中，設定Index並且先排隊輪軸Line特效先
        bool isIndexSet = wheelsControl.SetWinLineIndexArray(indexList);

        // 最後一顆Sybmol是否要動畫
        if (isIndexSet && _iHoldSymbol == -1)
        {
            //播放轉輪動畫
            wheelsControl.BeginRunLine();
        }
        else if (isIndexSet && _iHoldSymbol != -1)
        {
            GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameAllOfKind, false);
            wheelsControl.BeginShowWinLine();
        }
    }

    //Rolling下一個線的效果時，短聲音然後跑錢，並且值要轉換
    public void RunLineEffectSwitch(int indexOfWinline)
    {
        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameRunLineEffect, false);
        List<iG16_WinLine> _vecWinLines = new List<iG16_WinLine>();
        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            _vecWinLines = AmazonStar_GameData.m_MainGameSpin.m_vecWinLines;
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            _vecWinLines = AmazonStar_GameData.m_FreeGame.m_vecWinLines;
        }
        mTotalWin += _vecWinLines[indexOfWinline].m_lineWin;
        GlobalResource.SlotBar.SetWinMoneyNow(mTotalWin);
    }

    //停止轉輪線顯示效果
    public void RunLineEffectEndAndCheckBigWin()
    {
        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            float winOdds = (float)AmazonStar_GameData.m_MainGameSpin.m_iWin / mTotalBetThisTime;
            GlobalResource.SlotBar.SetWinMoneyNow(AmazonStar_GameData.m_MainGameSpin.m_iWin);

            _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
            //檢查可不可以進大獎遊戲
            if (winOdds >= 10f)
            {
                //執行bigwin動畫, 並且作後續處理
                float delayTimeOfBigEffect = 2f;
                StartCoroutine(m_BigWinControl.StartEffect(AmazonStar_GameData.m_MainGameSpin.m_iWin, winOdds, false, delayTimeOfBigEffect));
            }
            else
            {
                //大於0才有聲音
                if (AmazonStar_GameData.m_MainGameSpin.m_iWin > 0)
                {
                    if (winOdds >= 6.6f)
                    {
                        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameLineEffect[2], false);
                    }
                    else if (winOdds >= 3.3f)
                    {
                        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameLineEffect[1], false);
                    }
                    else
                    {
                        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._mainGameLineEffect[0], false);
                    }
                }
                //不是大獎，直接送出SETTLE
                AmazonStar_Join_Send.Instance.Send_MainGame_Spin_Settle();
            }
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            AmazonStar_Join_Send.Instance.Send_FreeGame_Spin_Settle();
        }
    }

    // 免遊戲結束
    public void ExitFromFreeGame()
    {
        float winOdds = (float)AmazonStar_GameData.m_FreeGame.m_iTotalWin / mTotalBetThisTime;
        float delayTime = 2f;
        if (AmazonStar_GameData.m_FreeGame.m_iThisWin == 0)
        {
            delayTime = 0.5f;
        }
        StartCoroutine(DelayAndFadeOutToMainGame(delayTime, winOdds));
    }

    /// <summary>
    /// Shows the settled money and switches to the server's next mode. Main waits in DelayAndEnd
    /// before returning to INIT. Free and sun temple start the transform effect and then the
    /// delayed entry into the special game.
    /// </summary>
    public void AfterGetMainGame_Spin_Settle()
    {
        _updUsrMoney(AmazonStarClient.Instance.m_userClient.money, true);
        SetGameState(AmazonStar_GameData.m_MainGameSpin.m_iNextGameState);

        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            StartCoroutine(DelayAndEnd());
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            StartCoroutine(transformEffectControl.ShowEffect(AmazonStar_TransformEffectControl.TransformTo.TRANSFORM_TO_FREE_GAME));
            IntoFreeGame(AmazonStar_GameData.m_MainGameSpin.m_iBonusTotalTimes);
        }
        else if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE)
        {
            StartCoroutine(transformEffectControl.ShowEffect(AmazonStar_TransformEffectControl.TransformTo.TRANSFORM_TO_BOUNS));
            StartCoroutine(IntoBounsGame(true));
        }
    }
    /// <summary>
    /// Keeps spinning while the settle still reports free mode. Any other next state ends the free
    /// game through the fade back to main.
    /// </summary>
    public void AfterGetFreeGame_Spin_Settle()
    {
        _updUsrMoney(AmazonStarClient.Instance.m_userClient.money, true);
        SetGameState(AmazonStar_GameData.m_FreeGame.m_iNextGameState);

        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            StartCoroutine(PrepeareNextFreeSpin());
        }
        else
        {
            Debug.Log("FreeGame  END!!!!!!!");
            ExitFromFreeGame();
        }
    }
    /// <summary>
    /// Waits 2 seconds after a winning free spin, or 0.5 seconds after a losing one, before
    /// accepting Start again. Because m_bStartBtnClick is cleared only by _initFlag and
    /// onReconnectNotify, after the first Start press each return to this state begins the next
    /// free spin on the following frame.
    /// </summary>
    IEnumerator PrepeareNextFreeSpin()
    {
        float waitTime = 2f;
        if (AmazonStar_GameData.m_FreeGame.m_iThisWin == 0)
        {
            waitTime = 0.5f;
        }
        yield return new WaitForSeconds(waitTime);
        _updUsrMoney(AmazonStarClient.Instance.m_userClient.money, true);
        m_mgrStateStatePre = m_mgrStateStateNow;
        m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT_FREE_GAME_START;
    }

    /// <summary>
    /// A main-game big win (false) sends the settle. The end-of-special-game big win (true) waits
    /// for the player to press Take instead.
    /// </summary>
    public void AfterBigWinRunFin(bool isFromScatter)
    {
        if (isFromScatter == false)
        {
            AmazonStar_Join_Send.Instance.Send_MainGame_Spin_Settle();
        }
        else
        {
            _setSlotBtnStu(BtnState.WAIT_TO_TAKE);
        }
    }

    /// <summary>
    /// Take closes the big-win and line effects, then runs DelayAndEnd with the back-from-free
    /// path. That path waits 0 seconds before INIT.
    /// </summary>
    void AfterClickTake()
    {
        ForceInfoPageOff();
        _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
        //關閉BigWin特效
        m_BigWinControl.HideAllEffect();
        wheelsControl.HideAllLineEffect(Color.white, true);
        StartCoroutine(DelayAndEnd(true));
    }

    /// <summary>
    /// Fades to black (alpha 0 to 1), swaps the scene according to the mode that just ended, waits
    /// again, fades back (1 to 0), then shows the total win with the big-win effect in its
    /// Take-button variant. If the previous mode was neither free nor sun temple, the shown win
    /// stays 0.
    /// </summary>
    public IEnumerator DelayAndFadeOutToMainGame(float waitSecs, float odds)
    {
        yield return new WaitForSeconds(waitSecs);
        int win = 0;
        m_blackMask.from = 0f;
        m_blackMask.to   = 1f;
        m_blackMask.ResetToBeginning();
        m_blackMask.enabled = true;

        yield return new WaitForSeconds(m_blackMask.duration);
        wheelsControl.HideAllLineEffect(Color.white, true);
        // m_gameStatePre holds whatever SetGameState replaced last, so this needs the settle
        // handler to have switched the state exactly once since the special game ended.
        if (m_gameStatePre == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            StartCoroutine(FreeGameBG_FadeEffect(false));
            m_tweenAlphaOfNumberOfFreeGame.ResetToBeginning();
            win = AmazonStar_GameData.m_FreeGame.m_iTotalWin;
        }
        else if (m_gameStatePre == AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE)
        {
            StartCoroutine(IntoBounsGame(false));
            win = AmazonStar_GameData.m_SunTemple.m_iTotalWin;
            m_MainGameBG.SetActive(true);
        }
        yield return new WaitForSeconds(m_blackMask.duration);

        m_blackMask.from = 1f;
        m_blackMask.to   = 0f;
        m_blackMask.ResetToBeginning();
        m_blackMask.enabled = true;

        yield return new WaitForSeconds(m_blackMask.duration);
        StartCoroutine(m_BigWinControl.StartEffect(win, odds, true));
    }


    /// <summary>
    /// Changing the bet clears every trace of the previous round's win, including line effects,
    /// big-win effect, sounds and the win display, and mutes symbol sounds until the next spin
    /// starts.
    /// </summary>
    void AfterClickSubOrPlusBtnOfBet()
    {
        //當按減數或加注線數，顯示HIT音效並且把前面的中獎金錢顯示清空
        wheelsControl.HideAllLineEffect(Color.white, true);
        m_BigWinControl.HideAllEffect();
        m_isCanPlaySymbolSound = false;
        GlobalResource.SoundManager.StopSound();
        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._sysPressBetPerLine, false);
        ForceInfoPageOff();
        GlobalResource.SlotBar.SetWinMoneyNow(0);
    }

    //return to hal
    public void onBtnHomeClick()
    {
        // Stops sounds and music before leaving the game and returning to game selection.
        GlobalResource.SoundManager.StopSound();
        GlobalResource.SoundManager.StopMusic();
        AmazonStar.AmazonStarClient.Instance.Leave();
        AmazonStar.AmazonStarClient.Instance.OnReturnSelectGame();
    }

    //Spin 按下去
    public void WaitSpinClick()
    {
        if (m_bSpinStartClick == true)
        {
            m_isCanPlaySymbolSound = true;
            m_mgrStateStatePre = m_mgrStateStateNow;
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT_SPIN_ACK;

            //先更新User身上金錢
            GlobalResource.TopBar.SetMoneyNow(AmazonStarClient.Instance.m_userClient.money - mTotalBetThisTime);
            // The request carries the total bet divided by the ratio, using integer division. For
            // example, 90 with ratio 10 sends 9, and 95 would also send 9.
            AmazonStar_Join_Send.Instance.Send_MainGame_Spin(mTotalBetThisTime / AmazonStar_GameData.m_ThemeSetting.m_iRatio);
            GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinStopRightNow);

            // The wheels spin without a stopping point until After_Recv_MainGameSpinAck supplies
            // the results.
            wheelsControl.PlayNoStop();
            _setSlotBtnStu(BtnState.WAIT_TO_STOP);
            GlobalResource.TopBar.SetAllBtnsDisable(true);
            //一開始先把money清成0
            GlobalResource.SlotBar.SetWinMoneyNow(0);
            mTotalWin = 0;
        }
    }

    //Start閃過去
    void WaitStartClick()
    {
        if (m_bStartBtnClick == true)
        {
            m_mgrStateStatePre = m_mgrStateStateNow;
            // Moving to WAIT before sending keeps the following frames from sending a second
            // free-spin request.
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT;
            AmazonStar_Join_Send.Instance.Send_FreeGame_Spin();

            // Auto-spin locks everything. Manual play gets the DISABLE_IN_START layout while the
            // free spin runs.
            if (mbIsAutoSpin)
            {
                _setSlotBtnStu(BtnState.DISABLE_ALL);
            }
            else
            {
                _setSlotBtnStu(BtnState.DISABLE_IN_START);
            }
            wheelsControl.m_SunSymbolAnimeControl.StopEffect();
            wheelsControl.PlayNoStop();
        }
    }

    //SPIN按下STOP
    void WaitStopClick()
    {

        if (m_bSpinStopClick == true)
        {
            // Leaving WAIT_DO_STOP keeps the stop from repeating each frame. The wheels are then
            // told to stop, and After_AllWheelsStop continues the chain.
            m_mgrStateStatePre = m_mgrStateStateNow;
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT;

            _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
            GlobalResource.SoundManager.StopSound();
            wheelsControl.AllWheelsStop();
        }
    }

    /// <summary>
    /// Toggle callback from the slot bar. The auto-spin button is shown directly only when in main
    /// and the last result leads back to main. Otherwise the locked layout is reapplied. While a
    /// spin click is awaited, init() runs again to set the bar for the new mode.
    /// </summary>
    public void onAutoSpinStateChg(bool isAutoSpin)
    {
        // Logs the old mode, because the assignment follows.
        trace("(onAutoSpinStateChg) bInAutoSpin = " + mbIsAutoSpin);
        mbIsAutoSpin = isAutoSpin;
        Debug.Log(" ############################  m_bAutoSpin = " + mbIsAutoSpin);
        GlobalResource.SoundManager.Play(GlobalResource.SoundManager._sysAutoPlaySwitch, false);
        if (m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
        {
            if (AmazonStar_GameData.m_MainGameSpin.m_iNextGameState == (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN)
            {
                GlobalResource.SlotBar.SetAutoSpinBtnActive(mbIsAutoSpin);
            }
            else
            {
                _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
            }
        }
        else
        {
            _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
        }
        if (m_mgrStateStateNow == AmazonStar_Define.AS_ManagerState.AS_WAIT_SPIN_CLICK)
        {
            m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_INIT;
        }
    }

    /// <summary>
    /// Updates money and locks the bar, then waits before returning to INIT. The wait is 0 for a
    /// manual main spin with no win or after Take; 2 for an auto-spin win not coming from sun
    /// temple; 0.5 for an auto-spin loss or any return from sun temple; 2 otherwise. For example,
    /// auto-spin with win 0 passes the first test only for the 2-second default, then drops to 0.5.
    /// </summary>
    public IEnumerator DelayAndEnd(bool isBackFromFreeGame = false)
    {
        _updUsrMoney(AmazonStarClient.Instance.m_userClient.money, true);
        _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
        float waitTime = 2f;
        if ((AmazonStar_GameData.m_MainGameSpin.m_iWin == 0 && !mbIsAutoSpin && m_gameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN) ||
            isBackFromFreeGame == true)
        {
            waitTime = 0;
        }
        if (!isBackFromFreeGame)
        {
            if (AmazonStar_GameData.m_MainGameSpin.m_iWin != 0 && mbIsAutoSpin == true && m_gameStatePre != AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE)
            {
                waitTime = 2;
            }
            else if ((AmazonStar_GameData.m_MainGameSpin.m_iWin == 0 && mbIsAutoSpin == true) || m_gameStatePre == AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE)
            {
                waitTime = 0.5f;
            }
        }
        yield return new WaitForSeconds(waitTime);
        m_mgrStateStatePre = m_mgrStateStateNow;
        m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_INIT;
    }

    /// <summary>
    /// Serves both Spin and Stop, depending on the manager state. The state changes only in the
    /// next Update, so a single call never sets both flags. A spin that fails the money gate is
    /// dropped before the bet is recorded.
    /// </summary>
    public void onSpinClick(int totalbet)
    {
        ForceInfoPageOff();
        if (m_mgrStateStateNow == AmazonStar_Define.AS_ManagerState.AS_WAIT_SPIN_CLICK)
        {
            //按SPIN時，不論如何先關閉bigWin特效
            m_BigWinControl.HideAllEffect();
            if (!_chkMaxMinGate())
            {
                return;
            }
            mTotalBetThisTime = totalbet;
            m_bSpinStartClick = true;
            trace("(回回回 onSpinClick - SPIN 回回回)");
        }
        if (m_mgrStateStateNow == AmazonStar_Define.AS_ManagerState.AS_WAIT_DO_STOP)
        {
            m_bSpinStopClick = true;
            trace("(回回回 onSpinClick - STOP 回回回)");
        }
    }

    /// <summary>
    /// A Start press counts only while the manager waits for a free spin to begin.
    /// </summary>
    void onStartClick()
    {
        ForceInfoPageOff();
        if (m_mgrStateStateNow == AmazonStar_Define.AS_ManagerState.AS_WAIT_FREE_GAME_START)
        {
            m_bStartBtnClick = true;
        }
    }

    /// <summary>
    /// With bPrintSame false, a message identical to the previous one is skipped. The default true
    /// prints every message.
    /// </summary>
    void trace(string msg, bool bPrintSame = true)
    {
        if (m_szBefMsg == msg && bPrintSame == false)
        {
            return;
        }
        DebugConsole.Log(msg, Color.white);
        m_szBefMsg = msg;
    }
    #region 洗分相關

    //檢查是否在門檻內，可以轉
    bool _chkMaxMinGate(bool bShowMsg = true)
    {
        iG16_ThemeSetting _themeSetting = AmazonStar_GameData.m_ThemeSetting;
        int usrMoney = AmazonStarClient.Instance.m_userClient.money;
        if (usrMoney < _themeSetting.m_iMinGate)
        {
            if (bShowMsg == true)
            {
                _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical,
                                                      TopViewModel.MessageUI_BtnType.OnlyConfirm,
                                                      igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM),
                                                      _onMsgBoxEnd,
                                                      null);
            }
            return false;
        }
        if (_themeSetting.m_iMaxGate > 0 && usrMoney >= _themeSetting.m_iMaxGate)
        {
            if (bShowMsg == true)
            {
                _setSlotBtnStu(BtnState.DISABLE_AUTONOT);
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical,
                                                      TopViewModel.MessageUI_BtnType.OnlyConfirm,
                                                      igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM),
                                                      _onMsgBoxEnd,
                                                      null);
            }
            return false;
        }
        return true;
    }


    void _onMsgBoxEnd()
    {
        _setSlotBtnStu(BtnState.WAIT_TO_SPIN);
    }
    #endregion
    /// <summary>
    /// Starts from locked defaults, lets the case overwrite all eight flags, and pushes them to the
    /// slot bar in a fixed order. A value without a case keeps the defaults, which match
    /// DISABLE_ALL.
    /// </summary>
    public void _setSlotBtnStu(BtnState state)
    {
        bool positiveNegativeBtnsDisable = true;
        bool spinBtnDisable = true;
        bool spinBtnActive = true;
        bool startBtnDisable = true;
        bool startBtnActive = false;
        bool autoSpinBtnActive = false;
        bool takeBtnDisable = true;
        bool takeBtnActive = false;

        switch (state)
        {
            case BtnState.DISABLE_AUTONOT:
                positiveNegativeBtnsDisable = true;
                spinBtnDisable = true;
                spinBtnActive = true;
                startBtnDisable = true;
                startBtnActive = false;
                autoSpinBtnActive = mbIsAutoSpin;
                takeBtnDisable = true;
                takeBtnActive = false;
                break;
            case BtnState.DISABLE_ALL:
                positiveNegativeBtnsDisable = true;
                spinBtnDisable = true;
                spinBtnActive = true;
                startBtnDisable = true;
                startBtnActive = false;
                autoSpinBtnActive = false;
                takeBtnDisable = true;
                takeBtnActive = false;
                break;
            // The bet buttons stay locked while auto-spin is on, so the bet cannot change between
            // automatic spins.
            case BtnState.WAIT_TO_SPIN:
                positiveNegativeBtnsDisable = mbIsAutoSpin;
                spinBtnDisable = false;
                spinBtnActive = true;
                startBtnDisable = true;
                startBtnActive = false;
                autoSpinBtnActive = mbIsAutoSpin;
                takeBtnDisable = true;
                takeBtnActive = false;
                break;
            case BtnState.WAIT_TO_STOP:
                positiveNegativeBtnsDisable = true;
                spinBtnDisable = false;
                spinBtnActive = true;
                startBtnDisable = true;
                startBtnActive = false;
                autoSpinBtnActive = mbIsAutoSpin;
                takeBtnDisable = true;
                takeBtnActive = false;
                break;
            case BtnState.WAIT_TO_START:
                positiveNegativeBtnsDisable = true;
                spinBtnDisable = true;
                spinBtnActive = false;
                startBtnDisable = false;
                startBtnActive = true;
                autoSpinBtnActive = false;
                takeBtnDisable = true;
                takeBtnActive = false;
                break;
            // The Start button stays shown and enabled next to Take.
            case BtnState.WAIT_TO_TAKE:
                positiveNegativeBtnsDisable = true;
                spinBtnDisable = true;
                spinBtnActive = false;
                startBtnDisable = false;
                startBtnActive = true;
                autoSpinBtnActive = false;
                takeBtnDisable = false;
                takeBtnActive = true;
                break;
            case BtnState.DISABLE_IN_START:
                positiveNegativeBtnsDisable = true;
                spinBtnDisable = true;
                spinBtnActive = false;
                startBtnDisable = true;
                startBtnActive = true;
                autoSpinBtnActive = false;
                takeBtnDisable = false;
                takeBtnActive = false;
                break;
        }
        GlobalResource.SlotBar.SetPositiveNegativeBtnsDisable(positiveNegativeBtnsDisable);
        GlobalResource.SlotBar.SetSpinBtnDisable(spinBtnDisable);
        GlobalResource.SlotBar.SetSpinBtnActive(spinBtnActive);
        GlobalResource.SlotBar.SetStartBtnDisable(startBtnDisable);
        GlobalResource.SlotBar.SetStartBtnActive(startBtnActive);
        GlobalResource.SlotBar.SetAutoSpinBtnActive(autoSpinBtnActive);
        GlobalResource.SlotBar.SetTakeBtnDisable(takeBtnDisable);
        GlobalResource.SlotBar.SetTakeBtnActive(takeBtnActive);
    }
    //設定GameState
    public void SetGameState(int stateInt)
    {
        m_gameStatePre = m_gameStateNow;
        switch (stateInt)
        {
            case (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_NONE:
                m_gameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_NONE;
                break;

            case (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN:
                m_gameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN;
                break;
            case (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_DOUBLE:
                m_gameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_DOUBLE;
                break;
            case (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE:
                m_gameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE;
                break;
            case (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE:
                m_gameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE;
                break;
            default:
                m_gameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_NONE;
                break;
        }
        Debug.Log("m_gameStatePre: " + m_gameStatePre.ToString());
        Debug.Log("m_gameStateNow: " + m_gameStateNow.ToString());
    }

    /// <summary>
    /// Drops the join state for this game and for Dolphin_GameData, clears a pending Start press
    /// and registers again. WAIT_JOIN_COMPLETE keeps Update idle until After_Recv_JoinLobbyComplete
    /// rebuilds the scene from recover data.
    /// </summary>
    public void onReconnectNotify()
    {
        // 重置遊戲伺服器參數
        Dolphin_GameData.m_bJoinLobbyComplete = false;
        AmazonStar_GameData.m_bJoinLobbyComplete = false;
        m_bStartBtnClick = false;

        ClientNetwork.Instance.RegistGameClient(AmazonStarClient.Instance, 3204, "IG_AmazonStar");
        m_mgrStateStateNow = AmazonStar_Define.AS_ManagerState.AS_WAIT_JOIN_COMPLETE;
    }

    public void onMoneyChange(int money)
    {
    }

    /// <summary>
    /// Replaces any pending amount with this one and applies it at once.
    /// </summary>
    public void onMoneyAdded(int money, int addMoney)
    {
        m_iAddMoney = addMoney;
        _addUsrMoney();
    }

    /// <summary>
    /// Adds to the pending amount and applies it only when the message is confirmed. Two additions
    /// of 50 before a confirm add 100 at the first confirm. The second confirm then adds 0, because
    /// _addUsrMoney has reset the pending amount.
    /// </summary>
    public void onLiveMoneyAdded(int money, int addMoney)
    {
        m_iAddMoney += addMoney;

        TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical,
                                              TopViewModel.MessageUI_BtnType.OnlyConfirm,
                                              "LiveMoneyAdded : " + addMoney,
                                              _addUsrMoney,
                                              null);
    }


    void _addUsrMoney()
    {
        GlobalResource.TopBar.AddMoney(m_iAddMoney);
        m_iAddMoney = 0;
        // After the top bar is credited, the slot bar receives the client's current money and
        // recomputes m_bCanSpinNext, honouring m_bIgnoreCheckBtn.
        GlobalResource.SlotBar.SetMoney(AmazonStarClient.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);


    }

    /// <summary>
    /// Sends the test line bet times 9 without dividing by the ratio and without changing the
    /// manager state or buttons. For example, 10 sends 90.
    /// </summary>
    public void MainGame_Spin_ForTest()
    {
        AmazonStar_Join_Send.Instance.Send_MainGame_Spin(m_iBetForTest * 9);

        wheelsControl.PlayNoStop();
    }
    public void MainGame_Spin_Settle_ForTest()
    {
        AmazonStar_Join_Send.Instance.Send_MainGame_Spin_Settle();
    }
    public void FreeGame_Spin_ForTest()
    {
        AmazonStar_Join_Send.Instance.Send_FreeGame_Spin();
    }
    public void FreeGame_Spin_Settle_ForTest()
    {
        AmazonStar_Join_Send.Instance.Send_FreeGame_Spin_Settle();
    }
    public void SunTemple_Select_ForTest()
    {
        AmazonStar_Join_Send.Instance.Send_SunTempleSelect(m_iSelectForTest);
    }
    public void SunTemple_Select_Settle_ForTest()
    {
        AmazonStar_Join_Send.Instance.Send_SunTempleSelect_Settle();
    }

}
