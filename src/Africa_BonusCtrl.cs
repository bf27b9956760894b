/*
 * Runs the pick-a-spot bonus round as a per-frame state machine. Update dispatches on m_iStu, and
 * each state handler either waits for a flag or moves to the next state. The flags are set outside
 * the frame loop by server-ack events subscribed in OnEnable, by button and map press listeners,
 * and by animation-finish callbacks, and _Clear resets most of them between requests. A round goes
 * like this: StartIntoBonus enables the component, uiInit sends the start request and the player
 * presses Start; each pick then sends a spin request, plays the revealed item and sends a settle
 * request, looping until picks run out or the board is used up and a stage change redraws it. At
 * the end the win screen rolls, Take rolls the seat money, and a short delay hides the round and
 * sets m_bBonusFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AfricanWildlife;

/// <summary>
/// Holds the scene references for the bonus board and its UI, plus the flags the state handlers
/// poll. Start disables it until StartIntoBonus enables it, so Update and the ack subscriptions run
/// only during a round.
/// </summary>
public class Africa_BonusCtrl : MonoBehaviour
{
	/// <summary>
	/// States polled by Update. WAIT has no handler and is used while a coroutine or an outside
	/// callback owns the next transition. NONE is only the value before Start sets UI_INIT.
	/// </summary>
	enum BonusState
	{
		NONE = -1,
		WAIT = 0,
		UI_INIT,
		WAIT_START_SETTLE_ACK,
		WAIT_START,
		INIT,
		WAIT_CLICK,
		WAIT_SPIN_ACK,
		SHOW_PICTURE,
		SEND_SETTLE,
		WAIT_SETTLE_ACK,
		WAIT_TIMES_OK,
		CHANGE_STAGE,
		NEXT_STAGE,
		YOUWIN,
		RESULT,
		EXIT,
		WAIT_JOIN_COMPLETE,
	}

    /// <summary>
    /// 用來標記該關會出現的符號
    /// </summary>
    private List<List<int>> Symbol_Show_In_Each_Stage = new List<List<int>>() 
    {
        new List<int>(){0,2,3,5,6,7,8,9,11,12},
        new List<int>(){1,2,3,4,5,6,8,9,11,12,13},
        new List<int>(){0,2,3,4,5,6,7,8,9,10,11,13},
        new List<int>(){0,2,3,5,6,7,8,9,10,11,12},
        new List<int>(){0,1,2,3,4,5,6,7,8,9,10,11,12,13},
        new List<int>(){0,2,3,5,6,7,8,9,11,12},
        new List<int>(){1,2,3,4,5,6,8,9,11,12,13},
        new List<int>(){0,2,3,4,5,6,7,8,9,10,11,13},
        new List<int>(){0,2,3,5,6,7,8,9,10,11,12},
        new List<int>(){0,1,2,3,4,5,6,7,8,9,10,11,12,13}
    };

	//盤面
	public List<GameObject> m_goFullMap;
    /// <summary>
    /// Indexed by level % 5, so five covers serve ten levels. Init parks the current cover at y
    /// 475, and _changeStage slides it down to y 25 over 0.8 seconds to hide the board during a
    /// stage change.
    /// </summary>
    public List<GameObject> m_goFakeFullMap;

    //bonus遊戲 UI
	public GameObject   m_goBonusAll;
    /// <summary>
    /// Black background sprite. The start prompt fades it from 1 to 0.5, and the leaf transition
    /// fades it from 0 to 1 and then back to 0. onTweenBKcb fixes its final alpha.
    /// </summary>
    public TweenAlpha m_tweenBK;
    /// <summary>
    /// Start prompt. waitToShowBonusStart fades it in from 0 to 1, and WaitStart hides it once
    /// Start is pressed.
    /// </summary>
    public TweenAlpha m_twBonusStart;

    /// <summary>
    /// Leaf tweens that cover the board between stages. Index i pairs with m_vecLeafOut[i] and
    /// m_vecLeafIn[i], so there must be no more tweens than the 11 positions in each list.
    /// </summary>
    public List<TweenPosition> m_twpLeaf;
    /// <summary>
    /// Off-screen positions. The leaves start here when closing and return here when opening.
    /// </summary>
    public List<Vector3> m_vecLeafOut = new List<Vector3>()
    {
        new Vector3(653f,-320f,0f),
        new Vector3(365f,-636f,0f),
        new Vector3(-538f,-447f,0f),
        new Vector3(-748f,-41f,0f),
        new Vector3(-495f,483f,0f),
        new Vector3(-40f,480f,0f),
        new Vector3(465f,451f,0f),
        new Vector3(800f,115f,0f),
        new Vector3(-39,-488f,0f),
        new Vector3(149f,496f,0f),
        new Vector3(274f,525f,0f)
    };

    /// <summary>
    /// On-screen positions that together cover the board. onLeafShowRecovery snaps the leaves here
    /// directly, without a tween.
    /// </summary>
    public List<Vector3> m_vecLeafIn= new List<Vector3>()
    {
        new Vector3(247f,-49f,0f),
        new Vector3(3f,-46f,0f),
        new Vector3(-256f,-46f,0f),
        new Vector3(-437f,20f,0f),
        new Vector3(-210f,82f,0f),
        new Vector3(-53f,112f,0f),
        new Vector3(297f,103f,0f),
        new Vector3(434f,-12f,0f),
        new Vector3(0f,-70f,0f),
        new Vector3(110f,118f,0f),
        new Vector3(156f,120f,0f)
    };

	//topbar
	public IG_TopBar m_topBar;
	/// <summary>
	/// Bottom bar showing the line bet, the total bet and the running bonus win.
	/// </summary>
	public Africa_BonusBotBar m_botbarHnd;
	/// <summary>
	/// Seconds handed to the top bar for its money count animation; it is set once in Start.
	/// </summary>
	public int m_iMoneyRollingTime = 2;

	//按鈕
	public UIButton m_btnStart;
    /// <summary>
    /// Take button. StartIntoBonus shows it disabled, ShowResult enables it once the win amount has
    /// rolled, and pressing it starts the exit.
    /// </summary>
    public UIButton m_btnTake;

	//you win
	public Africa_YouWinHnd m_youWinHnd;

	//photoOdds
	public Africa_BonusPhotoOddsHnd m_photoOddsHnd;

	//3個MapHnd 
	public List<Africa_BonusMapHnd> m_vecMapHnd;

	//stage all Hnd
	public Africa_BonusStageAllHnd m_stgAllHnd;

	//times
	public Africa_BonusTimesAllHnd m_timesHnd;

    //bonus game sound
    public Africa_BonusSoundMgr m_SndMgr;

	//brain
	BonusState m_iStu = BonusState.NONE;
	/// <summary>
	/// State to resume after a reconnect. onReconnectNotify sets it to INIT so the board is
	/// rebuilt.
	/// </summary>
	BonusState m_iBefStu = BonusState.NONE;
	/// <summary>
	/// True when not in local mode. Recovery, money and most of Init run only when this is set.
	/// </summary>
	bool m_bNetwork = false;
    /// <summary>
    /// Set by a Start press and cleared by WaitStart once it has been used.
    /// </summary>
    bool m_bStart = false;
    /// <summary>
    /// Set when a slot is pressed. It stays true through the spin and settle until _Clear, and
    /// together with the state check in onMapBtnClick it blocks a second pick.
    /// </summary>
    bool m_bMapClick = false;
    bool m_bBonusStartAck = false;
    /// <summary>
    /// These ack flags are set by the Africa_Join_Recv event handlers and polled by the matching
    /// WAIT_* state. _Clear resets them so an old ack is not taken for a new one.
    /// </summary>
    bool m_bBonusStartSettleAck = false;
    bool m_bBonusSpinAck = false;
    bool m_bBonusSettleAck = false;
    /// <summary>
    /// Level of the board now shown. _chkMapCanClick uses it to pick the slot list, and only uiInit
    /// and Init set it.
    /// </summary>
    int m_nowGameLv = 0;
    bool m_bMapIsClicked = false;
    /// <summary>
    /// Set once the revealed item, and its odds animation if it has one, has finished. ShowPicture
    /// waits on it.
    /// </summary>
    bool m_bMapSymbolOK = false;
    /// <summary>
    /// Set by the pick counter's decrease animation: onTimesOk when play continues, and
    /// onTimesEndOk (the next flag) when the round ends.
    /// </summary>
    bool m_bTimesOK = false;
    bool m_bTimesEndOK = false;
    /// <summary>
    /// Completion flags for the win-screen roll and the seat money roll. ShowResult and ExitBonus
    /// wait on them.
    /// </summary>
    bool m_bYouWinRollingOK = false;
    bool m_bUsrMoneyRollingOK = false;

    //local
    public bool m_bBonusFinish = false;

    //click item
    int m_iSelectLocation = -1;

    //跑machi的不出現
    List<int> m_vecTreeNotClicked = new List<int>();

    //seat money
    int m_iNowMoney = 0;

	void Awake()
	{
		//各種error

		if(m_goBonusAll == null)
		{
			Debug.LogError("請將包含整個BonusGame的GameObject拖進來!");
		}
		if(m_topBar == null)
		{
			Debug.LogError("上方bar沒拉進來!!");
		}
		if(m_vecMapHnd == null)
		{
			Debug.LogError("Please set the MapHnd into the List! --> 地圖要拉進來!!");
		}
		if(m_stgAllHnd == null)
		{
			Debug.LogError("StageHnd 沒有拉進來!!(StageTable)");
		}
		if(m_photoOddsHnd == null)
		{
			Debug.LogError("m_photoOddsHnd 沒有拉進來!!(SymbolTable)");
		}
		if(m_timesHnd == null)
		{
			Debug.LogError("timesHnd 沒有拉進來!!(TimesTable)");
		}
        if (m_twpLeaf == null)
        {
            Debug.LogError("m_twpLeaf 沒有拉進來!!");
        }

        // Disables each leaf tween so none plays its own motion before a stage change asks for it.
        for (int j = 0; j < m_twpLeaf.Count;j++ )
        {
            m_twpLeaf[j].enabled = false;
        }

        // The finish callback is registered as a method name string, so onTweenBKcb must keep
        // exactly this name.
        m_tweenBK.callWhenFinished = "onTweenBKcb";
        m_tweenBK.gameObject.SetActive(false);
        m_twBonusStart.gameObject.SetActive(false);

		// Leaves every pick and ack flag false before the first round.
		_Clear();
	}
	
	// Use this for initialization
	void Start ()
	{
		// Local mode is read once here, and every network-only branch below depends on it.
		m_bNetwork = !iG_cmdSender.Instance.isLocalMode;
		m_goBonusAll.SetActive(false);

		m_topBar.SetMoneyRollingTime(m_iMoneyRollingTime);

		// UI_INIT is queued now, but disabling the component on the next line stops Update, and
		// through OnDisable the ack subscriptions, until StartIntoBonus enables it.
		m_iStu = BonusState.UI_INIT;
		this.enabled = false;

		// Assigning onPress replaces any earlier press handler on these buttons. Both handlers act
		// only on the press-down call.
		UIEventListener.Get(m_btnStart.gameObject).onPress = onStartClick;
        UIEventListener.Get(m_btnTake.gameObject).onPress = onTakeClick;
        m_btnTake.gameObject.SetActive(false);
        m_btnStart.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// One handler runs per frame, and a state change made by a handler is acted on in a later
		// frame. WAIT and NONE do nothing here.
		switch(m_iStu)
		{
		case BonusState.UI_INIT:
			uiInit();
			break;
        case BonusState.WAIT_START_SETTLE_ACK:
            WaitStartSettleAck();
            break;
        case BonusState.WAIT_START:
            WaitStart();
            break;
        case BonusState.INIT:
            Init();
            break;
        case BonusState.WAIT_CLICK:
            WaitClick();
            break;
        case BonusState.WAIT_SPIN_ACK:
            WaitSpinAck();
            break;
        case BonusState.SHOW_PICTURE:
            ShowPicture();
            break;
        case BonusState.SEND_SETTLE:
            SendSettle();
            break;
        case BonusState.WAIT_SETTLE_ACK:
            WaitSettleAck();
            break;
        case BonusState.WAIT_TIMES_OK:
            WaitTimesOk();
            break;
        case BonusState.CHANGE_STAGE:
            ChgStage();
            break;
        case BonusState.NEXT_STAGE:
            NextStage();
            break;
		case BonusState.YOUWIN:
            ShowYouwin();
			break;
		case BonusState.RESULT:
			ShowResult();
			break;
		case BonusState.EXIT:
			ExitBonus();
			break;
		case BonusState.WAIT_JOIN_COMPLETE:
			WaitJoinComplete();
			break;
		}
	}

	void OnEnable()
	{
		// Ack events are subscribed only while the component is enabled. A reply that arrives
		// while it is disabled does not set its flag.
		Africa_Join_Recv.Instance.dgBonusStartAck += onRecvBonusStartAck;
		Africa_Join_Recv.Instance.dgBonusStartSettleAck += onRecvBonusStartSettleAck;
		Africa_Join_Recv.Instance.dgBonusSpinAck += onRecvBonusSpinAck;
		Africa_Join_Recv.Instance.dgBonusSettleAck += onRecvBonusSettleAck;
	}
	void OnDisable()
	{
		Africa_Join_Recv.Instance.dgBonusStartAck -= onRecvBonusStartAck;
		Africa_Join_Recv.Instance.dgBonusStartSettleAck -= onRecvBonusStartSettleAck;
		Africa_Join_Recv.Instance.dgBonusSpinAck -= onRecvBonusSpinAck;
		Africa_Join_Recv.Instance.dgBonusSettleAck -= onRecvBonusSettleAck;

		// Stopping coroutines here cancels any pending stage change, leaf show or exit delay.
		// m_iStu stays where it was.
		StopAllCoroutines();
		
		_rmMapListener();

        m_SndMgr.StopAll();

		_Clear();
	}
	void OnDestroy()
	{
		// Unsubscribes again in case of destruction. Removing a handler that is not attached
		// leaves the event unchanged.
		Africa_Join_Recv.Instance.dgBonusStartAck -= onRecvBonusStartAck;
		Africa_Join_Recv.Instance.dgBonusStartSettleAck -= onRecvBonusStartSettleAck;
		Africa_Join_Recv.Instance.dgBonusSpinAck -= onRecvBonusSpinAck;
		Africa_Join_Recv.Instance.dgBonusSettleAck -= onRecvBonusSettleAck;

        m_SndMgr.StopAll();

		_Clear();
	}

    /// <summary>
    /// Entry point called from outside. It resets the flags and every map slot, shows Take disabled
    /// and Start hidden, and then enables the component so Update runs uiInit.
    /// </summary>
    public void StartIntoBonus()
    {
        m_iStu = BonusState.UI_INIT;
        m_bBonusFinish = false;
        _Clear();

        for(int i=0;i<m_vecMapHnd.Count;i++)
        {
            m_vecMapHnd[i].ClearToInit();
        }

        m_btnStart.isEnabled = false;
        m_btnTake.isEnabled = false;

        m_btnStart.transform.parent.gameObject.SetActive(true);
        m_btnStart.gameObject.SetActive(false);
        m_btnTake.gameObject.SetActive(true);

        m_youWinHnd.clear();

        m_goBonusAll.SetActive(true);
        Debug.Log("start into bonus");

        // A next status of LOAD_FREE_GAME means a fresh round, which always starts at level 0; any other status
        // is a restored session that keeps its saved level.
        if (m_bNetwork && Africa_GameData.m_iNextStatus == (int)Africa_GameData.enGameState.LOAD_FREE_GAME)
        {
            Africa_GameData.m_iCurBonusLevel = 0;
        }
        // Enabling comes last, so OnEnable subscribes the ack handlers only after the flags above
        // are cleared.
        this.enabled = true;
    }
	/// <summary>
	/// Sets WAIT first so this runs only once. A recovered session goes straight to INIT, while a
	/// fresh round waits for the start-settle ack.
	/// </summary>
	void uiInit()
	{
        m_iStu = BonusState.WAIT;

        AfricanWildlife.Africa_Client.Instance.SetLoadingBarReady();

        if (m_bNetwork)
        {
            // Odds for the bonus symbols come from the game settings and feed the odds animation
            // shown after each animal pick.
            m_photoOddsHnd.setPhotoOddsInit(Africa_GameData.m_gameSetting.m_vecBonusSymbolOdds);
        }
        else
        { }

        //bottom bar
        m_botbarHnd.init();

        Debug.Log("uiInit");

		// Home and Info stay disabled for the round. onWaitTakeFinishDelay re-enables the top bar
		// buttons at the end.
		m_topBar.SetHomeBtnDisable(true);
        m_topBar.SetInfoBtnDisable(true);
		m_topBar.SetHomeBtnClickedCB(onBtnHomeClick);

        if (m_bNetwork)  // online
        {
            if (Africa_GameData.m_iNextStatus != (int)Africa_GameData.enGameState.LOAD_FREE_GAME) //recovery
            {
                iG17_RecoverData recoverData = Africa_GameData.m_recoverData;
                //times
                m_timesHnd.setInitShow(recoverData.m_iRemainingBonusTimes);

                //most bot
                m_botbarHnd.m_txtBet.text = recoverData.m_iCurLineBet + "";

                // Total bet is line bet times selected lines; for example, 5 per line on 25 lines
                // gives 125.
                int totalBet = recoverData.m_iCurLineBet * recoverData.m_iCurSelectLine;
                m_botbarHnd.m_txtTotalBet.text = totalBet + "";
                //最初總下注值
                Africa_GameData.m_iTotalBet = totalBet;

                // Restores the bonus win already earned, so the bottom bar does not restart from
                // zero.
                m_botbarHnd.m_numaniWin.SetTargetNumberNow(recoverData.m_iBonusWin);
            }
            else //init
            { }

            // Snapshot of seat money. WaitSettleAck refreshes it, and onTakeClick compares against
            // it.
            m_iNowMoney = Africa_Client.Instance.m_userClient.money;
            m_topBar.SetMoneyNow(m_iNowMoney);
        }
        else
        { }

        //stage & symbol
        m_stgAllHnd.init();

        if (Africa_GameData.m_iNextStatus != (int)Africa_GameData.enGameState.LOAD_FREE_GAME)  //is recovery
        {
            // Recovery skips the start prompt: INIT rebuilds the board from m_recoverData while
            // the leaves cover it.
            m_iStu = BonusState.INIT;

            Africa_Join_Send.Instance.Send_BonusStartReq();

            // The leaves are placed closed at once and open after 0.5 seconds, which hides the
            // rebuild done by Init.
            StartCoroutine(onLeafShowRecovery(0.5f));
        }
        else //is not recovery
        {
            m_nowGameLv = Africa_GameData.m_iCurBonusLevel;
            // A fresh round draws the board here so it shows behind the start prompt. Init draws
            // it again after Start is pressed.
            m_stgAllHnd.goStage(m_nowGameLv, Africa_GameData.m_gameSetting.m_vecBonusLevelOdds);

            // changed the fullmap according to the post stage
            setStageFullMap(m_nowGameLv);

            Africa_Join_Send.Instance.Send_BonusStartReq();

            m_iStu = BonusState.WAIT_START_SETTLE_ACK;
        }
    }
    /// <summary>
    /// The flag is not cleared here. What keeps the intro from starting twice is the coroutine
    /// setting WAIT_START before its first yield.
    /// </summary>
    void WaitStartSettleAck()
    {
        if (m_bBonusStartSettleAck)
        {
            Debug.Log("Africa_GameData.m_iRemainingBonusTimes = " + Africa_GameData.m_iRemainingBonusTimes);

            // With no picks left, the state is left unchanged, so this check repeats every frame
            // without showing the intro.
            if (Africa_GameData.m_iRemainingBonusTimes == 0)
            {
                return;
            }
            else
            {
                m_timesHnd.setInitShow(Africa_GameData.m_iRemainingBonusTimes);
            }

            //Show bonusgame 進入提示
            StartCoroutine(waitToShowBonusStart());
        }
    }
    /// <summary>
    /// Once Start is pressed, hides the prompt, its background and the Start button, then hands
    /// over to Init.
    /// </summary>
    void WaitStart()
    {
        if (m_bStart)
        {
            m_bStart = false;

            m_tweenBK.gameObject.SetActive(false);
            m_twBonusStart.gameObject.SetActive(false);
            m_btnStart.gameObject.SetActive(false);

            m_iStu = BonusState.INIT;
        }
    }
	/// <summary>
	/// Runs at the start, after each stage change and after a reconnect. It rereads the level from
	/// Africa_GameData every time, because this class never raises the level itself; a new stage
	/// appears only when that value has changed.
	/// </summary>
	void Init()
	{
        m_iStu = BonusState.WAIT_CLICK;

        if (m_bNetwork)
        {
            //for recovery
            if (Africa_GameData.m_iNextStatus != (int)Africa_GameData.enGameState.LOAD_FREE_GAME)
            {
                // For recovery, the level and the picked slots come from m_recoverData. Slots
                // already picked are shown revealed and left out of the idle list.
                m_nowGameLv = Africa_GameData.m_recoverData.m_iCurBonusLevel;

                m_stgAllHnd.goStage(m_nowGameLv, Africa_GameData.m_gameSetting.m_vecBonusLevelOdds);
                setStageFullMap(m_nowGameLv, Africa_GameData.m_recoverData.m_iBonusGameInfo);
            }
            else
            {
                Debug.Log("Africa_GameData.m_iRemainingBonusTimes = " + Africa_GameData.m_iRemainingBonusTimes);

                m_timesHnd.setInitShow(Africa_GameData.m_iRemainingBonusTimes);
                m_nowGameLv = Africa_GameData.m_iCurBonusLevel;
                m_stgAllHnd.goStage(m_nowGameLv, Africa_GameData.m_gameSetting.m_vecBonusLevelOdds);
                setStageFullMap(m_nowGameLv);
            }

            // _addMapListener assigns the handler, so repeated Init calls do not stack press
            // handlers.
            _addMapListener();
            _setAllMapCollider(true);

            // leaf fake full map
            m_goFakeFullMap[Africa_GameData.m_iCurBonusLevel % 5].transform.localPosition = new Vector3(0f, 475f, 0f);

        }
        else
        {}
	}
    /// <summary>
    /// On a pick, drops the slot from the idle-animation list, stops the idle timer and sends the
    /// spin request with the slot index. Otherwise it keeps one repeating idle animation running.
    /// </summary>
    void WaitClick()
    {
        if (m_bMapClick)
        {
            Debug.Log("m_iSelectLocation = " + m_iSelectLocation);
            m_vecTreeNotClicked.Remove(m_iSelectLocation);
           
            m_vecMapHnd[m_iSelectLocation].m_bRandomTreeAniShow = false;

            if (IsInvoking("_randMapAni"))
            {
                CancelInvoke("_randMapAni");
            }
            
            m_iStu = BonusState.WAIT_SPIN_ACK;

            Africa_Join_Send.Instance.Send_BonusSpinReq(m_iSelectLocation);
        }
        else
        {
            // The IsInvoking check stops a new repeat from starting every frame. The repeat fires
            // almost at once and then every 1.5 seconds.
            if(!IsInvoking("_randMapAni"))
            {
                InvokeRepeating("_randMapAni", 0.001f, 1.5f);
            }
        }
    }
    /// <summary>
    /// Once the ack arrives, Africa_GameData.m_iBonusItem holds the result. The reveal plays on the
    /// picked slot, and onSymbolEndChange runs when it ends.
    /// </summary>
    void WaitSpinAck()
    {
        if (m_bBonusSpinAck)
        {
            Debug.Log("SpinAck OK");
            m_iStu = BonusState.SHOW_PICTURE;

            // Item 5 is the car. Before the reveal shows it, its label takes the odds text of the
            // stage handler for level % 5.
            if(Africa_GameData.m_iBonusItem==5)
            {
                m_vecMapHnd[m_iSelectLocation].m_goCarOddsLabel.GetComponent<UILabel>().text = m_stgAllHnd.m_vecStageHnd[Africa_GameData.m_iCurBonusLevel % 5].m_txtOdds.text;
            }
            //item animation
            m_vecMapHnd[m_iSelectLocation].ClickedMap(Africa_GameData.m_iBonusItem, onSymbolEndChange);

        }
    }
    /// <summary>
    /// Only moves on once onMapSymbolOK has run.
    /// </summary>
    void ShowPicture()
    {
        if (m_bMapSymbolOK)
        {
            Debug.Log("m_bMapSymbolOK = " + m_bMapSymbolOK);
            m_iStu = BonusState.SEND_SETTLE;
        }
    }
    /// <summary>
    /// Runs once per pick: it shows the accumulated bonus win and sends the settle request.
    /// </summary>
    void SendSettle()
    {
        m_iStu = BonusState.WAIT_SETTLE_ACK;

        //本次累積中獎總數
        m_botbarHnd.m_numaniWin.SetTargetNumberNow(Africa_GameData.m_iAccumulateBonusWin);

        Africa_Join_Send.Instance.Send_BonusSettleReq();
    }
    /// <summary>
    /// After the settle ack, refreshes seat money, clears the pick and ack flags, and branches on
    /// the item.
    /// </summary>
    void WaitSettleAck()
    {
        if (m_bBonusSettleAck)
        {
            m_iStu = BonusState.WAIT;

            m_iNowMoney = Africa_Client.Instance.m_userClient.money;
            m_topBar.SetMoneyNow(m_iNowMoney);

            // Without this reset, m_bBonusSpinAck and m_bBonusSettleAck would still be true and
            // the next pick would pass straight through its waits.
            _Clear();
            // Item 6 is a used try and item 5 a stage change; every other item is a
            // prize, after which the board either allows another pick or moves to the next stage.
            switch (Africa_GameData.m_iBonusItem)
            {
                case 6:
                    // A next status of LOAD_FREE_GAME means the round goes on, so the pick counter animates and
                    // play resumes; any other status ends the round in the win screen once the
                    // counter finishes.
                    if (Africa_GameData.m_iNextStatus == (int)Africa_GameData.enGameState.LOAD_FREE_GAME)
                    {
                        m_timesHnd.setTimesDecrease(Africa_GameData.m_iRemainingBonusTimes, onTimesOk);
                        m_iStu = BonusState.WAIT_TIMES_OK;
                    }
                    else
                    {
                        m_timesHnd.setTimesDecrease(Africa_GameData.m_iRemainingBonusTimes,onTimesEndOk);
                        m_iStu = BonusState.YOUWIN;
                    }
                    break;
                case 5://next stage
                    // Level 9 is the last of the ten stage lists, so a car there does not advance.
                    // Play continues on the board until it is used up, and then CHANGE_STAGE runs.
                    if (Africa_GameData.m_iCurBonusLevel == 9)
                    {
                        if (_chkMapCanClick())
                        {
                            _addMapListener();
                            m_iStu = BonusState.WAIT_CLICK;
                        }
                        else
                        {
                            m_iStu = BonusState.CHANGE_STAGE;
                        }
                    }
                    else
                    {
                        m_iStu = BonusState.NEXT_STAGE;
                    }
                    break;
                // Play goes on while the stage has unrevealed slots. Once every slot is revealed,
                // the cover slides in and Init redraws the board.
                default: //chk if the map can be clicked
                    Debug.Log("chk map over default");
                    if (_chkMapCanClick())
                    {
                        _addMapListener();
                        m_iStu = BonusState.WAIT_CLICK;
                    }
                    else
                    {
                        m_iStu = BonusState.CHANGE_STAGE;
                    }
                    break;
            }

        }
    }
    /// <summary>
    /// Resumes after the counter animation, using the same clickable check as after a prize.
    /// </summary>
    void WaitTimesOk()
    {
        if (m_bTimesOK)
        {
            m_bTimesOK = false;

            if (_chkMapCanClick())
            {
                _addMapListener();
                m_iStu = BonusState.WAIT_CLICK;
            }
            else
            {
                m_iStu = BonusState.CHANGE_STAGE;
            }

        }
    }
    /// <summary>
    /// waitToShow of 0.8 matches the cover's 0.8-second slide, so the slots are reset only once
    /// they are hidden.
    /// </summary>
    void ChgStage()
    {
        m_iStu = BonusState.WAIT;
        StartCoroutine(onWaitChangeShow(0.8f, 0.5f));
    }
    /// <summary>
    /// Leaf timing: the leaves close in 0.5 seconds, the slots reset at 0.5, the stage table resets
    /// and INIT is set at 1.0, and the leaves reopen after their 1.0-second stay.
    /// </summary>
    void NextStage()
    {
        m_iStu = BonusState.WAIT;
        StartCoroutine(onWaitChangeShow(0.5f, 0.5f, true));
    }
    /// <summary>
    /// Waits for the counter's last decrease, then shows the accumulated win. The rolling callback
    /// is set before showYouWin starts the roll.
    /// </summary>
    void ShowYouwin()
    {
        if (m_bTimesEndOK)
        {
            m_SndMgr.StopAll();

            m_bTimesEndOK = false;

            m_iStu = BonusState.RESULT;
            m_youWinHnd.m_numAniWin.SetFinishRollingCB(onYouWinRollingOK);
            m_youWinHnd.showYouWin(Africa_GameData.m_iAccumulateBonusWin);

            m_SndMgr.PlayChkLoop(Africa_BonusSoundMgr.YOU_WIN, true, 0.8f);
        }
    }
	/// <summary>
	/// Take becomes pressable only after the win amount has finished rolling.
	/// </summary>
	void ShowResult()
	{
        if (m_bYouWinRollingOK)
        {
            m_btnTake.isEnabled = true;
            m_iStu = BonusState.WAIT;
        }
	}
	/// <summary>
	/// Waits for the top bar's money roll, or for the flag onTakeClick sets at once when money did
	/// not rise.
	/// </summary>
	void ExitBonus()
	{
        if (m_bUsrMoneyRollingOK)
        {
            m_iStu = BonusState.WAIT;
            //回歸初始化需要等一些 output packet 處理完 才能處理之後入桌的 input packet.
            StartCoroutine(onWaitTakeFinishDelay());

        }
	}
	/// <summary>
	/// Holds the round until the lobby join reports complete, then resumes the saved state, which
	/// is INIT after onReconnectNotify.
	/// </summary>
	void WaitJoinComplete()
	{
		if(Africa_GameData.m_bJoinLobbyComplete)
		{
			m_iStu = m_iBefStu;
		}
	}
    //on functions
    public void onStartClick(GameObject startBtn, bool isPressed)
    {
        // Only the press-down is acted on; the release call is ignored.
        if(isPressed)
        {
            m_SndMgr.PlayChkLoop(Africa_BonusSoundMgr.BONUS_START_TAKE_BTN, false,0.5f);
            m_bStart = true;
            Debug.LogWarning("===== onStartClick =====");
        }
    }
	public void onBtnHomeClick()
	{
		// Clears the join flag before leaving, so a later join must set it again.
		Africa_GameData.m_bJoinLobbyComplete = false;
		Africa_Client.Instance.Leave ();
		Africa_Client.Instance.OnReturnSelectGame();
	}
	/// <summary>
	/// Take is disabled first. The top bar then rolls only if money rose since the last snapshot:
	/// 1000 to 1500 rolls to 1500, while an equal amount marks the roll done at once.
	/// </summary>
	public void onTakeClick(GameObject takeBtn, bool isPressed)
	{
        if (isPressed)
        {
            Debug.LogWarning("===== onTakeClick =====");

            m_SndMgr.StopAll();
            m_SndMgr.PlayChkLoop(Africa_BonusSoundMgr.BONUS_START_TAKE_BTN, false, 0.5f);

            m_btnTake.isEnabled = false;

            int now_seat_money = Africa_Client.Instance.m_userClient.money;
            if (now_seat_money > m_iNowMoney)
            {
                m_topBar.SetFinishRollingCB(onUsrMoneyRollingOK);
                m_topBar.SetMoney(now_seat_money);
            }
            else
            {
                m_bUsrMoneyRollingOK = true;
            }

            m_iStu = BonusState.EXIT;
        }
	}
	public void onInfoBtnClick()
	{
	}
    /// <summary>
    /// Takes one pick, only during WAIT_CLICK and only while no pick is pending. The listeners are
    /// removed on the first press, so the release and any further presses do not reach here until
    /// _addMapListener runs again.
    /// </summary>
    public void onMapBtnClick(GameObject target, bool isPressed)
    {
        if (m_iStu != BonusState.WAIT_CLICK)
        {
            return;
        }
        if (m_bMapClick)
        {
            return;
        }
        
        _rmMapListener();
        Debug.Log("Map Btn Clicked");

        // Matches the pressed object against each slot's tree/rock. The matched slot's collider is
        // turned off so it no longer receives presses.
        for (int MapIndex = 0; MapIndex < m_vecMapHnd.Count; MapIndex++)
        {
            if (m_vecMapHnd[MapIndex].m_goMapTreeRock == target)
            {
                m_vecMapHnd[MapIndex].m_goMapTreeRock.collider2D.enabled = false;
                m_iSelectLocation = MapIndex;
                m_bMapClick = true;
                Debug.Log("map clicked store index");
                break;
            }
        }
    }

	//callback functions
	public void onRecvBonusStartAck()
	{
		Debug.LogWarning("===== onRecvBonusStartAck =====");
		m_bBonusStartAck = true;
	}
	public void onRecvBonusStartSettleAck()
	{
		Debug.LogWarning("===== onRecvBonusStartSettleAck =====");
		m_bBonusStartSettleAck = true;
	}
	public void onRecvBonusSpinAck()
	{
		Debug.LogWarning("===== onRecvBonusSpinAck =====");
		m_bBonusSpinAck = true;
	}
	public void onRecvBonusSettleAck()
	{
		Debug.LogWarning("===== onRecvBonusSettleAck =====");
		m_bBonusSettleAck = true;
	}
    /// <summary>
    /// Called by name through the tween's callWhenFinished. The RGB is set to black in both
    /// branches.
    /// </summary>
    public void onTweenBKcb()
    {
        // Once the fade ends, alpha is pinned to exactly the fade's end value (1, 0.5 or 0).
        if (m_tweenBK.to == 1f)
        {
            m_tweenBK.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 1f);
        }
        else
        {
            m_tweenBK.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, m_tweenBK.to);
        }
    }
    public void onYouWinRollingOK()
    {
        m_bYouWinRollingOK = true;
    }
    public void onUsrMoneyRollingOK()
    {
        m_bUsrMoneyRollingOK = true;
    }
    public void onTimesOk()
    {
        m_bTimesOK = true;
    }
    public void onTimesEndOk()
    {
        m_bTimesEndOK = true;
    }
    /// <summary>
    /// After a reconnect, the round waits in WAIT_JOIN_COMPLETE and then reruns Init, which
    /// rebuilds the board.
    /// </summary>
    public void onReconnectNotify()
    {
        m_iBefStu = BonusState.INIT;
        m_iStu = BonusState.WAIT_JOIN_COMPLETE;
        Africa_GameData.m_bJoinLobbyComplete = false;
        ClientNetwork.Instance.RegistGameClient(Africa_Client.Instance,3210,"IG_AfricanWildlife");
    }
    /// <summary>
    /// Runs when a slot's reveal ends. Animal items first play their odds text animation, which
    /// then calls onMapSymbolOK.
    /// </summary>
    public void onSymbolEndChange()
    {
        switch (Africa_GameData.m_iBonusItem)
        {
            // Used-try and stage results have no odds animation, so the pick counts as shown at
            // once.
            case 6://free time
                onMapSymbolOK();
                break;
            case 5://change stage
                onMapSymbolOK();
                break;
            default:
                m_photoOddsHnd.photoOddsFontAni(Africa_GameData.m_iBonusItem, onMapSymbolOK);
                break;
        }
    }
    public void onMapSymbolOK()
    {
        m_bMapSymbolOK = true;
    }

    //Bonus IENumator
    IEnumerator waitToShowBonusStart()
    {
        // Fades the prompt in and the background from 1 to 0.5, picks the level's music and sets
        // WAIT_START before yielding. The Start button appears only after one second.
        m_twBonusStart.gameObject.SetActive(true);

        m_twBonusStart.from = 0f;
        m_twBonusStart.to = 1f;
        m_tweenBK.from = 1f;
        m_tweenBK.to = 0.5f;

        m_twBonusStart.ResetToBeginning();
        m_tweenBK.ResetToBeginning();

        m_twBonusStart.enabled = true;
        m_tweenBK.enabled = true;

        // Levels 0 and 2 share BONUS_BGM1_3, and any other level plays track level + 1; for
        // example, level 3 plays 4. Both leaf coroutines make the same choice.
        if (Africa_GameData.m_iCurBonusLevel == 0)
        {
            m_SndMgr.PlayMusic(Africa_BonusSoundMgr.BONUS_BGM1_3);
        }
        else if (Africa_GameData.m_iCurBonusLevel == 2)
        {
            m_SndMgr.PlayMusic(Africa_BonusSoundMgr.BONUS_BGM1_3);
        }
        else
        {
            m_SndMgr.PlayMusic(Africa_GameData.m_iCurBonusLevel + 1);
        }

        m_iStu = BonusState.WAIT_START;

        yield return new WaitForSeconds(1f);

        m_btnStart.isEnabled = true;
        m_btnStart.gameObject.SetActive(true);

        m_btnTake.gameObject.SetActive(true);
    }
    /// <summary>
    /// Shared stage-change sequence. It blocks picks, sends a start request and starts the cover or
    /// the leaves, then resets the slots after waitToShow and the stage table after waitToSet, and
    /// finally sets INIT.
    /// </summary>
    IEnumerator onWaitChangeShow(float waitToShow, float waitToSet, bool nextStage = false)
    {
        _rmMapListener();
        _setAllMapCollider(false);
        Africa_Join_Send.Instance.Send_BonusStartReq();

        if (!nextStage)
        {
            _changeStage();
        }
        else
        {
            _nextStage();
        }

        yield return new WaitForSeconds(waitToShow);

        int len = m_vecMapHnd.Count;
        for (int i = 0;i<len;i++)
        {
            m_vecMapHnd[i].ClearToInit();
        }

        yield return new WaitForSeconds(waitToSet);

        m_stgAllHnd.init();

        Debug.Log("wait change 2");
        m_iStu = BonusState.INIT;
    }
    /// <summary>
    /// Last step of the round. After one second it resets the level to 0, re-enables the top bar,
    /// sets m_bBonusFinish and hides the bonus UI; the component itself stays enabled in WAIT.
    /// </summary>
    IEnumerator onWaitTakeFinishDelay()
    {
        yield return new WaitForSeconds(1f);

        Africa_GameData.m_iCurBonusLevel = 0;

        m_topBar.SetAllBtnsDisable(false);

        m_bBonusFinish = true;
        m_goBonusAll.SetActive(false);

        m_btnTake.gameObject.SetActive(false);
        m_btnStart.gameObject.SetActive(false);

        StopCoroutine(onWaitTakeFinishDelay());
    }
    /// <summary>
    /// Closes the leaves over 0.5 seconds while the background fades to black over 0.2, holds for
    /// waitStay, then plays music and reverses both.
    /// </summary>
    IEnumerator onLeafShowChangeStage(float waitStay)
    {
        for (int i = 0; i < m_twpLeaf.Count; i++)
        {
            m_twpLeaf[i].from = m_vecLeafOut[i];
            m_twpLeaf[i].to = m_vecLeafIn[i];
            m_twpLeaf[i].duration = 0.5f;

            m_twpLeaf[i].ResetToBeginning();

            m_twpLeaf[i].enabled = true;
        }

        m_tweenBK.from = 0f;
        m_tweenBK.to = 1f;
        m_tweenBK.duration = 0.2f;

        m_tweenBK.ResetToBeginning();

        m_tweenBK.enabled = true;

        m_tweenBK.gameObject.SetActive(true);

        m_SndMgr.Play(Africa_BonusSoundMgr.BONUS_LEAF);

        // The music is chosen after the hold, so it uses whatever level value is current at that
        // moment.
        yield return new WaitForSeconds(waitStay);

        if (Africa_GameData.m_iCurBonusLevel == 0)
        {
            m_SndMgr.PlayMusic(Africa_BonusSoundMgr.BONUS_BGM1_3);
        }
        else if (Africa_GameData.m_iCurBonusLevel == 2)
        {
            m_SndMgr.PlayMusic(Africa_BonusSoundMgr.BONUS_BGM1_3);
        }
        else
        {
            m_SndMgr.PlayMusic(Africa_GameData.m_iCurBonusLevel + 1);
        }

        m_tweenBK.from = 1f;
        m_tweenBK.to = 0f;

        m_tweenBK.ResetToBeginning();
        m_tweenBK.enabled = true;

        for (int i = 0; i < m_twpLeaf.Count; i++)
        {
            m_twpLeaf[i].from = m_vecLeafIn[i];
            m_twpLeaf[i].to = m_vecLeafOut[i];
            m_twpLeaf[i].duration = 0.5f;

            m_twpLeaf[i].ResetToBeginning();

            m_twpLeaf[i].enabled = true;
        }
    }

    /// <summary>
    /// Recovery variant. The leaves are placed closed and the background made opaque at once, the
    /// music follows the recovered level, and after waitStay both open as in a stage change.
    /// </summary>
    IEnumerator onLeafShowRecovery(float waitStay)
    {
        for (int i = 0;i < m_twpLeaf.Count; i++)
        {
            m_twpLeaf[i].gameObject.transform.localPosition = m_vecLeafIn[i];
        }

        // The tween is disabled so it does not overwrite the opaque colour set on the next line.
        m_tweenBK.enabled = false;
        m_tweenBK.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 1f);
        m_tweenBK.gameObject.SetActive(true);

        if (Africa_GameData.m_recoverData.m_iCurBonusLevel == 0)
        {
            m_SndMgr.PlayMusic(Africa_BonusSoundMgr.BONUS_BGM1_3);
        }
        else if(Africa_GameData.m_recoverData.m_iCurBonusLevel == 2)
        {
            m_SndMgr.PlayMusic(Africa_BonusSoundMgr.BONUS_BGM1_3);
        }
        else
        {
            m_SndMgr.PlayMusic(Africa_GameData.m_recoverData.m_iCurBonusLevel + 1);
        }

        yield return new WaitForSeconds(waitStay);

        m_tweenBK.from = 1f;
        m_tweenBK.to = 0f;

        m_tweenBK.ResetToBeginning();
        m_tweenBK.enabled = true;

        for (int i = 0; i < m_twpLeaf.Count; i++)
        {
            m_twpLeaf[i].from = m_vecLeafIn[i];
            m_twpLeaf[i].to = m_vecLeafOut[i];
            m_twpLeaf[i].duration = 0.5f;

            m_twpLeaf[i].ResetToBeginning();

            m_twpLeaf[i].enabled = true;
        }
    }

    /// <summary>
    /// Slides the current cover (level % 5) from y 475 to y 25 over 0.8 seconds, restarting from
    /// the beginning each time.
    /// </summary>
    void _changeStage()
    {
        m_goFakeFullMap[Africa_GameData.m_iCurBonusLevel % 5].GetComponent<TweenPosition>().from = new Vector3(0f, 475f, 0f);
        m_goFakeFullMap[Africa_GameData.m_iCurBonusLevel % 5].GetComponent<TweenPosition>().to = new Vector3(0f, 25f, 0f);
        m_goFakeFullMap[Africa_GameData.m_iCurBonusLevel % 5].GetComponent<TweenPosition>().duration = 0.8f;
        m_goFakeFullMap[Africa_GameData.m_iCurBonusLevel % 5].GetComponent<TweenPosition>().ResetToBeginning();

        m_goFakeFullMap[Africa_GameData.m_iCurBonusLevel % 5].GetComponent<TweenPosition>().enabled = true;
    }
    void _nextStage()
    {
        // The 1.0-second hold is how long the leaves stay closed.
        StartCoroutine(onLeafShowChangeStage(1.0f));
    }

    /// <summary>
    /// Called on entry, after each settle ack and on disable. m_bStart, the start ack flag and
    /// m_iSelectLocation are not touched.
    /// </summary>
    void _Clear()
    {
        m_bMapClick = false;

        m_bBonusStartSettleAck = false;
        m_bBonusSpinAck = false;
        m_bBonusSettleAck = false;
        m_bMapIsClicked = false;
        m_bMapSymbolOK = false;
        m_bTimesOK = false;
        m_bTimesEndOK = false;
        m_bYouWinRollingOK = false;
        m_bUsrMoneyRollingOK = false;
    }

	/// <summary>
	/// Assigns rather than adds the handler, so calling this again replaces it instead of
	/// duplicating it. _rmMapListener removes it with -=.
	/// </summary>
	void _addMapListener()
	{
		for(int MapIndex=0;MapIndex<m_vecMapHnd.Count;MapIndex++)
		{
            UIEventListener.Get(m_vecMapHnd[MapIndex].m_goMapTreeRock).onPress = onMapBtnClick;
		}
    }
	void _rmMapListener()
	{
		for(int MapIndex=0;MapIndex<m_vecMapHnd.Count;MapIndex++)
		{
			UIEventListener.Get(m_vecMapHnd[MapIndex].m_goMapTreeRock).onPress -= onMapBtnClick;
		}
	}
    /// <summary>
    /// Switches the collider of every handler, including slots outside the current stage.
    /// onMapBtnClick turns off single slots.
    /// </summary>
    void _setAllMapCollider(bool value)
    {
        for (int MapIndex = 0; MapIndex < m_vecMapHnd.Count; MapIndex++)
        {
            m_vecMapHnd[MapIndex].m_goMapTreeRock.collider2D.enabled = value;
        }

        Debug.Log("set map btn collider");
    }
    /// <summary>
    /// Shows the level's background and prepares each slot in the level's list. Without mapInfo,
    /// every slot gets a tree/rock and joins the idle list. With mapInfo, unpicked (-1) slots do
    /// the same, while cars (5) and other items are shown revealed and marked over.
    /// </summary>
    void setStageFullMap(int gameLv, List<iG17_BonusItem> mapInfo = null)
    {
        for (int i = 0; i < m_goFullMap.Count; i++)
        {
            // Ten levels share the full-map backgrounds; level 7 matches index 2 through i + 5 ==
            // gameLv. Stage lists 5 to 9 repeat lists 0 to 4.
            if (i == gameLv || i + 5 == gameLv)
            {
                m_goFullMap[i].SetActive(true);
            }
            else
            {
                m_goFullMap[i].SetActive(false);
            }
        }

        // 用來標記未被點擊的Treerock
        if (m_vecTreeNotClicked != null)
        {
            m_vecTreeNotClicked.Clear();  
        }

        // mapInfo is indexed by map slot, not by position in the stage list, so it must cover
        // every slot named in Symbol_Show_In_Each_Stage (up to slot 13).
        if (mapInfo != null)
        {
            // 用來確認每關符號顯示什麼
            for (int j = 0; j < Symbol_Show_In_Each_Stage[gameLv].Count; j++)
            {  
                // 如果該關有TreeRock 則啟用並加入vecTreeNotClicked
                if (mapInfo[Symbol_Show_In_Each_Stage[gameLv][j]].m_iItemIndex == -1)
                {
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goMapTreeRock.SetActive(true);
                    // 用來標記未被點擊的Treerock
                    m_vecTreeNotClicked.Add(Symbol_Show_In_Each_Stage[gameLv][j]);
                }

                else if(mapInfo[Symbol_Show_In_Each_Stage[gameLv][j]].m_iItemIndex == 5)
                {
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goCarNextStage.SetActive(false);
                    // The car's odds come from the stage handler for the recovered level % 5.
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goCarOddsLabel.GetComponent<UILabel>().text = m_stgAllHnd.m_vecStageHnd[Africa_GameData.m_recoverData.m_iCurBonusLevel % 5].m_txtOdds.text;
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goCarLight.SetActive(true);
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goCarSymbol.transform.localScale = new Vector3(1, 1, 1);
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goCarSymbol.SetActive(true);
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_bthisMapIsOver = true;
                }
                // 如果該關有Symbol 則直接啟用 不加入vecTreeNotClicked
                else
                {
                    // The sprite name is built from the item number, so item 3 uses
                    // SelectSymbol_3_0. Any value other than -1 and 5 takes this branch.
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goAnimalSymbol.GetComponent<UISprite>().spriteName = "SelectSymbol_" + mapInfo[Symbol_Show_In_Each_Stage[gameLv][j]].m_iItemIndex + "_0";
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goAnimalSymbol.transform.localScale = new Vector3(1, 1, 1);
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_goAnimalSymbol.SetActive(true);

                    //if is get symbol, you dont need the treerock
                    m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][j]].m_bthisMapIsOver = true;
                }
            }
        }
        else
        {
            for (int k = 0; k < Symbol_Show_In_Each_Stage[gameLv].Count; k++)
            {
                // Slot numbers go up to 13, so m_vecMapHnd must hold at least 14 handlers.
                m_vecMapHnd[Symbol_Show_In_Each_Stage[gameLv][k]].m_goMapTreeRock.SetActive(true);
                m_vecTreeNotClicked.Add(Symbol_Show_In_Each_Stage[gameLv][k]);
            }
        }
    }
    /// <summary>
    /// Counts slots marked over across all handlers and compares the count with the current level's
    /// slot count. Stage 0 lists 10 slots, so 10 revealed slots return false and the stage changes.
    /// </summary>
    bool _chkMapCanClick()
    {
        int map_over_times = 0;
        for (int MapIndex = 0; MapIndex < m_vecMapHnd.Count; MapIndex++)
        {
            if(m_vecMapHnd[MapIndex].m_bthisMapIsOver)
            {
                map_over_times++;
            }
        }

        if (map_over_times >= Symbol_Show_In_Each_Stage[m_nowGameLv].Count)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Called by InvokeRepeating from WaitClick. It flags one random unpicked slot for its idle
    /// animation and resets its m_iTreeRandomIndex to 0. Random.Range with int bounds excludes the
    /// upper bound, so the index stays inside the list.
    /// </summary>
    void _randMapAni()
    {
        int randomTreeIndex = UnityEngine.Random.Range(0, m_vecTreeNotClicked.Count);
        m_vecMapHnd[m_vecTreeNotClicked[randomTreeIndex]].m_iTreeRandomIndex = 0;
        m_vecMapHnd[m_vecTreeNotClicked[randomTreeIndex]].m_bRandomTreeAniShow = true;
    }
}
