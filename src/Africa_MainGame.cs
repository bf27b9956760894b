/*
 * Runs the main screen of a five-reel slot as a state machine that Update advances once per frame.
 * UI buttons and server replies arrive as callbacks that only set flags or fields, and the handler
 * for the current state polls those flags and moves m_stu on. A round goes from the spin click
 * through the spin request and its ack, the left-to-right reel stops with bonus frames and sounds,
 * and the settle request and its ack. It then shows the win lines and win panels, may run a
 * free-game or jackpot round, and returns to the spin wait. Results, bets and reel data are read
 * from the static Africa_GameData fields, and handlers park in WAIT while a coroutine or callback
 * decides the next state.
 */
using UnityEngine;
using System;
using System.Collections;
using igaming;
using iGamingDll;
using imSlotInfo;
using AfricanWildlife;
using igamingslib;

/// <summary>
/// m_goMainPnlObj and m_lPlayLabel are public so they can be set in the Unity inspector; the bonus
/// steps and _initFlag use them directly.
/// </summary>
public class Africa_MainGame : MonoBehaviour
{
    /// <summary>
    /// References cached in Start from the singletons and GlobalResource; every state handler uses
    /// them, and Unity runs Start before the first Update.
    /// </summary>
    Africa_GlobalResource GlobalResource;
    Africa_SlotBtnMgr SlotBtnMgr;
    WheelMgr m_WheelMgr;
    Africa_Join_Send JoinSend;
    Africa_MainSoundmgr SndMgr;

    /// <summary>
    /// Update has no case for NONE or WAIT, so a handler sets WAIT when it must not run again next
    /// frame; a coroutine, a later callback or the handler's own last line then sets the real next
    /// state.
    /// </summary>
    private enum State
    {
        NONE = -1,
        WAIT,
        WAIT_JOIN_COMPLETE,
        INIT,
        WAIT_SPIN_CLICK,
        WAIT_SPIN_ACK,
        DO_STOP,
        SEND_SETTLE,
        WAIT_SETTLE_ACK,
        SHOW_RESULT,
        SHOW_INTO_BONUS,
        CHANGE_INTO_BONUS,
        CHK_BONUS_END,
        CHANGE_INTO_JP,
        CHK_JP_END,
        SHOW_YOU_WIN,
        WAIT_MONEY_ROLLING
    }

    /// <summary>
    /// m_stu is the state Update dispatches on; it starts as NONE, so nothing runs until Start sets
    /// WAIT_JOIN_COMPLETE.
    /// </summary>
    State m_stu = State.NONE;
    State m_prestu = State.NONE;

    public GameObject m_goMainPnlObj;

    /// <summary>
    /// Set by onRecvJoinLobbyComplete and cleared by onReconnectNotify; WaitJoinComplete reads it
    /// only to decide whether to resume a free game from the recover data. It is separate from the
    /// static Africa_GameData.m_bJoinLobbyComplete, which gates the join wait itself.
    /// </summary>
    private bool m_bJoinLobbyComplete = false;

    private bool m_bSpinAck = false;             //收到SpinAck
    private bool m_bSettleAck = false;           //收到SpinSettleAck
    private bool m_bCheatAck = false;            //收到CheatAck
    /// <summary>
    /// Line count used to split the total bet into a per-line bet for the spin request, e.g. a
    /// total of 500 sends 10 per line; integer division drops any remainder, so 520 also sends 10.
    /// </summary>
    private int m_iLine = 50;                    
    private int m_iTotalBet;                     //玩家總共下注金額 (ex：line=1, playbet = 10, totalbet = 10)
    private bool m_bAutoSpin = false;            //決定是否使用自動繼續轉的功能
    private bool m_bMoneyRollingDone = false;        //拉桿表演結束後，金錢數數字向上加到使用者的金額
    private bool m_bCanSpinNext = false;         //使用者下注金額是否滿足下一場遊戲
    private bool m_bSpinStartClick;              //轉輪下，玩家按下開始鍵
    private bool m_bSpinStopClick;               //轉輪下，玩家按下停止轉輪
    private int m_iAddMoney;                     //完成拉桿表演，金錢數數字要向上加
    private bool m_bIgnoreCheckBtn;              //忽略檢查轉輪下面的按鍵狀態
    private int m_iplayBetNow;                  //目前的下注值
    private int m_iplayBetPre;                  //上一次的下注值
    public UILabel m_lPlayLabel;
    private bool m_bHaveWildtoShow = false;    // 確認是否要顯示Wild動畫
    private bool m_bFstLineResult = false;    // 為了確認 Wild 動畫顯示完成
    private bool m_bLineResultShow = false;      //在完成表演線後，設定為true
    private bool m_bShowYouWinOK = false;        //顯示 YouWin 面板完成
    private bool m_bLoopResultShow = false;      //不斷播放行表演線 
    private int m_iBonusStartReel = 0;         //看哪一輪開始出現BOunus動畫
    private bool m_bShowFrame = false;        //再看這一輪是否要時間Frame出來
    private bool m_bBonusAniIsShow = false;   //進入Bonus時，轉輪出現動畫開始
    private int m_iBonusAniCompleteTimes = 0;   //Bonus的動畫表演
    private bool m_bBonusAniDone = false;       //確認Bonus的轉輪動畫是否完成
    private bool m_bBonusBlackBGShow = false;   //確認是否已打開遮罩
    public int m_iBonusSymbolAudioCount = 0; //開始Bonus轉輪音效
    /// <summary>
    /// One flag per reel, set by _ChkStopAudio when the spin ack arrives and read by DoStop to play
    /// the bonus symbol sound instead of the plain stop sound for that reel.
    /// </summary>
    public bool[] m_bBonusSymAudio = new bool[5];
    private bool m_bShowWinLineLoop = false;    //決定是否輪播線的動畫
    /// <summary>
    /// Position in ShowResultMgr.m_vecWinLineList of the next line the loop coroutine shows; when
    /// it equals the list length the coroutine shows all lines together and resets it to 0.
    /// </summary>
    private int m_iWinLineNowIndex;            //將線的ErrorCode和Index對應起來，當輪播時才知道要顯示哪個Index的線

    //Show Result Audio Control
    private float m_fStopReelAudioVol = .80f;

    // 線段和線段見輪播的 waiting time
    private float m_fWaitLoopTime = 1.3f;

    #region Unity callbacks

    /// <summary>
    /// Holds the loop coroutine's enumerator; WaitSpinClick creates a new one before each
    /// StartCoroutine because a finished enumerator can't run again.
    /// </summary>
    private IEnumerator onLoopLine = null;

    // Use this for initialization
    void Start ()
    {
        GlobalResource = Africa_GlobalResource.Instance;
        SlotBtnMgr = Africa_SlotBtnMgr.Instance;
        m_WheelMgr = GlobalResource.m_WheelMgr;
        JoinSend = Africa_Join_Send.Instance;
        SndMgr = GlobalResource.m_MainSndMgr;

        // The game client is registered only outside local mode and only when the static join flag
        // is clear, so reopening the scene after a completed join skips a second registration;
        // OnExitThemeCB and onReconnectNotify clear that flag.
        if (!iG_cmdSender.Instance.isLocalMode && !Africa_GameData.m_bJoinLobbyComplete)
            ClientNetwork.Instance.RegistGameClient(Africa_Client.Instance, 3210, "IG_AfricanWildlife");

        onLoopLine = _onLoopWinLineAni();

        #region Add Delegate

		// TopBar's rolling-finish callback is set again whenever the bonus or jackpot round hands
		// control back.
		GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
		// All top-bar buttons stay disabled until init() runs after the join is complete.
		GlobalResource.TopBar.SetAllBtnsDisable(true);
        GlobalResource.TopBar.SetHomeBtnClickedCB(onBtnHomeClick);
        GlobalResource.TopBar.SetInfoBtnClickedCB(onInfoClick);
        // The info panel reacts to a press on it as well as to the top bar's info button; both
        // paths toggle the panel and reset the result display.
        UIEventListener.Get(GlobalResource.InfoHnd.m_goInfo).onPress = onInfoPress;

        GlobalResource.SlotBar.SetSpinBtnClickedCB(onSpinClick);
        GlobalResource.SlotBar.SetChangeAutoSpinStateCB(onAutoSpinStateChg);
        GlobalResource.SlotBar.SetPositiveBtnClickedCB(onPositiveBtnClick);
        GlobalResource.SlotBar.SetNegativeBtnClickedCB(onNegativeBtnClick);

		// The you-win number animation reports its end through onShowYouWinOK, which ShowYouWin
		// polls.
		GlobalResource.YouWinHnd.m_numAniWin.SetFinishRollingCB(onShowYouWinOK);
		SndMgr.BONUS_FREE_BG.volume = 0.3f;

		Africa_Client.Instance.m_dgExitThemeCB = OnExitThemeCB;

        iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();

        #endregion

        // From here Update polls WaitJoinComplete until the join data is in.
        m_stu = State.WAIT_JOIN_COMPLETE;
    }

    // Update is called once per frame
    void Update ()
    {
        // Each case runs one step of the current state; NONE and WAIT have no case, so those
        // frames do nothing.
        switch (m_stu)
        {
            case State.WAIT_JOIN_COMPLETE: WaitJoinComplete(); break;
            case State.INIT: init(); break;
            case State.WAIT_SPIN_CLICK: WaitSpinClick(); break;
            case State.WAIT_SPIN_ACK: WaitSpinAck(); break;
            case State.DO_STOP: DoStop(); break;
            case State.SEND_SETTLE: SendSettle(); break;
            case State.WAIT_SETTLE_ACK: WaitSettleAck(); break;
            case State.SHOW_RESULT: ShowResult(); break;
            case State.SHOW_INTO_BONUS: ShowIntoBonus(); break;
            case State.CHANGE_INTO_BONUS: ChangeIntoBonus(); break;
            case State.CHK_BONUS_END: ChkBonusEnd(); break;
            case State.CHANGE_INTO_JP: ChangeIntoJP(); break;
            case State.CHK_JP_END: ChkJPEnd(); break;
            case State.SHOW_YOU_WIN: ShowYouWin(); break;
            case State.WAIT_MONEY_ROLLING: WaitMoneyRolling(); break;
        }
    }

    void OnEnable()
    {
        // Delegates are assigned with =, replacing whatever handler was set before, so only this
        // object receives the join, spin, settle and money events while enabled.
        Africa_Client.Instance.delegateJoinOK = onRecvJoin;
        Africa_Join_Recv.Instance.dgJoinLobbyComplete = onRecvJoinLobbyComplete;
        Africa_Join_Recv.Instance.dgSpinAck = onRecvSpinAck;
        Africa_Join_Recv.Instance.dgSpinSettleAck = onRecvSpinSettleAck;
        Africa_Join_Recv.Instance.dgCheatAck = onRecvCheatAck;
        // Jackpot traffic is wired straight between the receiver, the jackpot controller and the
        // sender, so the jackpot round talks to the server without passing through this class.
        Africa_Join_Recv.Instance.dgJPStartAck = S4R_JpGameCtrl.Instance.onRecvStartAck;
        Africa_Join_Recv.Instance.dgJPSpinAck = S4R_JpGameCtrl.Instance.onRecvSpinAck;
        Africa_Join_Recv.Instance.dgJPSettleAck = S4R_JpGameCtrl.Instance.onRecvSettleAck;
        Africa_Join_Recv.Instance.dgBroadcastJPAck = S4R_JpGameCtrl.Instance.onBroadcastJpAck;
        S4R_JpGameCtrl.Instance.m_sendStartReq = Africa_Join_Send.Instance.Send_JPStartReq;
        S4R_JpGameCtrl.Instance.m_sendSpinReq = Africa_Join_Send.Instance.Send_JPSpinReq;
        S4R_JpGameCtrl.Instance.m_sendSettleReq = Africa_Join_Send.Instance.Send_JPSettleReq;

        Africa_Client.Instance.dgOnMoneyChange = onMoneyChange;
        Africa_Client.Instance.dgOnMoneyAdded = onMoneyAdded;
        Africa_Client.Instance.dgOnLiveMoneyAdded = onLiveMoneyAdded;
        Africa_Client.Instance.dgOnReconnectNotify = onReconnectNotify;
    }

    void OnDisable()
    {
        // Removes this object's join, spin, settle and money handlers so a disabled instance gets
        // no further events of those kinds.
        Africa_Client.Instance.delegateJoinOK -= onRecvJoin;
        Africa_Join_Recv.Instance.dgJoinLobbyComplete -= onRecvJoinLobbyComplete;
        Africa_Join_Recv.Instance.dgSpinAck -= onRecvSpinAck;
        Africa_Join_Recv.Instance.dgSpinSettleAck -= onRecvSpinSettleAck;
        Africa_Join_Recv.Instance.dgCheatAck -= onRecvCheatAck;

        Africa_Client.Instance.dgOnMoneyChange -= onMoneyChange;
        Africa_Client.Instance.dgOnMoneyAdded -= onMoneyAdded;
        Africa_Client.Instance.dgOnLiveMoneyAdded -= onLiveMoneyAdded;
        Africa_Client.Instance.dgOnReconnectNotify -= onReconnectNotify;
    }

    #endregion

    #region State

    /// <summary>
    /// Polled each frame until the static join flag is set; it then loads reel strips, starting
    /// faces, ratio, bet levels, balance and jackpot board from Africa_GameData and chooses the
    /// next state. Reconnects come back through here as well.
    /// </summary>
    void WaitJoinComplete()
    {
        if (Africa_GameData.m_bJoinLobbyComplete)
        {
            // WAIT is set first so the check at the end can tell whether the resume branch has
            // already chosen a state.
            m_prestu = m_stu;
            m_stu = State.WAIT;

            // Reflash Ratio ( 1 ~ 4 ) and Reel State
            {
                // 設定營運給的Ratio
                for (int i = 0; i < 5; i++)
                {
                    // Reel data comes from the server join data, again after a reconnect.
                    GlobalResource.m_WheelMgr.m_GridHnd[i].m_vecReelFace.Clear();
                    // Each reel's strip list is cleared and refilled, so a second join after a
                    // reconnect replaces the strips instead of appending to them.
                    for (int j = 0; j < Africa_GameData.m_ReelInfo.m_vecMainGameReel[i].Reel.Count; j++)
                    {
                        GlobalResource.m_WheelMgr.m_GridHnd[i].m_vecReelFace.Add(Africa_GameData.m_ReelInfo.m_vecMainGameReel[i].Reel[j]);
                    }
                }

                // Shows the reel faces delivered with the join before any spin happens.
                GlobalResource.m_WheelMgr.setFirstSptReelFace(Africa_GameData.m_vecMainReelFace.ToArray());

                iG_RatioCtrl.Instance.Ratio = Africa_GameData.m_themeSetting.m_iRatio;
                Debug.Log("Africa_GameData.m_themeSetting.m_iRatio = " + Africa_GameData.m_themeSetting.m_iRatio);
            }

            // Set BetLevels Btn Menu
            {
                // The bet range list is copied into an int array because SetBetLevel takes an
                // array.
                var betLevelList = Africa_GameData.m_themeSetting.m_vecLineBetRange;
                int count = betLevelList.Count;
                int[] betLevels = new int[count];
                for (int idx = 0; idx < count; idx++)
                    betLevels[idx] = betLevelList[idx];

                GlobalResource.SlotBar.SetBetLevel(betLevels);
            }

            // Shows the joined balance on the top bar at once and also passes it to the slot bar,
            // which refreshes m_bCanSpinNext.
            _updUsrMoney(Africa_Client.Instance.m_userClient.money, true);

            //Set PJP Info
			S4R_JpGameCtrl.Instance.m_JpBoardMgr.SetJpLevel(Africa_GameData.m_themeSetting.m_pjpLevel);
			// The jackpot mode follows the current total bet; the bet buttons update it again
			// whenever the bet changes.
			S4R_JpGameCtrl.Instance.m_JpBoardMgr.UpdateJpMode(GlobalResource.SlotBar.GetNowTotalBet());

			S4R_JpGameCtrl.Instance.m_JpBoardMgr.SetJpValues(Africa_GameData.m_curJPBoardValues, false);

            // Only when the lobby-complete reply has arrived is the recover data checked; a saved
            // free-game status sends play straight into the bonus round, after which the game
            // returns to normal spins.
            if (m_bJoinLobbyComplete)
            {
                iG17_RecoverData recoverData = Africa_GameData.m_recoverData;
                if (recoverData.m_iStatus == (int)Africa_GameData.enGameState.SPIN_FREEGAME) //Game
                {
                    Africa_GameData.m_iNextStatus = (int)Africa_GameData.enGameState.SPIN_NORMAL;
                    // This skips init() and the loading-bar call below, since m_stu is no longer
                    // WAIT.
                    m_stu = State.CHANGE_INTO_BONUS;
                    SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Auto, m_bAutoSpin);
                }
            }

            if (m_stu == State.WAIT)
            {
				// On the normal path the loading bar is marked ready and init() runs on the next
				// frame.
				Africa_Client.Instance.SetLoadingBarReady();
                m_stu = State.INIT;
            }
        }
    }

    /// <summary>
    /// Prepares a new round in one frame: clears every per-round flag, releases the stop button,
    /// shows the reels as stopped and sets the buttons for manual or auto play before waiting for a
    /// spin click.
    /// </summary>
    void init()
    {
        m_prestu = m_stu;
        m_stu = State.WAIT;
        _initFlag();
        // Cleared so DoStop's left-to-right stop cascade runs again for the next spin.
        m_WheelMgr.m_bIsStopBtnPress = false;

        //對輪狀態要設定成停止
        GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);

        //看要不要進行autospin
        if (m_bAutoSpin)
        {
            SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Auto, m_bAutoSpin);
            GlobalResource.TopBar.SetAllBtnsDisable(true);
        }
        else
        {
            SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Click, m_bAutoSpin);
            GlobalResource.TopBar.SetAllBtnsDisable(false);
        }

        m_stu = State.WAIT_SPIN_CLICK;
    }

    /// <summary>
    /// Waits for onSpinClick to set m_bSpinStartClick; meanwhile, after a winning round, it
    /// restarts the win-line loop each time a pass finishes.
    /// </summary>
    void WaitSpinClick()
    {
        if (m_bSpinStartClick)
        {
            m_prestu = m_stu;
            m_stu = State.WAIT_SPIN_ACK;
            SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Auto, m_bAutoSpin);
            GlobalResource.TopBar.SetAllBtnsDisable(true);
            // Stays true for the whole round and is passed to each SlotBar.SetMoney call;
            // WaitMoneyRolling sets it back to the auto-spin flag.
            m_bIgnoreCheckBtn = true;

            // Clears the previous result, which also stops the win-line loop and every other
            // coroutine on this component.
            _initShow();
            GlobalResource.InfoHnd.clear();

            for (int idx = 0; idx < 5; ++idx)
                m_WheelMgr.m_GridHnd[idx].startRoll();
            // The spin request follows with the per-line bet m_iTotalBet / m_iLine and the line
            // count, e.g. 1000 / 50 sends 20 per line on 50 lines; the reels roll before the
            // reply, and WaitSpinAck hands them the result faces.
            SndMgr.PlayWheelBGM();

            //Send Api Spin
            JoinSend.Send_SpinReq(m_iTotalBet / m_iLine, m_iLine);
        }
        else if (m_bShowWinLineLoop && (Africa_GameData.m_iTotalWin > 0))
        {
            // Cleared at once so only one loop pass runs at a time; the pass sets it true again at
            // its end, which starts the next pass from here.
            m_bShowWinLineLoop = false;

            onLoopLine = _onLoopWinLineAni();
            StartCoroutine(onLoopLine);
        }
    }

    /// <summary>
    /// Waits for the spin ack, then shows the debited balance, hands the result faces to the wheel,
    /// marks which reels get a bonus frame and which get the bonus symbol sound, and lets the reels
    /// stop.
    /// </summary>
    void WaitSpinAck()
    {
        if (m_bSpinAck)
        {
            m_prestu = m_stu;
            m_stu = State.WAIT;

            _updUsrMoney(Africa_Client.Instance.m_userClient.money, true);

            // The wheel stops on m_vecFirstReelFace, while the frame check below reads
            // m_vecMainReelFace.
            m_WheelMgr.setResultReelFace(Africa_GameData.m_vecFirstReelFace.ToArray());
            _ChkFrameToShow();

            _ChkStopAudio();

            // m_bCanStop lets the wheel begin stopping, and the bar now shows the stop button.
            m_WheelMgr.m_bCanStop = true;
            SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Stop, m_bAutoSpin);
            m_stu = State.DO_STOP;
        }
    }

    /// <summary>
    /// Runs every frame while the reels stop. Once all have stopped it moves to SEND_SETTLE, but
    /// the rest of the method still runs in that frame. A stop click halts all five reels at once;
    /// otherwise the chained checks let at most one further reel stop per frame, and the sound
    /// chain plays at most one reel's stop sound per frame.
    /// </summary>
    void DoStop()
    {
        //轉輪停止     
        if (m_WheelMgr.checkAllReelStop() == true)
        {
            //停止 Wheel Audio，把Reel和Frame出來唸謎音效清除
            m_prestu = m_stu;
            m_stu = State.WAIT;
            SndMgr.StopMusic();
            // Clears the bonus frame sound that the cascade below may have started on sound order
            // Order_04.
            SndMgr.StopSoundbyOrder(enSound_Order.Order_04);

            {
                SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Auto, m_bAutoSpin);
            }
            m_stu = State.SEND_SETTLE;
        }

        //如果按下Stop明，所有的Wheel都要停止
        if (m_bSpinStopClick == true)
        {
            // A stop click sets m_bIsStopBtnPress, which also ends the cascade below for the rest
            // of this spin; init() clears it for the next spin.
            SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Auto, m_bAutoSpin);

            //初始化stop flag
            m_bSpinStopClick = false;
            m_WheelMgr.m_bIsStopBtnPress = true;

            //轉輪正式停止
            m_WheelMgr.m_GridHnd[0].isStopClick();
            m_WheelMgr.m_GridHnd[1].isStopClick();
            m_WheelMgr.m_GridHnd[2].isStopClick();
            m_WheelMgr.m_GridHnd[3].isStopClick();
            m_WheelMgr.m_GridHnd[4].isStopClick();

            //停止Wheel Sound，並且把stop按鈕的音效播放
            SndMgr.StopSound();
            // A single stop sound stands in for all five reels here.
            SndMgr.Play(SndMgr.REEL_STOP, false, m_fStopReelAudioVol);
        }

        //由左到右停止轉輪，並且Bonus已停止就停止出現出現Frame和軌跡動畫
        if (m_WheelMgr.m_bIsStopBtnPress == true)
            return;

        // The checks run from reel 3 down to reel 0, so when several reels are ready in one frame
        // only the highest is handled. m_bCanStopNextReel on reel n means reel n+1 may be dealt
        // with: if _ChkFrameToShow marked reel n+1, its big-frame coroutine starts with the bonus
        // sounds instead of a plain stop; otherwise reel n+1 is told to stop. Either way the flag
        // on reel n is cleared so this happens once.
        if (m_WheelMgr.m_GridHnd[3].m_bCanStopNextReel)
        {
            if (m_WheelMgr.m_GridHnd[4].m_bShowBigFrame)
            {
                StartCoroutine(m_WheelMgr.m_GridHnd[4].showBigFarme());

                // The bonus background loops and starts only if it isn't already playing, so
                // several framed reels in a row don't restart it.
                if (!SndMgr.BONUS_FREE_BG.isPlaying)
                    SndMgr.Play(SndMgr.BONUS_FREE_BG.clip, true, 0.4f);

                SndMgr.StopSoundbyOrder(enSound_Order.Order_04);
                SndMgr.PlaySoundByOrder(enSound_Order.Order_04, SndMgr.BONUS_FRAME, 0.3f, false);
                m_WheelMgr.m_GridHnd[3].m_bCanStopNextReel = false;
            }
            else
            {
                m_WheelMgr.m_GridHnd[4].m_bReelIsDoStop = true;
                m_WheelMgr.m_GridHnd[3].m_bCanStopNextReel = false;
            }
        }
        else if (m_WheelMgr.m_GridHnd[2].m_bCanStopNextReel)
        {
            if (m_WheelMgr.m_GridHnd[3].m_bShowBigFrame)
            {
                StartCoroutine(m_WheelMgr.m_GridHnd[3].showBigFarme());

                if (!SndMgr.BONUS_FREE_BG.isPlaying)
                    SndMgr.Play(SndMgr.BONUS_FREE_BG.clip, true, 0.4f);

                SndMgr.StopSoundbyOrder(enSound_Order.Order_04);
                SndMgr.PlaySoundByOrder(enSound_Order.Order_04, SndMgr.BONUS_FRAME, 0.3f, false);
                m_WheelMgr.m_GridHnd[2].m_bCanStopNextReel = false;
            }
            else
            {
                m_WheelMgr.m_GridHnd[3].m_bReelIsDoStop = true;
                m_WheelMgr.m_GridHnd[2].m_bCanStopNextReel = false;
            }
        }
        else if (m_WheelMgr.m_GridHnd[1].m_bCanStopNextReel)
        {
            if (m_WheelMgr.m_GridHnd[2].m_bShowBigFrame)
            {
                StartCoroutine(m_WheelMgr.m_GridHnd[2].showBigFarme());

                if (!SndMgr.BONUS_FREE_BG.isPlaying)
                    SndMgr.Play(SndMgr.BONUS_FREE_BG.clip, true, 0.4f);

                SndMgr.StopSoundbyOrder(enSound_Order.Order_04);
                SndMgr.PlaySoundByOrder(enSound_Order.Order_04, SndMgr.BONUS_FRAME, 0.3f, false);
                m_WheelMgr.m_GridHnd[1].m_bCanStopNextReel = false;
            }
            else
            {
                m_WheelMgr.m_GridHnd[2].m_bReelIsDoStop = true;
                m_WheelMgr.m_GridHnd[1].m_bCanStopNextReel = false;
            }
        }
        else if (m_WheelMgr.m_GridHnd[0].m_bCanStopNextReel)
        {
            if (m_WheelMgr.m_GridHnd[1].m_bShowBigFrame)
            {
                StartCoroutine(m_WheelMgr.m_GridHnd[1].showBigFarme());

                if (!SndMgr.BONUS_FREE_BG.isPlaying)
                    SndMgr.Play(SndMgr.BONUS_FREE_BG.clip, true, 0.4f);

                SndMgr.StopSoundbyOrder(enSound_Order.Order_04);
                SndMgr.PlaySoundByOrder(enSound_Order.Order_04, SndMgr.BONUS_FRAME, 0.3f, false);
                m_WheelMgr.m_GridHnd[0].m_bCanStopNextReel = false;
            }
            else
            {
                m_WheelMgr.m_GridHnd[1].m_bReelIsDoStop = true;
                m_WheelMgr.m_GridHnd[0].m_bCanStopNextReel = false;
            }
        }

        //每個Wheel停止時，顯示特殊音效，
        if (m_WheelMgr.m_GridHnd[0].m_bReelStopAudio)
        {
            // The chain runs from reel 0 up. For a reel flagged by _ChkStopAudio, m_bReelStopAudio
            // stays set until the wheel raises m_bBounsAudioPlay, and because the checks are
            // chained with else-if, later reels' sounds wait until then; a reel that isn't flagged
            // plays the plain stop sound and clears at once.
            if (m_bBonusSymAudio[0])
            {
                if (m_WheelMgr.m_GridHnd[0].m_bBounsAudioPlay)
                {
                    SndMgr.PlaySoundByOrder(enSound_Order.Order_05, SndMgr.BONUS_SYMBOL, 0.5f, false);
                    m_WheelMgr.m_GridHnd[0].m_bBounsAudioPlay = false;
                    m_WheelMgr.m_GridHnd[0].m_bReelStopAudio = false;
                }
            }
            else
            {
                SndMgr.Play(SndMgr.REEL_STOP, false, m_fStopReelAudioVol);
                m_WheelMgr.m_GridHnd[0].m_bReelStopAudio = false;
            }
        }
        else if (m_WheelMgr.m_GridHnd[1].m_bReelStopAudio)
        {
            if (m_bBonusSymAudio[1])
            {
                if (m_WheelMgr.m_GridHnd[1].m_bBounsAudioPlay)
                {
                    SndMgr.PlaySoundByOrder(enSound_Order.Order_05, SndMgr.BONUS_SYMBOL, 0.5f, false);
                    m_WheelMgr.m_GridHnd[1].m_bBounsAudioPlay = false;
                    m_WheelMgr.m_GridHnd[1].m_bReelStopAudio = false;
                }
            }
            else
            {
                SndMgr.Play(SndMgr.REEL_STOP, false, m_fStopReelAudioVol);
                m_WheelMgr.m_GridHnd[1].m_bReelStopAudio = false;
            }
        }
        else if (m_WheelMgr.m_GridHnd[2].m_bReelStopAudio)
        {
            if (m_bBonusSymAudio[2])
            {
                if (m_WheelMgr.m_GridHnd[2].m_bBounsAudioPlay)
                {
                    SndMgr.PlaySoundByOrder(enSound_Order.Order_05, SndMgr.BONUS_SYMBOL, 0.5f, false);
                    m_WheelMgr.m_GridHnd[2].m_bBounsAudioPlay = false;
                    m_WheelMgr.m_GridHnd[2].m_bReelStopAudio = false;
                }
            }
            else
            {
                SndMgr.Play(SndMgr.REEL_STOP, false, m_fStopReelAudioVol);
                m_WheelMgr.m_GridHnd[2].m_bReelStopAudio = false;
            }
        }
        else if (m_WheelMgr.m_GridHnd[3].m_bReelStopAudio)
        {
            if (m_bBonusSymAudio[3])
            {
                if (m_WheelMgr.m_GridHnd[3].m_bBounsAudioPlay)
                {
                    SndMgr.PlaySoundByOrder(enSound_Order.Order_05, SndMgr.BONUS_SYMBOL, 0.5f, false);
                    m_WheelMgr.m_GridHnd[3].m_bBounsAudioPlay = false;
                    m_WheelMgr.m_GridHnd[3].m_bReelStopAudio = false;
                }
            }
            else
            {
                SndMgr.Play(SndMgr.REEL_STOP, false, m_fStopReelAudioVol);
                m_WheelMgr.m_GridHnd[3].m_bReelStopAudio = false;
            }
        }
        else if (m_WheelMgr.m_GridHnd[4].m_bReelStopAudio)
        {
            if (m_bBonusSymAudio[4])
            {
                if (m_WheelMgr.m_GridHnd[4].m_bBounsAudioPlay)
                {
                    SndMgr.PlaySoundByOrder(enSound_Order.Order_05, SndMgr.BONUS_SYMBOL, 0.5f, false);
                    m_WheelMgr.m_GridHnd[4].m_bBounsAudioPlay = false;
                    m_WheelMgr.m_GridHnd[4].m_bReelStopAudio = false;
                }
            }
            else
            {
                SndMgr.Play(SndMgr.REEL_STOP, false, m_fStopReelAudioVol);
                m_WheelMgr.m_GridHnd[4].m_bReelStopAudio = false;
            }
        }
    }

    /// <summary>
    /// The request is sent once; the state moves on in the same call so it isn't repeated next
    /// frame.
    /// </summary>
    void SendSettle()
    {
        m_prestu = m_stu;
        m_stu = State.WAIT_SETTLE_ACK;
        JoinSend.Send_SpinSettleReq();
    }

    /// <summary>
    /// Waits for the settle ack, then decides how to show the result: a wild animation first,
    /// straight to the win lines, or no lines at all when nothing was won.
    /// </summary>
    void WaitSettleAck()
    {
        if (m_bSettleAck)
        {
            m_prestu = m_stu;

            // Logs reel 0's three shown symbols next to its three result symbols.
            Debug.Log("gridSymID = " + m_WheelMgr.m_GridHnd[0].m_vecGridSymbolID[0] + ", " + m_WheelMgr.m_GridHnd[0].m_vecGridSymbolID[1] + ", " + m_WheelMgr.m_GridHnd[0].m_vecGridSymbolID[2] + 
                                        ", ResultSymID = " + m_WheelMgr.m_GridHnd[0].m_vecResultSymbolID[0] + ", " + m_WheelMgr.m_GridHnd[0].m_vecResultSymbolID[1] + ", " + m_WheelMgr.m_GridHnd[0].m_vecResultSymbolID[2] + ", ");

            // 如果這局有中
            if (Africa_GameData.m_iTotalWin > 0)
            {
                // 箭 1 第二輪
                // 箭 2 第三輪
                // 箭 3 第四輪
                for (int i = 1; i < 4; i++)
                {
                    // m_vecMainReelFace holds 15 faces as three rows of five, so i, i + 5 and i +
                    // 10 are the three rows of reel i; e.g. i = 2 checks 2, 7 and 12. Only reels 1
                    // to 3 are checked, and a full column of wilds on any one of them triggers the
                    // animation.
                    if (Africa_GameData.m_vecMainReelFace[i] == ConstInGame.Symbol_Wild && 
                        Africa_GameData.m_vecMainReelFace[i + 5] == ConstInGame.Symbol_Wild && 
                        Africa_GameData.m_vecMainReelFace[i + 10] == ConstInGame.Symbol_Wild)
                    {
                        m_bHaveWildtoShow = true;
                        break;
                    }
                }

                // Music and sounds stop so the wild sound plays alone; ShowResult then waits for a
                // reel to report the animation finished.
                if (m_bHaveWildtoShow)
                {
                    // 把音效停止，顯示wild動畫
                    SndMgr.StopMusic();
                    SndMgr.StopSound();
                    m_WheelMgr.CanShowWild();
                    SndMgr.Play(SndMgr.WILD_ANI, false, m_fStopReelAudioVol);
                }
                else
                {
                    // 顯示這局有中
                    m_bFstLineResult = true;
                }
            }
            else
            {
                // With no win there are no lines to show, so ShowResult goes straight to the
                // end-of-result step.
                m_bLineResultShow = true;
            }
            m_stu = State.SHOW_RESULT;

        }
    }

    /// <summary>
    /// Runs every frame in SHOW_RESULT. It waits for the wild animation if one plays, starts the
    /// win-line display once, and after onLineResultOK has fired picks the next state from
    /// Africa_GameData.m_iNextStatus.
    /// </summary>
    void ShowResult()
    {
        // 確認顯示 Wild 動畫
        if (m_bHaveWildtoShow)
        {
            for (int i = 0; i < 5; ++i)
            {
                // The first reel that reports the wild finished releases the line display; the
                // loop stops there.
                if (m_WheelMgr.m_GridHnd[i].m_bIsWildFinished)
                {
                    m_bFstLineResult = true;
                    m_bHaveWildtoShow = false;
                    break;
                }
            }
        }

        // 開始播放這局的結果
        if (m_bFstLineResult)
        {
            // Cleared before the call so the lines and the win amount are shown only once.
            m_bFstLineResult = false;
            _onShowAllWinLine();
            GlobalResource.SlotBar.SetWinMoneyNow(Africa_GameData.m_iTotalWin);
        }

        
        if (m_bLineResultShow == true)
        {
            m_prestu = m_stu;
            m_stu = State.WAIT;
            SndMgr.StopSound();

            // The top bar jumps straight to the client's current balance.
            GlobalResource.TopBar.SetMoneyNow(Africa_Client.Instance.m_userClient.money);

            int winMoney = Africa_GameData.m_iTotalWin;

            // The next status decides what follows: a normal spin goes to a win panel or the money
            // step, a free game to the bonus intro, a jackpot game to the jackpot round.
            switch (Africa_GameData.m_iNextStatus)
            {
                case (int)Africa_GameData.enGameState.SPIN_NORMAL:
                    {
                        if (winMoney > 0)
                        {
                            // The panel depends on win divided by total bet. For example, win 1500
                            // on bet 50 gives 30, which shows the big-win panel; 50 or more shows
                            // mega-win; 10 or more shows the normal you-win panel. Below 10 no
                            // panel is shown. The divisor is the bet from GameData, not m_iTotalBet.
                            float fratio = (float)winMoney / Africa_GameData.m_iTotalBet;
                            if (fratio >= 50f)
                            {
                                GlobalResource.YouWinHnd.showMegaWin(winMoney);
                                SndMgr.Play(SndMgr.MEGA_WIN, false, 0.8f);
                                m_stu = State.SHOW_YOU_WIN;
                            }
                            else if (fratio >= 30f)
                            {
                                GlobalResource.YouWinHnd.showBigWin(winMoney);
                                SndMgr.Play(SndMgr.BIG_WIN, false, 0.8f);
                                m_stu = State.SHOW_YOU_WIN;
                            }
                            else if (fratio >= 10f)
                            {
                                GlobalResource.YouWinHnd.showYouWin(winMoney);
                                SndMgr.Play(SndMgr.BIG_WIN, false, 0.8f);
                                m_stu = State.SHOW_YOU_WIN;
                            }
                            else
                            {
                                // Below ten times the bet no panel shows and the money step
                                // follows directly.
                                m_stu = State.WAIT_MONEY_ROLLING;
                            }
                        }
                        else
                        {
                            m_stu = State.WAIT_MONEY_ROLLING;
                        }
                        break;
                    }
                case (int)Africa_GameData.enGameState.LOAD_FREE_GAME:
                    {
                        m_stu = State.SHOW_INTO_BONUS;
                        break;
                    }
                case (int)Africa_GameData.enGameState.LOAD_PJP_GAME:
                    {
                        m_stu = State.CHANGE_INTO_JP;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Runs every frame in SHOW_INTO_BONUS through four phases. Phase one plays the bonus animation
    /// on every bonus position and hides matching reel sprites; once any one run completes, phase
    /// two plays it again with onBonusAniOK; then a coroutine fades in a black cover after 0.5 s;
    /// when the cover is fully opaque the state moves to CHANGE_INTO_BONUS.
    /// </summary>
    void ShowIntoBonus()
    {
        

        if(m_bBonusAniIsShow == false && m_iBonusAniCompleteTimes == 0)
        {
            //在轉輪上面顯示Bonus動畫，如果它開始則關掉轉輪底圖
            for (int i = 0; i < ConstInGame.Array_Size_15; i++)
            {
                // Positions use the same 15-face layout as the wild check, so index i maps one to
                // one onto m_vecGoBonusAni.
                if (Africa_GameData.m_vecMainReelFace[i] == ConstInGame.Symbol_Bonus)
                {
                    GlobalResource.m_ShowResultMgr.m_vecGoBonusAni[i].SetActive(true);
                    // Plays frames 0 to 32 once; each completion calls onBonusAniCompleteOne, so
                    // the count becomes non-zero as soon as the first position finishes.
                    GlobalResource.m_ShowResultMgr.m_vecGoBonusAni[i].
                                                   GetComponent<iG_UISpriteAnimation>().PlayFromTo(0, 32, false, onBonusAniCompleteOne);
                    GlobalResource.m_ShowResultMgr.m_vecGoBonusAni[i].
                                                   GetComponent<iG_UISpriteAnimation>().enabled = true;
                }
            }

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Reel sprites named "symbol_013" are hidden while the animation plays over
                    // them; ChkBonusEnd and ChkJPEnd turn grid sprites back on through
                    // openAllGridSprite.
                    if(m_WheelMgr.m_GridHnd[i].m_vecSptReel[j].spriteName == "symbol_013")
                    {
                        m_WheelMgr.m_GridHnd[i].m_vecSptReel[j].gameObject.SetActive(false);
                    }
                }
            }

            GlobalResource.m_ShowResultMgr.m_goBonusAniPanel.SetActive(true);
            SndMgr.Play(SndMgr.BONUS_ANI, false, 0.5f);
            m_bBonusAniIsShow = true;
        }

        // Phase two starts in the first frame after any completion; clearing m_bBonusAniIsShow
        // stops it from starting again, and phase one can't repeat because the count is no longer
        // zero.
        if (m_bBonusAniIsShow == true && m_iBonusAniCompleteTimes != 0 && m_bBonusAniDone == false)
        {
            //把轉輪上面Bonus動畫表演完成
            for (int i = 0; i < ConstInGame.Array_Size_15; i++)
            {
                if (Africa_GameData.m_vecMainReelFace[i] == ConstInGame.Symbol_Bonus)
                {
                    GlobalResource.m_ShowResultMgr.m_vecGoBonusAni[i].
                                                   GetComponent<iG_UISpriteAnimation>().PlayFromTo(0, 32, false, onBonusAniOK);
                    GlobalResource.m_ShowResultMgr.m_vecGoBonusAni[i].
                                                   GetComponent<iG_UISpriteAnimation>().enabled = true;
                }
            }

            m_bBonusAniIsShow = false;
        }

        // m_bBonusAniDone is cleared right away so the delay coroutine starts only once; the
        // coroutine sets m_bBonusBlackBGShow after 0.5 s.
        if (m_bBonusAniDone == true && m_bBonusBlackBGShow == false)
        {
            //開始遮罩並切換輪次
            StartCoroutine(_delayToShowBlackBG());
            m_bBonusAniDone = false;
        }

        if (m_bBonusBlackBGShow == true)
        {
            // Waits until the cover's alpha equals exactly 1.0, the end value _BonusBlackBG gives
            // its tween.
            if (GlobalResource.m_BonusCtrl.m_tweenBK.transform.GetComponent<UISprite>().color.a == 1.0f)
            {
                m_stu = State.CHANGE_INTO_BONUS;
            }
        }        
    }

    /// <summary>
    /// Hides all 25 wild animation objects, resets the bonus animation count, hands play to the
    /// bonus controller and hides the main panel; it is also entered directly from WaitJoinComplete
    /// when a free game is resumed.
    /// </summary>
    void ChangeIntoBonus()
    {
        for (int i = 0; i < 5; i++)
        {
            m_WheelMgr.m_GridHnd[0].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[1].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[2].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[3].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[4].m_WildAni[i].SetActive(false);
        }

        m_iBonusAniCompleteTimes = 0;
        m_prestu = m_stu;
        m_stu = State.WAIT;

        //進輪游戲
        GlobalResource.m_BonusCtrl.StartIntoBonus();
        m_goMainPnlObj.SetActive(false);
        m_stu = State.CHK_BONUS_END;
    }

    /// <summary>
    /// Polls the bonus controller until it reports done, then restores the main panel and balance
    /// and goes either to a fresh spin or to the jackpot round according to m_iNextStatus.
    /// </summary>
    void ChkBonusEnd()
    {
        if (GlobalResource.m_BonusCtrl.m_bBonusFinish)
        {
            switch (Africa_GameData.m_iNextStatus)
            {
                case (int)Africa_GameData.enGameState.SPIN_NORMAL:
                    {
                        m_prestu = m_stu;
                        m_stu = State.INIT;
                        m_WheelMgr.openAllGridSprite();
                        m_goMainPnlObj.SetActive(true);
                        _initShow();
                       
                        _updUsrMoney(Africa_Client.Instance.m_userClient.money, true);

                        // Both rolling-finish callbacks are set again so they point at this
                        // class's handlers when main play resumes.
                        GlobalResource.YouWinHnd.m_numAniWin.SetFinishRollingCB(onShowYouWinOK);
                        GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
                        break;
                    }
                case (int)Africa_GameData.enGameState.LOAD_PJP_GAME:
                    {
                        m_prestu = m_stu;
                        m_stu = State.CHANGE_INTO_JP;
                        m_WheelMgr.openAllGridSprite();
                        m_goMainPnlObj.SetActive(true);
                        _initShow();

                        _updUsrMoney(Africa_Client.Instance.m_userClient.money, true);

                        GlobalResource.YouWinHnd.m_numAniWin.SetFinishRollingCB(onShowYouWinOK);
                        GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
                        break;
                    }
            }

        }
    }

    /// <summary>
    /// Runs for one frame: starts the jackpot round, after which CHK_JP_END polls for its end.
    /// </summary>
    void ChangeIntoJP()
    {
        m_prestu = m_stu;
        m_stu = State.WAIT;
        // The jackpot round is started with the total bet of the round that led here, also after a
        // resumed free game.
        S4R_JpGameCtrl.Instance.Spin4RichStart(Africa_GameData.m_iTotalBet);
        m_stu = State.CHK_JP_END;
    }

    /// <summary>
    /// Polls the jackpot controller; when it is finished the main panel and balance are restored as
    /// after a bonus that returns to normal spins, and the next frame runs init().
    /// </summary>
    void ChkJPEnd()
    {
        if (S4R_JpGameCtrl.Instance.IsJpGameFinish)
        {
            m_prestu = m_stu;
            m_stu = State.INIT;
            m_WheelMgr.openAllGridSprite();
            m_goMainPnlObj.SetActive(true);
            _initShow();

            _updUsrMoney(Africa_Client.Instance.m_userClient.money, true);

            GlobalResource.YouWinHnd.m_numAniWin.SetFinishRollingCB(onShowYouWinOK);
            GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
        }
    }

    /// <summary>
    /// Waits for the win panel's number animation to finish, then holds the panel 1.5 s before the
    /// money step.
    /// </summary>
    void ShowYouWin()
    {
        //面板結算結束進入錢加入
        if (m_bShowYouWinOK == true)
        {
            // WAIT keeps the delay coroutine from being started again on the next frame.
            m_stu = State.WAIT;
            StartCoroutine(_delayShowYouWin());
        }
    }

    /// <summary>
    /// Runs for one frame: updates the slot bar's balance, then resets m_bIgnoreCheckBtn to the
    /// auto-spin flag before waiting 0.1 s and running init().
    /// </summary>
    void WaitMoneyRolling()
    {
        m_stu = State.WAIT;

        // This call still uses the round's m_bIgnoreCheckBtn, which has been true since the spin
        // click.
        GlobalResource.SlotBar.SetMoney(Africa_Client.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);

        //轉輪狀態回到原始狀態
        {
            m_prestu = m_stu;
            m_bIgnoreCheckBtn = m_bAutoSpin;
            StartCoroutine(_waitToInit());
        }
    }

    /// <summary>
    /// Turns on the win-line loop only in manual play, restarts it from the first line, and sets
    /// INIT after 0.1 s; init() leaves m_bShowWinLineLoop as it is, so WaitSpinClick picks it up.
    /// </summary>
    private IEnumerator _waitToInit()
    {
        if(!m_bAutoSpin)
        {
            m_bShowWinLineLoop = true;
        }
        m_iWinLineNowIndex = 0;

        yield return new WaitForSeconds(.1f);

        m_stu = State.INIT;
        StopCoroutine("_waitToInit");
    }
    #endregion

    #region Private Func

    private IEnumerator _delayShowYouWin()
    {
        yield return new WaitForSeconds(1.5f);        
        m_stu = State.WAIT_MONEY_ROLLING;
    }

    /// <summary>
    /// Sets m_bBonusBlackBGShow before starting the fade, so ShowIntoBonus begins checking the
    /// cover's alpha from the next frame.
    /// </summary>
    private IEnumerator _delayToShowBlackBG()
    {
        yield return new WaitForSeconds(.5f);

        m_bBonusBlackBGShow = true;
        _BonusBlackBG();
    }

    private IEnumerator _onLoopWinLineAni()
    {
        var showResultMgr = GlobalResource.m_ShowResultMgr;

        //show linetag 的idx由小到大依序顯示
        if (m_iWinLineNowIndex < showResultMgr.m_vecWinLineList.Count)
        {
            m_fWaitLoopTime = 1.3f;
            SndMgr.StopSound();

            //線的資料顯示
            showResultMgr.clear();
            showResultMgr.disableWinFrame();
            showResultMgr.m_GoWinFramePanel.SetActive(false);
            showResultMgr.ShowLine(showResultMgr.m_vecWinLineList[m_iWinLineNowIndex], true);
            showResultMgr.showWinFrameGrid(showResultMgr.m_vecWinLineList[m_iWinLineNowIndex], Africa_GameData.m_vecWinLines[showResultMgr.m_vecWinLineList[m_iWinLineNowIndex]].m_vecSymbolWin);
            int winSymbol = 14;
            // The three Win_Symbol_ values for the line's first entry select face 10, 5 or 0 of
            // reel 0, and that face picks the sound. winSymbol keeps its starting value when none
            // of the three matches, and then a sound plays only if that value equals one of the
            // five animal constants.
            if (Africa_GameData.m_vecWinLines[showResultMgr.m_vecWinLineList[m_iWinLineNowIndex]].m_vecSymbolWin[0] == ConstInGame.Win_Symbol_One)
            {
                winSymbol = Africa_GameData.m_vecMainReelFace[ConstInGame.Array_Size_10];
            }
            else if (Africa_GameData.m_vecWinLines[showResultMgr.m_vecWinLineList[m_iWinLineNowIndex]].m_vecSymbolWin[0] == ConstInGame.Win_Symbol_Two)
            {
                winSymbol = Africa_GameData.m_vecMainReelFace[ConstInGame.Array_Size_05];
            }
            else if (Africa_GameData.m_vecWinLines[showResultMgr.m_vecWinLineList[m_iWinLineNowIndex]].m_vecSymbolWin[0] == ConstInGame.Win_Symbol_Three)
            {
                winSymbol = Africa_GameData.m_vecMainReelFace[ConstInGame.Array_Size_00];
            }


            // Reels 1 to 3 replay their wild only when the wild is still marked and this line has
            // a non-blank entry on that reel.
            if(m_WheelMgr.m_GridHnd[1].m_bStillShowWild && Africa_GameData.m_vecWinLines[showResultMgr.m_vecWinLineList[m_iWinLineNowIndex]].m_vecSymbolWin[1] != ConstInGame.Win_Symbol_Blank)
            {
                m_WheelMgr.m_GridHnd[1].stillShowWild();
            }
            if (m_WheelMgr.m_GridHnd[2].m_bStillShowWild && Africa_GameData.m_vecWinLines[showResultMgr.m_vecWinLineList[m_iWinLineNowIndex]].m_vecSymbolWin[2] != ConstInGame.Win_Symbol_Blank)
            {
                m_WheelMgr.m_GridHnd[2].stillShowWild();
            }
            if (m_WheelMgr.m_GridHnd[3].m_bStillShowWild && Africa_GameData.m_vecWinLines[showResultMgr.m_vecWinLineList[m_iWinLineNowIndex]].m_vecSymbolWin[3] != ConstInGame.Win_Symbol_Blank)
            {
                m_WheelMgr.m_GridHnd[3].stillShowWild();
            }

            showResultMgr.m_GoWinFramePanel.SetActive(true);
            showResultMgr.m_GoLinePanel.SetActive(true);

            //播動物louping的音效
            switch (winSymbol)
            {
                case ConstInGame.Symbol_Lion: SndMgr.Play(SndMgr.MAIN_LION, false, 0.5f); break;
                case ConstInGame.Symbol_Elephant: SndMgr.Play(SndMgr.MAIN_ELEPHANT, false, 0.5f); break;
                case ConstInGame.Symbol_Rhinoceros: SndMgr.Play(SndMgr.MAIN_RHINOCEROS, false, 0.5f); break;
                case ConstInGame.Symbol_Zebra: SndMgr.Play(SndMgr.MAIN_ZEBRA, false, 0.5f); break;
                case ConstInGame.Symbol_Ostrich: SndMgr.Play(SndMgr.MAIN_OSTRICH, false, 0.5f); break;
            }

            m_iWinLineNowIndex++;
        }
		else if(m_iWinLineNowIndex == showResultMgr.m_vecWinLineList.Count)
        {
            // Reaching the list length shows every winning line together for the longer 1.6 s, and
            // the next pass starts over at the first line. With an empty list this branch runs on
            // every pass.
            m_fWaitLoopTime = 1.6f;
            //各線算結完成，顯示有中線的線型
            SndMgr.StopSound();
            showResultMgr.disableWinFrame();
            GlobalResource.m_ShowResultMgr.ShowLineLoop(Africa_GameData.m_vecWinLines);
            SndMgr.Play(SndMgr.LINE_WIN, false, 0.5f);
            m_iWinLineNowIndex = 0;
        }

        yield return new WaitForSeconds(m_fWaitLoopTime);

        
        SndMgr.StopSound();
        showResultMgr.clear();
        showResultMgr.disableWinFrame();
        yield return new WaitForSeconds(.1f);
        // Set after the clear and a 0.1 s gap; if _onStopLoopLine ends the pass before this point,
        // the flag stays false.
        m_bShowWinLineLoop = true;
    }
    /// <summary>
    /// Resets every per-round flag and counter before a new spin and reads the current bet value
    /// from m_lPlayLabel; if the label doesn't parse, m_iplayBetNow becomes 0.
    /// </summary>
    private void _initFlag()
    {
        m_bCheatAck = false;
        m_bSpinAck = false;
        m_bSettleAck = false;
        m_bSpinStartClick = false;
        m_bSpinStopClick = false;
        m_bFstLineResult = false;
        m_bHaveWildtoShow = false;
        m_bLineResultShow = false;
        m_bLoopResultShow = false;
        m_bShowYouWinOK = false;
        m_bMoneyRollingDone = false;
        m_iBonusStartReel = 0;
        m_bShowFrame = false;
        m_bBonusAniIsShow = false;
        m_iBonusAniCompleteTimes = 0;
        m_bBonusAniDone = false;
        m_bBonusBlackBGShow = false;
        m_iBonusSymbolAudioCount = 0;
        int.TryParse(m_lPlayLabel.text, out m_iplayBetNow);

        m_bBonusSymAudio[0] = false;
        m_bBonusSymAudio[1] = false;
        m_bBonusSymAudio[2] = false;
        m_bBonusSymAudio[3] = false;
        m_bBonusSymAudio[4] = false;
    }

    /// <summary>
    /// Clears the shown result: stops the win-line loop, hides all wild animations, zeroes the win
    /// amount, resets the result manager and closes a win panel that is showing.
    /// </summary>
    private void _initShow()
    {
        // The StopAllCoroutines inside also ends any pending _waitToInit, _delayShowYouWin,
        // _delayToShowBlackBG or big-frame coroutine started by this component.
        _onStopLoopLine();

        //關掉wild的Loop
        for (int i = 0; i < 5; i++)
        {
            m_WheelMgr.m_GridHnd[0].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[1].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[2].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[3].m_WildAni[i].SetActive(false);
            m_WheelMgr.m_GridHnd[4].m_WildAni[i].SetActive(false);
        }

        GlobalResource.SlotBar.SetWinMoneyNow(0);
        GlobalResource.m_ShowResultMgr.init();
        if (GlobalResource.YouWinHnd.isShow)
            GlobalResource.YouWinHnd.clear();
    }

    ///////////

    private void _updUsrMoney(int money, bool rightNow)
    {
        // With rightNow the top bar takes the balance through SetMoneyNow, otherwise through
        // SetMoney; the slot bar is updated either way and refreshes m_bCanSpinNext.
        if (rightNow)
        {
			GlobalResource.TopBar.SetMoneyNow(money);
        }
        else
        {
			GlobalResource.TopBar.SetMoney(money);
        }
        GlobalResource.SlotBar.SetMoney(money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
    }

    /// <summary>
    /// Finds the first reel, counting from reel 0, at which the bonus symbols seen so far reach
    /// two, and marks every later reel for a big frame and that reel for m_bBefShowFrame. E.g.
    /// bonuses on reels 0 and 2 give counts 1, 1, 2, so reel 2 is the start and reels 3 and 4 are
    /// framed. Only reels 0 to 3 are scanned; if they hold fewer than two bonuses, nothing is
    /// marked.
    /// </summary>
    private void _ChkFrameToShow()
    {
        m_iBonusStartReel = 0;
        int bonusCount = 0;
        for (m_iBonusStartReel = 0; m_iBonusStartReel < 4; m_iBonusStartReel++)
        {
            if (Africa_GameData.m_vecMainReelFace[m_iBonusStartReel] == ConstInGame.Symbol_Bonus)
            {
                bonusCount++;
            }
            if (Africa_GameData.m_vecMainReelFace[m_iBonusStartReel + 5] == ConstInGame.Symbol_Bonus)
            {
                bonusCount++;
            }
            if (Africa_GameData.m_vecMainReelFace[m_iBonusStartReel + 10] == ConstInGame.Symbol_Bonus)
            {
                bonusCount++;
            }
            if (bonusCount >= 2)
            {
                m_bShowFrame = true;
                break;
            }
        }

        if (m_bShowFrame)
        {
            for (int i = 0; i < 5; i++)
            {
                if (i > m_iBonusStartReel)
                {
                    m_WheelMgr.m_GridHnd[i].m_bShowBigFrame = true;
                }
            }
            m_WheelMgr.m_GridHnd[m_iBonusStartReel].m_bBefShowFrame = true;
        }
    }

    /// <summary>
    /// Marks which reels play the bonus symbol sound on stopping, using m_vecFirstReelFace. Reels 0
    /// to 2 are marked whenever they show a bonus; reel 3 needs at least one marked reel before it
    /// and reel 4 at least two. E.g. with bonuses on reels 1 and 4 only, the count is 1 by reel 4,
    /// so reel 4 plays the plain stop sound.
    /// </summary>
    private void _ChkStopAudio()
    {
        // 如果準備要第一輪為Bonus圖案，BonusSymAudio的音效要顯示第一輪
        if (Africa_GameData.m_vecFirstReelFace[0] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[5] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[10] == ConstInGame.Symbol_Bonus)
        {
            m_iBonusSymbolAudioCount++;
            m_bBonusSymAudio[0] = true;
        }

        // 如果準備要第二輪有Bonus圖案，BonusSymAudio的音效要顯示第二輪
        if (Africa_GameData.m_vecFirstReelFace[1] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[6] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[11] == ConstInGame.Symbol_Bonus)
        {
            m_iBonusSymbolAudioCount++;
            m_bBonusSymAudio[1] = true;
        }


        // 如果準備要第三輪有Bonus圖案，BonusSymAudio的音效要顯示第三輪
        if (Africa_GameData.m_vecFirstReelFace[2] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[7] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[12] == ConstInGame.Symbol_Bonus)
        {
            m_iBonusSymbolAudioCount++;
            m_bBonusSymAudio[2] = true;
        }

        // 如果準備要第四輪有Bonus圖案，BonusSymAudio的音效要顯示第四輪
        if (Africa_GameData.m_vecFirstReelFace[3] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[8] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[13] == ConstInGame.Symbol_Bonus)
        {
            if (m_iBonusSymbolAudioCount > 0)
            {
                m_iBonusSymbolAudioCount++;
                m_bBonusSymAudio[3] = true;
            }
        }

        // 如果準備要第五輪有Bonus圖案，BonusSymAudio的音效要顯示第五輪
        if (Africa_GameData.m_vecFirstReelFace[4] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[9] == ConstInGame.Symbol_Bonus ||
            Africa_GameData.m_vecFirstReelFace[14] == ConstInGame.Symbol_Bonus)
        {
            if (m_iBonusSymbolAudioCount > 1)
            {
                m_iBonusSymbolAudioCount++;
                m_bBonusSymAudio[4] = true;
            }
        }
    }

    /// <summary>
    /// ResetToBeginning comes before enabling, so each fade starts again from its start value 0
    /// even after an earlier bonus.
    /// </summary>
    private void _BonusBlackBG()
    {
        GlobalResource.m_BonusCtrl.m_tweenBK.from = 0.0f;
        GlobalResource.m_BonusCtrl.m_tweenBK.to = 1.0f;
        GlobalResource.m_BonusCtrl.m_tweenBK.ResetToBeginning();
        GlobalResource.m_BonusCtrl.m_tweenBK.enabled = true;
        GlobalResource.m_BonusCtrl.m_tweenBK.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns false, and shows a confirm message when bShowMsg is true, if the balance is below
    /// m_iMinGate or at or above m_iMaxGate; a max gate of 0 or less is not checked. E.g. with
    /// gates 100 and 10000, balances of 99 and 10000 are refused and 100 passes.
    /// </summary>
    private bool _chkMaxMinGate(bool bShowMsg = true)
    {
        iG17_ThemeSetting tms = Africa_GameData.m_themeSetting;
        int money = Africa_Client.Instance.m_userClient.money;

        if (money < tms.m_iMinGate)
        {
            if (bShowMsg)
            {
                // The spin button takes its auto look while the message shows; _onMsgBoxEnd sets
                // the click look back after confirmation.
                SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Auto, m_bAutoSpin);
				TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm,
					igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM), _onMsgBoxEnd);
            }
            return false;
        }
        if (tms.m_iMaxGate > 0 && money >= tms.m_iMaxGate)
        {
            if (bShowMsg)
            {
                SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Auto, m_bAutoSpin);
				TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm,
					igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM), _onMsgBoxEnd);
            }
            return false;
        }

        return true;
    }

    private void _onMsgBoxEnd()
    {
        SlotBtnMgr.setSlotBtnStu(ConstInGame.SlotBtn_ShowState_Click, m_bAutoSpin);
    }

    /// <summary>
    /// ShowLineResult calls onLineResultOK when it finishes, which lets ShowResult go on.
    /// </summary>
    private void _onShowAllWinLine()
    {
        //轉輪相關結果的音效播放
        SndMgr.StopSound();
        GlobalResource.m_ShowResultMgr.ShowLineResult(Africa_GameData.m_vecWinLines, onLineResultOK);
        SndMgr.Play(SndMgr.LINE_WIN, false, 0.5f);
    }

    /// <summary>
    /// Clearing m_bShowWinLineLoop keeps WaitSpinClick from starting a new pass until _waitToInit
    /// turns it on again.
    /// </summary>
    private void _onStopLoopLine()
    {
        StopAllCoroutines();
        m_bShowWinLineLoop = false;
    }
    #endregion

    #region CallBacks

    /// <summary>
    /// Handles the shared spin button: in WAIT_SPIN_CLICK it starts a spin, in DO_STOP it asks for
    /// an early stop, and in any other state a press does nothing.
    /// </summary>
    public void onSpinClick(int totalbet)
    {
        if (m_stu == State.WAIT_SPIN_CLICK)
        {
            // A spin is refused when the bet cannot be afforded or the balance is outside the
            // gates. m_iTotalBet then keeps its last value. The bet may have changed since the
            // balance was last set, so whether it is affordable is asked again here.
            GlobalResource.SlotBar.SetMoney(Africa_Client.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
            if (!m_bCanSpinNext || !_chkMaxMinGate())
                return;
            m_iTotalBet = totalbet;
            m_bSpinStartClick = true;

            if (!m_bAutoSpin)
            {
                SndMgr.StopSound();
                SndMgr.Play(SndMgr.SPIN_START, false, 0.5f);
            }
        }

        if (m_stu == State.DO_STOP)
        {
            // DoStop handles the click on its next frame.
            m_bSpinStopClick = true;
            m_WheelMgr.m_bCanStop = false;
            m_WheelMgr.m_fchkStopTime = 0f;
            SndMgr.Play(SndMgr.SPIN_STOP, false, 0.5f);
        }        
    }
    
    public void onAutoSpinStateChg(bool bInAutoSpin)
    {
        m_bAutoSpin = bInAutoSpin;
        GlobalResource.SlotBar.SetAutoSpinBtnActive(bInAutoSpin);

        if(m_bAutoSpin)
        {
            SndMgr.Play(SndMgr.SPIN_START, false, 0.5f);
        }
        else
        {
            SndMgr.Play(SndMgr.SPIN_STOP, false, 0.5f);
        }
        // While a spin click is awaited, init() sets the bar again for the new mode.
        if (m_stu == State.WAIT_SPIN_CLICK)
        {
            m_stu = State.INIT;
        }
    }

    /// <summary>
    /// Leaves the game and returns to game selection; the state machine is not changed here.
    /// </summary>
    public void onBtnHomeClick()
    {
		Africa_Client.Instance.Leave();
        Africa_Client.Instance.OnReturnSelectGame();
    }

	/// <summary>
	/// Clearing the static join flag makes the next Start register the game client again.
	/// </summary>
	void OnExitThemeCB()
	{
		Africa_GameData.m_bJoinLobbyComplete = false;
	}
    
    /// <summary>
    /// Acts only in WAIT_SPIN_CLICK. The label value is compared with the previous one: a step from
    /// 30 to 1 plays the decrease sound, and any other step plays the increase sound. The shown
    /// result is then cleared and the jackpot mode follows the new total bet.
    /// </summary>
    public void onPositiveBtnClick()
    {
        if (m_stu == State.WAIT_SPIN_CLICK)
        {
            //betbtn audio controll
            m_iplayBetPre = m_iplayBetNow;
            int.TryParse(m_lPlayLabel.text, out m_iplayBetNow);

            SndMgr.StopSound();
            if (m_iplayBetPre == 30 && m_iplayBetNow == 1)
            {
                SoundManager.Instance().PlaySoundByOrder(enSound_Order.Order_02, SndMgr.DECREASE_BTN, 0.5f);
            }
            else
            {
                SoundManager.Instance().PlaySoundByOrder(enSound_Order.Order_02, SndMgr.INCREASE_BTN, 0.5f);
            }

            _initShow();
            GlobalResource.InfoHnd.clear();
            S4R_JpGameCtrl.Instance.m_JpBoardMgr.UpdateJpMode(GlobalResource.SlotBar.GetNowTotalBet());
        }
    }

    /// <summary>
    /// Mirror of onPositiveBtnClick: a step from 1 to 30 plays the increase sound, and any other
    /// step plays the decrease sound.
    /// </summary>
    public void onNegativeBtnClick()
    {
        if (m_stu == State.WAIT_SPIN_CLICK)
        {
            //betbtn audio controll
            m_iplayBetPre = m_iplayBetNow;
            int.TryParse(m_lPlayLabel.text, out m_iplayBetNow);

            SndMgr.StopSound();
            if (m_iplayBetPre == 1 && m_iplayBetNow == 30)
            {
                SoundManager.Instance().PlaySoundByOrder(enSound_Order.Order_02, SndMgr.INCREASE_BTN, 0.5f);
            }
            else
            {
                SoundManager.Instance().PlaySoundByOrder(enSound_Order.Order_02, SndMgr.DECREASE_BTN, 0.5f);
            }


            _initShow();
            GlobalResource.InfoHnd.clear();
            S4R_JpGameCtrl.Instance.m_JpBoardMgr.UpdateJpMode(GlobalResource.SlotBar.GetNowTotalBet());
        }
    }

    /// <summary>
    /// Toggles the info panel with the same sound either way and clears the shown result, which
    /// stops the win-line loop, in any state.
    /// </summary>
    public void onInfoClick()
    {
        if (GlobalResource.InfoHnd.gameObject.activeSelf)
        {
            SndMgr.StopSound();
            SndMgr.StopSoundbyOrder(enSound_Order.Order_06);
            SndMgr.PlaySoundByOrder(enSound_Order.Order_06, SndMgr.INFO_PAYTABLE, 0.5f);
            GlobalResource.InfoHnd.clear();
        }
        else
        {
            SndMgr.StopSound();
            SndMgr.StopSoundbyOrder(enSound_Order.Order_06);
            SndMgr.PlaySoundByOrder(enSound_Order.Order_06, SndMgr.INFO_PAYTABLE, 0.5f);
            GlobalResource.InfoHnd.show();
        }
        _initShow();
    }

    /// <summary>
    /// Toggles the info panel only on press down, but _initShow runs on both press and release.
    /// </summary>
    public void onInfoPress(GameObject InfoGo, bool isPress)
    {
        if(isPress == true)
        {
            if (GlobalResource.InfoHnd.gameObject.activeSelf)
            {
                SndMgr.StopSoundbyOrder(enSound_Order.Order_06);
                SndMgr.PlaySoundByOrder(enSound_Order.Order_06, SndMgr.INFO_PAYTABLE, 0.5f);
                GlobalResource.InfoHnd.clear();
            }
            else
            {
                SndMgr.StopSoundbyOrder(enSound_Order.Order_06);
                SndMgr.PlaySoundByOrder(enSound_Order.Order_06, SndMgr.INFO_PAYTABLE, 0.5f);
                GlobalResource.InfoHnd.show();
            }
        }
        _initShow();
    }

    #region WinResult

    /// <summary>
    /// Called back by ShowLineResult; ShowResult reads the flag on its next frame.
    /// </summary>
    public void onLineResultOK()
    {
        m_bLineResultShow = true;
    }

    public void onShowYouWinOK()
    {
        m_bShowYouWinOK = true;
    }

    public void onMoneyAniOK()
    {
        m_bMoneyRollingDone = true;
    }

    #endregion

    #region Bonus

    /// <summary>
    /// Counted once per bonus position; ShowIntoBonus only needs the count to be non-zero.
    /// </summary>
    public void onBonusAniCompleteOne()
    {
        m_iBonusAniCompleteTimes++;
    }

    public void onBonusAniOK()
    {
        m_bBonusAniDone = true;
    }
    
	/// <summary>
	/// After a reconnect both join flags are cleared, the client registers again and the current
	/// state is replaced by WAIT_JOIN_COMPLETE, which reloads reels and settings from the new join.
	/// </summary>
	public void onReconnectNotify() {
        Africa_GameData.m_bJoinLobbyComplete = false;
        m_bJoinLobbyComplete = false;
        ClientNetwork.Instance.RegistGameClient(Africa_Client.Instance, 3210, "IG_AfricanWildlife");
        m_stu = State.WAIT_JOIN_COMPLETE;
    }
    #endregion
    #endregion

    #region Recv CallBacks

    /// <summary>
    /// Shows the joined balance and keeps the top bar disabled until init() enables it.
    /// </summary>
    public void onRecvJoin()
    {
        _updUsrMoney(Africa_Client.Instance.m_userClient.money, true);
		GlobalResource.TopBar.SetAllBtnsDisable(true);

        Debug.LogWarning("setMoneyOK");
    }

	public void onRecvJoinLobbyComplete()
    {
        m_bJoinLobbyComplete = true;
    }

    /// <summary>
    /// The ack flags are polled by WaitSpinAck and WaitSettleAck and cleared by _initFlag for each
    /// round.
    /// </summary>
    public void onRecvSpinAck()
    {
		m_bSpinAck = true;
	}

    public void onRecvSpinSettleAck()
    {
		m_bSettleAck = true;
	}

    public void onRecvCheatAck()
    {
		m_bCheatAck = true;
	}

    #endregion

    #region money

    public void onMoneyChange(int money)
    {
    }

    /// <summary>
    /// Applies the added amount at once through _addUsrMoney.
    /// </summary>
    public void onMoneyAdded(int money, int addMoney)
    {
        m_iAddMoney = addMoney;
        _addUsrMoney();
    }

    public void onLiveMoneyAdded(int money, int addMoney)
    {
        //這個addMoney需要被複制下來，否則會有凍結的現象
        m_iAddMoney += addMoney;
        // The amount is applied only after the message is confirmed; additions arriving before
        // that are summed in m_iAddMoney.
        TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "LiveMoneyAdded : " + addMoney, _addUsrMoney);
    }

    /// <summary>
    /// Adds the pending amount to the top bar, clears it so it isn't added twice, and refreshes the
    /// slot bar's balance and spin check.
    /// </summary>
    private void _addUsrMoney()
    {
		GlobalResource.TopBar.AddMoney(m_iAddMoney);
        m_iAddMoney = 0;
        GlobalResource.SlotBar.SetMoney(Africa_Client.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
    }
    #endregion
}
