using UnityEngine;
using System.Collections;

/// <summary>
/// Laura's driver, after Aladdin_MainGame: it joins the game server; each round it spins the reels, sends the spin,
/// stops the reels one by one on the face before the bombs, lets the dinosaur bomb cells into wilds, shows the
/// winning lines and the animations, settles and rolls the balance. Free games spin by themselves at the bet that
/// started them.
/// </summary>
public class Laura_MainGame : MonoBehaviour
{
	/// <summary>
	/// Update runs one step a frame for the current state; WAIT parks while a coroutine works.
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
		WAIT_SETTLE_ACK,
		WAIT_MONEY_ROLLING,
	}

	private State m_stu = State.NONE;

	private Laura_GlobalResource GlobalResource;
	private Laura_SlotBtnMgr SlotBtnMgr;
	private Laura_WheelScrollMgr ReelCtrl;
	private Laura_SoundMgr SoundMgr;
	private Laura_Client Client;

	private int m_iTotalBet;
	/*** flag ***/
	private bool m_bAutoSpin = false;
	private bool m_bFreeGame = false;
	private bool m_bSpinStartClick = false;
	private bool m_bSpinStopClick = false;
	private bool m_bSpinAck = false;
	private bool m_bSettleAck = false;
	private bool m_bMoneyRollingDone = false;
	private bool m_bCanSpinNext = false;
	private bool m_bIgnoreCheckBtn = false;
	/*** gameObject ***/
	public GameObject m_Info;
	public UILabel m_lblFreeCount;

	void Start()
	{
		GlobalResource = Laura_GlobalResource.Instance;
		SlotBtnMgr = Laura_SlotBtnMgr.Instance;
		ReelCtrl = GlobalResource.SpinReelCtrl;
		SoundMgr = GlobalResource.SndMgr;
		Client = Laura_Client.Instance;

		Laura_GameData.m_bJoinLobbyComplete = false;
		ClientNetwork.Instance.RegistGameClient(Client, 3215, "IG_Laura");

		GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
		GlobalResource.TopBar.SetAllBtnsDisable(true);
		GlobalResource.TopBar.SetHomeBtnClickedCB(onBtnHomeClick);
		GlobalResource.TopBar.SetInfoBtnClickedCB(onInfoClick);
		GlobalResource.SlotBar.SetSpinBtnClickedCB(onSpinClick);
		GlobalResource.SlotBar.SetChangeAutoSpinStateCB(onAutoSpinStateChg);
		GlobalResource.SlotBar.SetPositiveBtnClickedCB(onBetClick);
		GlobalResource.SlotBar.SetNegativeBtnClickedCB(onBetClick);
		SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE);

		Client.m_dgExitThemeCB = OnExitThemeCB;
		Client.dgSpinAck = onRecvSpinAck;
		Client.dgSpinSettleAck = onRecvSpinSettleAck;

		m_stu = State.WAIT_JOIN_COMPLETE;
	}

	void Update()
	{
		switch (m_stu)
		{
			case State.WAIT_JOIN_COMPLETE:	WaitJoinComplete();	break;
			case State.INIT:				init();				break;
			case State.WAIT_SPIN_CLICK:		WaitSpinClick();	break;
			case State.WAIT_SPIN_ACK:		WaitSpinAck();		break;
			case State.DO_STOP:				DoStop();			break;
			case State.WAIT_SETTLE_ACK:		WaitSettleAck();	break;
			case State.WAIT_MONEY_ROLLING:	WaitMoneyRolling();	break;
		}
	}

	public bool isFreeGameStart()
	{
		return m_bFreeGame;
	}

	void WaitJoinComplete()
	{
		if (Laura_GameData.m_bJoinLobbyComplete)
		{
			ReelCtrl.setSymbolReelGroupData(Laura_GameData.m_mainReelFace);
			GlobalResource.SlotBar.SetBetLevel(Laura_GameData.m_aryLineBetRange);
			_updUsrMoney(Client.m_userClient.money, true);
			Client.SetLoadingBarReady();
			SoundMgr.Play(SoundMgr.BGM_MAINGAMEB_BG, true);
			m_stu = State.INIT;
		}
	}

	void init()
	{
		m_bSpinStartClick = false;
		m_bSpinStopClick = false;
		m_bSpinAck = false;
		m_bSettleAck = false;
		m_bMoneyRollingDone = false;
		m_lblFreeCount.text = "FREE GAMES " + Laura_GameData.m_iFreeCount;
		m_lblFreeCount.gameObject.SetActive(m_bFreeGame);

		if (m_bFreeGame)
		{
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
			StartCoroutine(_NextFreeSpin());
		}
		else
		{
			GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.WAIT_TO_SPIN, m_bAutoSpin);
			// While auto spin is on, home and info cannot interrupt the loop.
			GlobalResource.TopBar.SetAllBtnsDisable(m_bAutoSpin);
		}

		m_stu = State.WAIT_SPIN_CLICK;
	}

	void WaitSpinClick()
	{
		if (m_bSpinStartClick)
		{
			m_stu = State.WAIT_SPIN_ACK;

			_clearShow();
			GlobalResource.SlotBar.SetWinMoneyNow(0);
			SoundMgr.Play(SoundMgr.BGM_WHEEL_START, false, -1, 2, 0, true);

			// The balance is debited when the spin reply comes, so the funds check waits till then.
			m_bIgnoreCheckBtn = true;
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
			GlobalResource.TopBar.SetAllBtnsDisable(true);

			for (int i = 0; i < 5; i++)
			{
				ReelCtrl.WheelScroll[i].m_bStartScroll = true;
			}
			sbyte[][] strip = Laura_GameData.m_aryStrip;
			ReelCtrl.startScroll(strip[0], strip[1], strip[2], strip[3], strip[4]);

			Client.Send_SpinReq(m_iTotalBet);
		}
	}

	void WaitSpinAck()
	{
		if (m_bSpinAck)
		{
			_updUsrMoney(Client.m_userClient.money, true);
			// The reels stop on the face before the bombs.
			ReelCtrl.setPreReelData(System.Array.ConvertAll(Laura_GameData.m_sMWinInfo.m_iSymPreWild.ToArray(), s => (sbyte)s));
			ReelCtrl.m_bSlowStop = true;
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.WAIT_TO_STOP, m_bAutoSpin);
			m_stu = State.DO_STOP;
		}
	}

	void DoStop()
	{
		// A stop press takes effect once the staggered stop has begun.
		if (m_bSpinStopClick && !ReelCtrl.m_bSlowStop)
		{
			m_bSpinStopClick = false;
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
			ReelCtrl.m_bNowStop = true;
		}

		if (ReelCtrl.getAllReelIsFinishSpin())
		{
			m_stu = State.WAIT;
			SoundMgr.StopSoundByOrder(2);
			SoundMgr.Play(SoundMgr.VOICE_WHEEL_STOP);
			SlotBtnMgr.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, m_bAutoSpin);
			StartCoroutine(_ShowResult());
		}
	}

	/// <summary>
	/// The dinosaur's bombs, then the winning lines one by one, then every winner lit with its animation; then
	/// the settle.
	/// </summary>
	IEnumerator _ShowResult()
	{
		Laura_MWinInfo info = Laura_GameData.m_sMWinInfo;
		if (_bombed(info))
		{
			SoundMgr.Play(SoundMgr.VOICE_DINASOUR_RUN);
			yield return StartCoroutine(ReelCtrl.setDinosaurWild());
			SoundMgr.Play(SoundMgr.VOICE_DINASOUR_ROAR);
			// The last wild shrinks in for about 41 frames before its hit box shows.
			yield return new WaitForSeconds(1.5f);
			StartCoroutine(ReelCtrl.Animate.ContinueShow(false));
		}

		if (Laura_GameData.m_iTotalWin > 0)
		{
			GlobalResource.LineNumberMgr.Show(true);
			SoundMgr.Play(SoundMgr.VOICE_SHOW_LINE);
			yield return StartCoroutine(GlobalResource.SymbolDarkMgr.Show());

			SoundMgr.Play(SoundMgr.VOICE_SHOW_HITBOX);
			GlobalResource.SymbolDarkMgr.ContinueShow(true);
			GlobalResource.HitBox.ContinueShow(true);
			ReelCtrl.setSymbolActive(true);
			StartCoroutine(ReelCtrl.Animate.ContinueShow(true));
			if (Laura_GameData.m_winJPValue > 0)
			{
				SoundMgr.Play(SoundMgr.BGM_JACKPOT);
				StartCoroutine(ReelCtrl.Animate.JpAnimate(true));
			}
			if (System.Array.IndexOf(Laura_LineNumberShow.wildx2, 1) >= 0)
			{
				SoundMgr.Play(SoundMgr.VOICE_SYMBOLWIN_X2);
				GlobalResource.WildX2Mgr.m_bContinue = true;
				StartCoroutine(GlobalResource.WildX2Mgr.ContinueShow());
			}
			GlobalResource.SlotBar.SetWinMoneyNow(Laura_GameData.m_iTotalWin);
		}

		m_stu = State.WAIT_SETTLE_ACK;
		Client.Send_SettleReq();
	}

	bool _bombed(Laura_MWinInfo info)
	{
		for (int i = 0; i < 15; i++)
		{
			if (info.m_iSymPreWild[i] != info.m_iSymFinalWild[i])
				return true;
		}
		return false;
	}

	void WaitSettleAck()
	{
		if (m_bSettleAck)
		{
			bool free = Laura_GameData.m_iFreeCount > 0;
			if (free != m_bFreeGame)
			{
				SoundMgr.Play(free ? SoundMgr.VOICE_FREEGAME : SoundMgr.BGM_FREEGAME_SETTLE);
				SoundMgr.Play(free ? SoundMgr.BGM_FREEGAME_BG : SoundMgr.BGM_MAINGAMEB_BG, true);
				m_bFreeGame = free;
			}

			if (Laura_GameData.m_iTotalWin == 0)
			{
				m_stu = State.INIT;
				m_bIgnoreCheckBtn = m_bAutoSpin;
				GlobalResource.SlotBar.SetMoney(Client.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
			}
			else
			{
				StartCoroutine(_WaitMoneyRolling());
				m_stu = State.WAIT_MONEY_ROLLING;
			}
		}
	}

	void WaitMoneyRolling()
	{
		if (m_bMoneyRollingDone)
		{
			m_stu = State.INIT;
			m_bIgnoreCheckBtn = m_bAutoSpin;
			GlobalResource.SlotBar.SetMoney(Client.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
		}
	}

	IEnumerator _WaitMoneyRolling()
	{
		// In auto spin and free games the win stays on show a moment before the next spin.
		if (m_bAutoSpin || m_bFreeGame)
			yield return new WaitForSeconds(1.0f);

		GlobalResource.TopBar.SetMoney(Client.m_userClient.money);
		GlobalResource.TopBar.SetMoneyRollingTime(0.2);
		GlobalResource.TopBar.SetFinishRollingCB(onMoneyAniOK);
	}

	IEnumerator _NextFreeSpin()
	{
		yield return new WaitForSeconds(1.0f);
		GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinStopRightNow);
		m_bSpinStartClick = true;
	}

	/// <summary>Clears the last round's lines, hit boxes, marks and animations.</summary>
	void _clearShow()
	{
		GlobalResource.SymbolDarkMgr.ContinueShow(false);
		GlobalResource.HitBox.ContinueShow(false);
		GlobalResource.LineNumberMgr.Show(false);
		GlobalResource.WildX2Mgr.m_bContinue = false;
		ReelCtrl.setSymbolActive(false);
		ReelCtrl.BombBox.SetActiveFalse();
		StartCoroutine(ReelCtrl.Animate.ContinueShow(false));
	}

	//=============================
	private void _updUsrMoney(int money, bool rightNow)
	{
		if (rightNow == true)
			GlobalResource.TopBar.SetMoneyNow(money);
		else
			GlobalResource.TopBar.SetMoney(money);

		GlobalResource.SlotBar.SetMoney(money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
	}

	//==============================
	public void onSpinClick(int totalbet)
	{
		// In DO_STOP the same button stops the reels at once.
		if (m_stu == State.WAIT_SPIN_CLICK)
		{
			m_iTotalBet = totalbet;
			m_bSpinStartClick = true;
		}

		if (m_stu == State.DO_STOP)
		{
			m_bSpinStopClick = true;
		}
	}

	public void onAutoSpinStateChg(bool bInAutoSpin)
	{
		m_bAutoSpin = bInAutoSpin;
		GlobalResource.SlotBar.SetAutoSpinBtnActive(bInAutoSpin);
		SoundMgr.Play(bInAutoSpin ? SoundMgr.VOICE_AUTOON : SoundMgr.VOICE_AUTOOFF);
		// While a spin click is awaited, init() sets the bar again for the new mode (a free game spins by itself).
		if (m_stu == State.WAIT_SPIN_CLICK && !m_bFreeGame)
		{
			m_stu = State.INIT;
		}
	}

	public void onBtnHomeClick()
	{
		SoundMgr.StopMusic();
		SoundMgr.StopSound();
		Client.Leave();
		Client.OnReturnSelectGame();
	}

	private void OnExitThemeCB()
	{
		SoundMgr.StopMusic();
		SoundMgr.StopSound();
		Laura_GameData.m_bJoinLobbyComplete = false;
	}

	/// <summary>Either bet button: the bar keeps the bet; the last round's display is cleared.</summary>
	public void onBetClick()
	{
		if (m_stu == State.WAIT_SPIN_CLICK)
		{
			SoundMgr.Play(SoundMgr.VOICE_BET);
			m_Info.SetActive(false);
			_clearShow();
		}
	}

	public void onInfoClick()
	{
		SoundMgr.Play(SoundMgr.VOICE_CLICK_INFO);
		m_Info.SetActive(!m_Info.activeInHierarchy);
	}

	public void onMoneyAniOK()
	{
		m_bMoneyRollingDone = true;
	}

	public void onRecvSpinAck()
	{
		m_bSpinAck = true;
	}

	public void onRecvSpinSettleAck()
	{
		m_bSettleAck = true;
	}
}
