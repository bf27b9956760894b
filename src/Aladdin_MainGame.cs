/*
 * Runs the main slot game as a state machine that Update steps once per frame. Network acks,
 * button clicks and animation completions only set boolean flags. The state handlers poll those
 * flags and advance m_stu: join wait, init, spin click, spin ack, stop, line display, settle,
 * result, win panel, money rolling, and back to init. Free games hand off to FreeGameMgr, and the
 * machine waits in CHK_FREEGAME_END until Aladdin_GameData.m_NowStatus is 0 again. Start binds the
 * shared managers from Aladdin_GlobalResource, and OnEnable/OnDisable attach and detach the client
 * and receive handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Aladdin;
using igamingslib;

public class Aladdin_MainGame : MonoBehaviour 
{
	/// <summary>
	/// Reel count for per-reel loops; per-cell loops below use a separate fixed size of 15.
	/// </summary>
	private const int WHEEL_NUM = 5;

	/// <summary>
	/// Update has no case for NONE or WAIT, so setting WAIT parks the machine until code assigns
	/// another state.
	/// </summary>
	private enum State
	{
		NONE = -1,
		WAIT = 0,
		WAIT_JOIN_COMPLETE,
		INIT,
		WAIT_SPIN_CLICK,
		WAIT_SPIN_ACK,
		DO_STOP,
		SHOW_LINE,
		SEND_SETTLE,
		WAIT_SETTLE_ACK,
		SHOW_RESULT,
		SHOW_FREEGAME_START,
        SHOW_FREEGAME,
        CHK_FREEGAME_END,
        SHOW_YOU_WIN,
        WAIT_SHOW_YOU_WIN,
        WAIT_LOOP_CB,
		WAIT_MONEY_ROLLING,
	}

	public delegate void cbFunc();

	/// <summary>
	/// m_preStu holds the state being left; ShowYouWin reads it to tell a free-game finish from a
	/// main-game win.
	/// </summary>
	private State m_stu = State.NONE;
	private State m_preStu = State.NONE;

	private Aladdin_GlobalResource GlobalResource;
	private Laura_SlotBtnMgr SlotBtnMgr;
	private Aladdin_WheelSrcollMgr ReelCtrl;
	private Laura_SoundMgr SoundMgr;

	/// <summary>
	/// Filled with the main reel face when a free game starts, either from a settle result or from
	/// recovery data.
	/// </summary>
	public List<int> m_TempMainReel = new List<int>();

	private Aladdin_Join_Send JoinSend;
	/*** status ***/
	private bool m_bJoinLobbyComplete;	//進入Lobby
	private bool m_bSpinAck;		//spin下去
	private bool m_bSettleAck;
	private int m_iTotalBet;
	/*** flag ***/
	private bool m_bAutoSpin = false;			//是否自動遊戲
	private bool m_bSpinStartClick = false;			//正在旋轉輪盤
	private bool m_bSpinStopClick = false;			//已經停止輪盤
	private bool m_bLineResultShow = false;
	private bool m_bShowYouWinOK = false;
	private bool m_bFeatureShow = false;
	private bool m_bWildFeature = false;
	private bool m_bWildFeatureShow = false;
	private bool m_bMoneyRollingDone = false;
	private bool m_bCanSpinNext = false;
	/// <summary>
	/// Pending added money, held until _addUsrMoney pushes it to the top bar and sets it back to 0.
	/// </summary>
	private int  m_iAddMoney = 0;
	/// <summary>
	/// Passed to SlotBar.SetMoney; true for the length of a spin, then reset to m_bAutoSpin when
	/// the round returns to INIT.
	/// </summary>
	private bool m_bIgnoreCheckBtn = false;
	/*** gameObject ***/
	public GameObject m_Info;

	// Use this for initialization
	void Start () 
	{
		// Aladdin_GlobalResource sets Instance in its Awake, so it is ready here in Start.
		GlobalResource = Aladdin_GlobalResource.Instance;
		SlotBtnMgr = Laura_SlotBtnMgr.Instance;
		ReelCtrl = GlobalResource.SpinReelCtrl;
		SoundMgr = GlobalResource.SoundMgr;
		JoinSend = Aladdin_Join_Send.Instance;

		SoundMgr.StopMusic();
		SoundMgr.StopSound();

		// Registers with the network only when not in local mode and not already joined; a
		// re-entry after a completed join skips this.
		if(!iG_cmdSender.Instance.isLocalMode && !Aladdin_GameData.m_bJoinLobbyComplete)
        	ClientNetwork.Instance.RegistGameClient(Aladdin_Client.Instance, 3207, "IG_Aladdin");

		// The bars report clicks and finished money rolling through these callbacks; the click
		// handlers act only in the states they check.
		GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
		GlobalResource.TopBar.SetAllBtnsDisable(true);
		GlobalResource.TopBar.SetHomeBtnClickedCB(onBtnHomeClick);
		GlobalResource.TopBar.SetInfoBtnClickedCB(onInfoClick);
		GlobalResource.SlotBar.SetSpinBtnClickedCB(onSpinClick);
		GlobalResource.SlotBar.SetChangeAutoSpinStateCB(onAutoSpinStateChg);
		GlobalResource.SlotBar.SetPositiveBtnClickedCB(onNegativeBtnClick);
		GlobalResource.SlotBar.SetNegativeBtnClickedCB(onNegativeBtnClick);
		
		Aladdin_Client.Instance.m_dgExitThemeCB = OnExitThemeCB;

		iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();

		// Start leaves the machine polling for the lobby join.
		m_stu = State.WAIT_JOIN_COMPLETE;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each frame runs only the handler for the current state, so a handler that does not
		// change m_stu runs again on the next frame.
		switch(m_stu)
		{
			case State.WAIT_JOIN_COMPLETE:	WaitJoinComplete();	break;
			case State.INIT:				init();				break;
			case State.WAIT_SPIN_CLICK:		WaitSpinClick();	break;
			case State.WAIT_SPIN_ACK:		WaitSpinAck();		break;
			case State.DO_STOP:				DoStop();			break;
			case State.SHOW_LINE:			ShowLine();			break;
			case State.SEND_SETTLE:			SendSettle();		break;
			case State.WAIT_SETTLE_ACK:		WaitSettleAck();	break;
			case State.SHOW_RESULT:			ShowResult();		break;
			case State.SHOW_FREEGAME_START:	ShowFreeGameStart();break;
			case State.SHOW_FREEGAME:		ShowFreeGame();		break;
			case State.CHK_FREEGAME_END:	ChkFreeGameEnd();	break;
			case State.SHOW_YOU_WIN:		ShowYouWin();		break;
			case State.WAIT_SHOW_YOU_WIN:	WaitYouWin();		break;
			case State.WAIT_LOOP_CB:		WaitLoopCb();		break;
			case State.WAIT_MONEY_ROLLING:	WaitMoneyRolling();	break;
		}
	}

	void OnEnable ()
	{
		// Each handler is assigned with =, replacing any delegate stored before; OnDisable removes
		// them with -=.
		Aladdin_Client.Instance.delegateJoinOK = new Aladdin_Client.delegateDef(onRecvJoin);
		Aladdin_Join_Recv.Instance.dgJoinLobbyComplete = new Aladdin_Join_Recv.delegateDef(onRecvJoinLobbyComplete);
		Aladdin_Join_Recv.Instance.dgSpinAck = new Aladdin_Join_Recv.delegateDef(onRecvSpinAck);
		Aladdin_Join_Recv.Instance.dgSpinSettleAck = new Aladdin_Join_Recv.delegateDef(onRecvSpinSettleAck);
		Aladdin_Client.Instance.dgOnMoneyChange = new Aladdin_Client.dgMoneyChange(onMoneyChange);
		Aladdin_Client.Instance.dgOnMoneyAdded = new Aladdin_Client.dgMoneyAdd(onMoneyAdded);
		Aladdin_Client.Instance.dgOnLiveMoneyAdded = new Aladdin_Client.dgMoneyAdd(onLiveMoneyAdded);
		Aladdin_Client.Instance.dgOnReconnectNotify = onReconnectNotify;
	}
	
	void OnDisable ()
	{
		Aladdin_Client.Instance.delegateJoinOK -= onRecvJoin;
		Aladdin_Join_Recv.Instance.dgJoinLobbyComplete -= onRecvJoinLobbyComplete;
		Aladdin_Join_Recv.Instance.dgSpinAck -= onRecvSpinAck;
		Aladdin_Join_Recv.Instance.dgSpinSettleAck -= onRecvSpinSettleAck;
		Aladdin_Client.Instance.dgOnMoneyChange -= onMoneyChange;
		Aladdin_Client.Instance.dgOnMoneyAdded -= onMoneyAdded;
		Aladdin_Client.Instance.dgOnLiveMoneyAdded -= onLiveMoneyAdded;
		Aladdin_Client.Instance.dgOnReconnectNotify -= onReconnectNotify;
	}

	void WaitJoinComplete()
	{
		if(Aladdin_GameData.m_bJoinLobbyComplete)
		{
			// WAIT is set first: if the recovery branch below does not redirect to SHOW_FREEGAME,
			// the check at the end finds WAIT and moves on to INIT.
			m_preStu = m_stu;
			m_stu = State.WAIT;

			SoundMgr.StopSound();
			SoundMgr.StopSoundByOrder(2);
			SoundMgr.StopMusic();

			ReelCtrl.setSymbolReelGroupData(Aladdin_GameData.m_mainReelFace.ToArray());

			List< int > lineBetRange = Aladdin_GameData.m_themeSetting.m_vecLineBetRange;
			int iRangeCount = lineBetRange.Count;
			// SetBetLevel takes an array, so the theme's line-bet list is copied element by
			// element.
			int[] aryLineBetRange = new int[iRangeCount];
			for( int i = 0 ; i < iRangeCount ; ++i )
			{
				aryLineBetRange[i] = lineBetRange[i];
			}
			GlobalResource.SlotBar.SetBetLevel(aryLineBetRange);
			_updUsrMoney(Aladdin_Client.Instance.m_userClient.money, true);

			for (int i = 0; i < WHEEL_NUM; ++i)
				GlobalResource.SpinReelCtrl.WheelScroll[i].JoinInit(i);
		
			if(m_bJoinLobbyComplete)
			{
				iG12_RecoverData recover = Aladdin_GameData.m_recoverData;
				// A recovered m_NextStatus of 1 resumes straight into the free game, restoring its
				// reel face, bet, running total win and line bet instead of starting a fresh
				// round.
				if(Aladdin_GameData.m_recoverData.m_NextStatus == 1)
				{
					ReelCtrl.setSymbolReelGroupData(recover.m_specialReelFace.ToArray());
					m_iTotalBet = recover.m_NowBet;
					Aladdin_GameData.m_totalWin = Aladdin_GameData.m_recoverData.m_NowTotalWin;
					m_TempMainReel = Aladdin_GameData.m_recoverData.m_mainReelFace;
					
					GlobalResource.ShowResultMgr.RecoverTotalWin();
					GlobalResource.SlotBar.SetWinMoneyNow(Aladdin_GameData.m_totalWin);
					GlobalResource.SlotBar.SetBetForce(Aladdin_GameData.m_recoverData.m_curLineBet);

					Aladdin_Client.Instance.SetLoadingBarReady();
					m_stu = State.SHOW_FREEGAME;
				}
			}
			
			if(m_stu == State.WAIT)
			{
				Aladdin_Client.Instance.SetLoadingBarReady();
				m_stu = State.INIT;
			}
		}
	}

	void init()
	{
		m_stu = State.WAIT;
		// 0 marks the main game; ChkFreeGameEnd waits for this value to come back after a free
		// game.
		Aladdin_GameData.m_NowStatus = 0;
		_initFlag();

		GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);

		// With auto spin the buttons stay disabled so no manual click interrupts the loop;
		// otherwise spin and top-bar buttons are enabled.
		if(m_bAutoSpin)
		{
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
			GlobalResource.TopBar.SetAllBtnsDisable(true);
		}
		else
		{
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.WAIT_TO_SPIN, m_bAutoSpin);
			GlobalResource.TopBar.SetAllBtnsDisable(false);
		}

		m_stu = State.WAIT_SPIN_CLICK;
	}

	void _initFlag()
	{
		m_bSpinStartClick = false;
		m_bLineResultShow = false;
		m_bSettleAck = false;
		m_bSpinAck = false;
		m_bShowYouWinOK = false;			//把你贏錢的控制flag初始化
		m_bFeatureShow = false;
		m_bWildFeatureShow = false;
		m_bMoneyRollingDone = false;
		m_bWildFeature = false;
	}

	/// <summary>
	/// Once a click is accepted, it clears the previous round's win displays, starts the reels
	/// scrolling and only then sends the spin request, so the reels move while the ack is pending.
	/// </summary>
	void WaitSpinClick()
	{
		if(m_bSpinStartClick)
		{
			m_preStu = m_stu;
			m_stu = State.WAIT_SPIN_ACK;
			
			GlobalResource.YouWinHnd._init();
			GlobalResource.NumMarkMgr._init();
			GlobalResource.SymbolAnimationMgr.init();

			GlobalResource.SlotBar.SetWinMoneyNow(0);
			
			SoundMgr.StopMusic();
			SoundMgr.StopSound();
			SoundMgr.Play(SoundMgr.BGM_MAINGAME_BG, false, 1f, 1, 1f, false);

            m_bIgnoreCheckBtn = true;
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
			GlobalResource.TopBar.SetAllBtnsDisable(true);
			GlobalResource.ShowResultMgr.clear();
			ReelCtrl.StartScroll(30);		//開始滾動

			JoinSend.Send_SpinReq(m_iTotalBet, 20);
		}
	}

	void WaitSpinAck()
	{
		if(m_bSpinAck)
		{
			m_Info.SetActive(false);
			_updUsrMoney(Aladdin_Client.Instance.m_userClient.money, true);
			// The reels are given the face received before wild substitution; the final face is
			// compared against it in DoStop.
			ReelCtrl.setSymbolReelPreData(Aladdin_GameData.m_BeforemainReelFace.ToArray());
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.WAIT_TO_STOP, m_bAutoSpin);

			m_preStu = m_stu;
			m_stu = State.DO_STOP;
		}
	}

	/// <summary>
	/// A stop click re-applies the pre-wild face and stops the reels. Separately, every frame
	/// checks whether the reels have finished, however they were stopped.
	/// </summary>
	void DoStop()
	{
		if(m_bSpinStopClick)
		{
			print("Do Stop");
			m_bSpinStopClick = false;
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);

			ReelCtrl.setSymbolReelPreData(Aladdin_GameData.m_BeforemainReelFace.ToArray());
			ReelCtrl.StopScroll();
		}

		if(ReelCtrl.GetIsSpinFinish())
		{
			SoundMgr.StopSoundByOrder(1);
			SoundMgr.StopSoundByOrder(2);
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);

			// Each cell whose final face differs from the pre-wild face is marked 1 for the wild
			// animation; for example, if only cell 7 differs, wildArr[7] is 1 and m_bWildFeature
			// is true.
			int[] wildArr = new int[15];
			for(int i=0;i<Aladdin_GameData.m_mainReelFace.Count;i++)
			{
				if(Aladdin_GameData.m_mainReelFace[i] != Aladdin_GameData.m_BeforemainReelFace[i])
				{
					wildArr[i] = 1;
					m_bWildFeature = true;
				}
			}

			if(m_bWildFeature)
			{
				GlobalResource.FeatureWildMgr.Play(wildArr, onWildFeatureOK);
				SoundMgr.Play(SoundMgr.VOICE_GIANT_BG);
			}
			else
				m_bWildFeatureShow = true;

			m_preStu = m_stu;
			m_stu = State.SHOW_LINE;
		}
	}

	void ShowLine()
	{
		// Waits for the wild animation; a winning round shows its lines through _WaitShowLine,
		// whose finish callback sets m_bLineResultShow, while a zero win sets that flag directly.
		if(m_bWildFeatureShow)
		{
			//先出線得盤面
			if(Aladdin_GameData.m_totalWin>0)
			{
				StartCoroutine(_WaitShowLine());
				m_preStu = m_stu;
				m_stu = State.SEND_SETTLE;
			}
			else
			{
				m_bLineResultShow = true;
				m_preStu = m_stu;
				m_stu = State.SEND_SETTLE;
			}
		}
	}

	void SendSettle()
	{
		if(m_bLineResultShow)
		{
			// Every win line plays its symbol animation before the settle request is sent.
			for(int i=0;i<Aladdin_GameData.m_winLines.Count;i++)
			{
				iG12_WinLine WinLine = Aladdin_GameData.m_winLines[i];
				GlobalResource.SymbolAnimationMgr.PlayAnimation(WinLine.m_isSymbolWin);
			}
			m_preStu = m_stu;
			m_stu = State.WAIT_SETTLE_ACK;
			JoinSend.Send_SettleReq();
		}
	}
	
	void WaitSettleAck()
	{
		if(m_bSettleAck)
		{
			// The branch order matters: a feature is handled before a free-game entry, and a zero
			// win goes straight back to INIT with no win panel or money rolling.
			if(Aladdin_GameData.m_cIsFeature == 1)
			{
				GlobalResource.FeatureMgr.Play(onFeatureOK);
				SoundMgr.Play(SoundMgr.VOICE_FEATURE_RUN_BG);
				m_stu = State.SHOW_RESULT;
			}
			else if(Aladdin_GameData.m_nextStatus == 1)
			{
				m_TempMainReel = Aladdin_GameData.m_mainReelFace;
				m_stu = State.SHOW_FREEGAME_START;
			}
			else if(Aladdin_GameData.m_totalWin == 0)
			{
				m_preStu = m_stu;
				m_stu = State.INIT;
				// SetMoney also writes m_bCanSpinNext, based on whether button checks are ignored
				// for auto spin.
				m_bIgnoreCheckBtn = m_bAutoSpin;
				GlobalResource.SlotBar.SetMoney(Aladdin_Client.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
			}
			else
			{
				m_preStu = m_stu;
				m_stu = State.SHOW_RESULT;
			}
		}
	}
	
	void ShowResult()
	{
		// Setting m_preStu to SHOW_RESULT here makes ShowYouWin take the main-game win path; with
		// a feature, the state holds until onFeatureOK has run.
		m_preStu = m_stu;
		
		if(Aladdin_GameData.m_cIsFeature == 1)
		{
			if(m_bFeatureShow)
				m_stu = State.SHOW_YOU_WIN;
		}
		else
		{
			m_stu = State.SHOW_YOU_WIN;
		}
	}

	void ShowFreeGameStart()
	{
		m_preStu = m_stu;
		// m_NowStatus is set to 1 at once, while the start animation follows 1.5 s later, so
		// ChkFreeGameEnd cannot pass before the free game begins.
		if(m_bLineResultShow)
		{
			StartCoroutine(_WaitShowFreeGameStart());
			Aladdin_GameData.m_NowStatus = 1;
			m_stu = State.CHK_FREEGAME_END;
		}
	}
	
	
	/// <summary>
	/// Recovery entry: goes straight into the free game without the start animation.
	/// </summary>
	void ShowFreeGame()
	{
		m_preStu = m_stu;
		GlobalResource.FreeGameMgr.ShowIntoFreeGame();
		Aladdin_GameData.m_NowStatus = 1;
		m_stu = State.CHK_FREEGAME_END;
	}

	void ChkFreeGameEnd()
	{
		// m_preStu becomes CHK_FREEGAME_END here, which makes ShowYouWin use the free-game total
		// once m_NowStatus is 0.
		m_preStu = m_stu;
		if(Aladdin_GameData.m_NowStatus == 0)
			m_stu = State.SHOW_YOU_WIN;
	}

	void WaitLoopCb()
	{
	}
	
	/// <summary>
	/// Starts the win coroutine once and leaves the state at once, so the next frame does not start
	/// it again.
	/// </summary>
	void ShowYouWin()
	{
		if(m_preStu == State.CHK_FREEGAME_END)
			StartCoroutine(_WaitShowYouWinForFree());
		else
			StartCoroutine(WaitShowYouWin());

		m_stu = State.WAIT_SHOW_YOU_WIN;
	}
	
	void WaitYouWin()
	{
		// The flag comes either from the coroutine, for small wins, or from onShowYouWinOK; the
		// balance roll-up starts only after it is set.
		if(m_bShowYouWinOK)
		{
			StartCoroutine(_WaitShowYouWin());
			m_stu = State.WAIT_MONEY_ROLLING;
		}
	}

	void WaitMoneyRolling()
	{
		// Set when the top bar finishes rolling the balance; only then is the next round allowed.
		if(m_bMoneyRollingDone == true)
		{
			m_preStu = m_stu;
			m_stu = State.INIT;
			
			m_bIgnoreCheckBtn = m_bAutoSpin;
			GlobalResource.SlotBar.SetMoney(Aladdin_Client.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
		}
	}

	//=============================
	private void _updUsrMoney(int money, bool rightNow)
	{
		// rightNow shows the amount at once; otherwise TopBar.SetMoney is used, which the win flow
		// pairs with a rolling time and finish callback. The slot bar is updated either way, which
		// refreshes m_bCanSpinNext.
		if (rightNow == true)
			GlobalResource.TopBar.SetMoneyNow(money);
		else
			GlobalResource.TopBar.SetMoney(money);

		GlobalResource.SlotBar.SetMoney(money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
	}

	//==============================
	public void onSpinClick(int totalbet)
	{
		Debug.Log("●●●●onSpinClick●●●●");
		if(m_stu == State.WAIT_SPIN_CLICK)
		{
			if (_chkMaxMinGate(true) == false)
				return;

			m_iTotalBet = totalbet;
			m_bSpinStartClick = true;
		}

		if(m_stu == State.DO_STOP)
		{
			m_bSpinStopClick = true;
		}
	}

	public void onAutoSpinStateChg(bool bInAutoSpin)
	{
		m_bAutoSpin = bInAutoSpin;
		GlobalResource.SlotBar.SetAutoSpinBtnActive(bInAutoSpin);
		// While a spin click is awaited, init() sets the bar again for the new mode.
		if(m_stu == State.WAIT_SPIN_CLICK)
		{
			m_stu = State.INIT;
		}
	}
	
	/// <summary>
	/// 讀取是否在自動轉中
	/// </summary>
	public bool GetAutoSpinStatus()
	{
		return m_bAutoSpin;
	}

	public void onBtnHomeClick()
	{
		Debug.Log("●●●●onBtnHomeClick●●●●");
		
		SoundMgr.StopMusic();
		SoundMgr.StopSound();
		Aladdin_Client.Instance.Leave();
		Aladdin_Client.Instance.OnReturnSelectGame();
	}

	/// <summary>
	/// Clearing the join flag makes the next Start register with the network again.
	/// </summary>
	private void OnExitThemeCB()
	{
		SoundMgr.StopMusic();
		SoundMgr.StopSound();
		Aladdin_GameData.m_bJoinLobbyComplete = false;
	}

	public void onNegativeBtnClick()
	{
		Debug.Log("●●●●onBynBetClick●●●●");

		// Only between rounds: a bet change clears the previous round's win displays and hides the
		// info panel.
		if(m_stu == State.WAIT_SPIN_CLICK)
		{
			SoundMgr.StopMusic();
			SoundMgr.StopSound();
			SoundMgr.Play(SoundMgr.VOICE_BET);
			m_Info.SetActive(false);

			GlobalResource.YouWinHnd._init();
			GlobalResource.NumMarkMgr._init();
			GlobalResource.SymbolAnimationMgr.init();
			GlobalResource.ShowResultMgr.clear();
		}
	}
	
	public void onInfoClick()
	{
		Debug.Log("●●●●onBtnInfoClick●●●●");

		SoundMgr.Play(SoundMgr.VOICE_CLICK_INFO);
		if (m_Info.activeInHierarchy)
			m_Info.SetActive(false);
		else
			m_Info.SetActive(true);
	}

	/// <summary>
	/// Fails when money is below m_minGate or, when m_maxGate is positive, at or above it. Example:
	/// minGate 100 and maxGate 5000 fail 99 and 5000 but pass 100; a maxGate of 0 turns off the
	/// upper check. A failure disables the buttons until the message is confirmed.
	/// </summary>
	private bool _chkMaxMinGate(bool bShowMsg = true)
	{
		iG12_ThemeSetting setting = Aladdin_GameData.m_themeSetting;
		int myMoney = Aladdin_Client.Instance.m_userClient.money;
		if (myMoney < setting.m_minGate)
		{
			if(bShowMsg)
			{
				SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
				TopViewModel.Instance().ShowMessageUI(	TopViewModel.MessageUI_Priority.Critical,
	                                              	TopViewModel.MessageUI_BtnType.OnlyConfirm,
	                                              	GameErrorCode.instance.GetMsg(GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM),
	                                              	_onMsgBoxEnd);
			}
			return false;
		}

		if (setting.m_maxGate > 0 && myMoney >= setting.m_maxGate)
		{
			if(bShowMsg)
			{
				SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
				TopViewModel.Instance().ShowMessageUI(	TopViewModel.MessageUI_Priority.Critical,
                                              	TopViewModel.MessageUI_BtnType.OnlyConfirm,
                                              	GameErrorCode.instance.GetMsg(GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM),
                                              	_onMsgBoxEnd);
			}
			return false;
		}
		return true;
	}

	private void _onMsgBoxEnd()
	{
		SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.WAIT_TO_SPIN, m_bAutoSpin);
	}

	IEnumerator _WaitShowLine ()
	{
		// After 0.5 s every reel is darkened, then lines are shown with onPerLineShow called per
		// line and onLineResultOK called at the end.
		yield return new WaitForSeconds(0.5f);

		for(int i=0 ; i<WHEEL_NUM ;++i)
		{
			ReelCtrl.setReelDarkSymbol(i, true);
		}

		GlobalResource.ShowResultMgr.showLineResult(Aladdin_GameData.m_mainReelFace, Aladdin_GameData.m_winLines, onLineResultOK, onPerLineShow);
	}

	IEnumerator _WaitFeatureResult()
	{
		yield return new WaitForSeconds(1.0f);
		GlobalResource.TopBar.SetMoney(Aladdin_Client.Instance.m_userClient.money);
		GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
	}

	IEnumerator _WaitShowYouWin()
	{
		// Auto spin adds a 1 s pause before the roll-up; the finish callback sets the flag that
		// WaitMoneyRolling polls.
		if(m_bAutoSpin)
			yield return new WaitForSeconds(1.0f);

		GlobalResource.TopBar.SetMoney(Aladdin_Client.Instance.m_userClient.money);
		GlobalResource.TopBar.SetMoneyRollingTime(0.2);
		GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
	}

	IEnumerator WaitShowYouWin()
	{
		// Thresholds use the total bet; for example, with a bet of 50, a win of 1000 or more shows
		// the big win, 500 to 999 shows you win, and less sets the flag at once. The panel
		// branches leave the flag to onShowYouWinOK.
		if (Aladdin_GameData.m_totalWin >= m_iTotalBet * 20)
		{
			yield return new WaitForSeconds(1.0f);
			GlobalResource.YouWinHnd.ShowBigWin(Aladdin_GameData.m_totalWin);
			ClearAndDark();

			SoundMgr.Play(SoundMgr.BGM_BIGWIN, true);
		}
		else if (Aladdin_GameData.m_totalWin >= m_iTotalBet * 10)
		{
			yield return new WaitForSeconds(1.0f);
			GlobalResource.YouWinHnd.ShowYouWin(Aladdin_GameData.m_totalWin);
			ClearAndDark();

			SoundMgr.Play(SoundMgr.BGM_YOUWIN, true);
		}
		else
		{
			m_bShowYouWinOK = true;
		}
	}

	IEnumerator _WaitShowYouWinForFree()
	{
		// Same thresholds as the main-game path, but read m_iTotalWin after a 4 s wait.
		yield return new WaitForSeconds(4.0f);

        if(Aladdin_GameData.m_iTotalWin >= m_iTotalBet * 20)
        {
			GlobalResource.YouWinHnd.ShowBigWin(Aladdin_GameData.m_iTotalWin);
			ClearAndDark();

			SoundMgr.Play(SoundMgr.BGM_BIGWIN, true);
		}	
        else if(Aladdin_GameData.m_iTotalWin >= m_iTotalBet * 10)
        {
			GlobalResource.YouWinHnd.ShowYouWin(Aladdin_GameData.m_iTotalWin);
			ClearAndDark();

			SoundMgr.Play(SoundMgr.BGM_YOUWIN, true);
		}
		else
		{
			m_bShowYouWinOK = true;
		}
	}
	
	IEnumerator _WaitShowFreeGameStart ()
	{
		yield return new WaitForSeconds(1.5f);

		// Runs 1.5 s later and resets the round flags, including m_bLineResultShow, before the
		// free-game start is shown.
		_initFlag();
		GlobalResource.FreeGameMgr.ShowIntoFreeGameStart();
	}

	public void onLineResultOK()
	{
		m_bLineResultShow = true;
	}
	
	public void onFeatureOK()
	{
		m_bFeatureShow = true;
	}

	public void onWildFeatureOK()
	{
		m_bWildFeatureShow = true;
	}

	public void onShowYouWinOK()
	{
		m_bShowYouWinOK = true;
	}
	
	public void onMoneyAniOK()
	{
		m_bMoneyRollingDone = true;
	}
	
	public void onReconnectNotify()		//reconnect連線成功後會回撥的函數
	{
        // Both join flags are cleared and the client registers again, so the machine re-runs
        // WaitJoinComplete, including the recovery check.
        Aladdin_GameData.m_bJoinLobbyComplete = false;
		m_bJoinLobbyComplete = false;
		ClientNetwork.Instance.RegistGameClient(Aladdin_Client.Instance, 3207, "IG_Aladdin");
		m_stu = State.WAIT_JOIN_COMPLETE;
	}
	
	public void onPerLineShow(int index)
	{
		int SubTotal = 0;
		for(int i=0 ; i<=index ; ++i)
		{
			SubTotal += Aladdin_GameData.m_winLines[i].m_lineWin;
		}
		
		GlobalResource.SlotBar.SetWinMoneyNow(SubTotal);
	}

	public void onRecvJoin()
	{
		_updUsrMoney(Aladdin_Client.Instance.m_userClient.money, true);
		GlobalResource.TopBar.SetAllBtnsDisable(true);
	}
	
	public void onRecvJoinLobbyComplete()
	{
		m_bJoinLobbyComplete = true;
	}

	public void onRecvSpinAck()
	{
		m_bSpinAck = true;
	}

	public void onRecvSpinSettleAck()
	{
		m_bSettleAck = true;
	}

	public void onMoneyChange(int money)
	{
	}

	/// <summary>
	/// Sets the pending amount to this addition and applies it at once, while live additions are
	/// summed and applied only after confirmation.
	/// </summary>
	public void onMoneyAdded(int money,int addMoney)
	{
		m_iAddMoney = addMoney;
		_addUsrMoney();
	}

	public void onLiveMoneyAdded(int money,int addMoney)
	{
		m_iAddMoney += addMoney;
		// The added amounts are summed and only counted into the balance once the player confirms
		// a message.
		TopViewModel.Instance().ShowMessageUI(	TopViewModel.MessageUI_Priority.Critical,
		                                      TopViewModel.MessageUI_BtnType.OnlyConfirm,
		                                      "LiveMoneyAdded : " + addMoney,
		                                      _addUsrMoney);
	}

	private void _addUsrMoney()
	{
		// Resetting to 0 after pushing keeps a later confirmation from adding the same amount
		// again.
		GlobalResource.TopBar.AddMoney(m_iAddMoney);
		m_iAddMoney = 0;
		GlobalResource.SlotBar.SetMoney(Aladdin_Client.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
	}

	/// <summary>
	/// Clears line and symbol displays, stops sounds and darkens all 15 cells behind the win panel.
	/// </summary>
	private void ClearAndDark()
	{
		GlobalResource.NumMarkMgr._Dark();
		GlobalResource.SymbolAnimationMgr.init();
		GlobalResource.ShowResultMgr.clear();
		SoundMgr.StopSound();
		
		for(int i=0 ; i<15 ; ++i)
		{
			GlobalResource.SpinReelCtrl.setSymbolDarkColor(i, true);
		}
	}

    public bool GetSpinAck ()	//是否收到spinAck
    {
        return m_bSpinAck;
    }
}
