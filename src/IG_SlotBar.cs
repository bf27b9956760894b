using UnityEngine;

public delegate void SpinBtnClickedCB(int totalBet);
public delegate void StartBtnClickedCB();
public delegate void TakeBtnClickedCB();
public delegate void ChangeAutoSpinStateCB(bool bInAutoSpin);
public delegate void PositiveBtnClickedCB();
public delegate void NegativeBtnClickedCB();

/// <summary>
/// The slot bar: the line bet chosen from the theme's levels (total bet = line bet x lines), the
/// Spin button (shown as Stop while the reels spin; both call the spin callback with the total bet),
/// Start, Take, the auto-spin toggle, and the win. In auto spin the bar itself spins again once the
/// theme sets State_SpinFinish, while the next spin is affordable.
/// </summary>
public class IG_SlotBar : MonoBehaviour
{
	public enum SpinState
	{
		State_SpinFinish,
		State_SpinStopRightNow,
	}

	public int m_iLineNum = 1;
	public float m_fAutoSpinDelay = 0.5f;

	public UILabel m_lblLineBet;
	public UILabel m_lblTotalBet;
	public UILabel m_lblWin;
	public UIButton m_btnSpin;
	public UIButton m_btnStop;
	public UIButton m_btnStart;
	public UIButton m_btnTake;
	public UIButton m_btnPlus;
	public UIButton m_btnMinus;
	public UIButton m_btnAuto;
	public UIButton m_btnAutoSpin;

	private int[] m_aryBetLevel = { 1 };
	private int m_iBetIndex;
	private int m_iLineBet = 1;
	private int m_iMoney;
	private bool m_bIgnoreCheckBtn = true;
	private SpinState m_spinState = SpinState.State_SpinFinish;
	private bool m_bSpinActive = true;
	private bool m_bSpinBtnDisable;
	private bool m_bAutoSpin;
	private float m_fAutoSpinAt;

	private SpinBtnClickedCB m_cbSpin;
	private StartBtnClickedCB m_cbStart;
	private TakeBtnClickedCB m_cbTake;
	private ChangeAutoSpinStateCB m_cbAutoSpin;
	private PositiveBtnClickedCB m_cbPositive;
	private NegativeBtnClickedCB m_cbNegative;

	void Awake()
	{
		EventDelegate.Add(m_btnSpin.onClick, onSpinClick);
		EventDelegate.Add(m_btnStop.onClick, onSpinClick);
		EventDelegate.Add(m_btnStart.onClick, onStartClick);
		EventDelegate.Add(m_btnTake.onClick, onTakeClick);
		EventDelegate.Add(m_btnPlus.onClick, onPlusClick);
		EventDelegate.Add(m_btnMinus.onClick, onMinusClick);
		EventDelegate.Add(m_btnAuto.onClick, onAutoClick);
		EventDelegate.Add(m_btnAutoSpin.onClick, onAutoClick);
		SetStartBtnActive(false);
		SetTakeBtnActive(false);
		SetAutoSpinBtnActive(false);
		_showBet();
		_showSpin();
	}

	public void SetSpinBtnClickedCB(SpinBtnClickedCB cb) { m_cbSpin = cb; }
	public void SetStartBtnClickedCB(StartBtnClickedCB cb) { m_cbStart = cb; }
	public void SetTakeBtnClickedCB(TakeBtnClickedCB cb) { m_cbTake = cb; }
	public void SetChangeAutoSpinStateCB(ChangeAutoSpinStateCB cb) { m_cbAutoSpin = cb; }
	public void SetPositiveBtnClickedCB(PositiveBtnClickedCB cb) { m_cbPositive = cb; }
	public void SetNegativeBtnClickedCB(NegativeBtnClickedCB cb) { m_cbNegative = cb; }

	/// <summary>The line bets the player steps through; the first is chosen.</summary>
	public void SetBetLevel(int[] betLevels)
	{
		m_aryBetLevel = betLevels;
		m_iBetIndex = 0;
		m_iLineBet = betLevels[0];
		_showBet();
	}

	/// <summary>Chooses the line bet, as a recovered round had it.</summary>
	public void SetBetForce(int lineBet)
	{
		m_iBetIndex = System.Array.IndexOf(m_aryBetLevel, lineBet);
		m_iLineBet = lineBet;
		_showBet();
	}

	public int GetNowTotalBet()
	{
		return m_iLineBet * m_iLineNum;
	}

	/// <summary>
	/// Whether the next spin is affordable; unless told to ignore it, the Spin button is enabled by it.
	/// </summary>
	public void SetMoney(int money, out bool canSpinNext, bool ignoreCheckBtn)
	{
		m_iMoney = money;
		m_bIgnoreCheckBtn = ignoreCheckBtn;
		canSpinNext = _checkBtn();
	}

	public void SetWinMoneyNow(int money)
	{
		m_lblWin.text = money.ToString();
	}

	public void SetSpinState(SpinState state)
	{
		m_spinState = state;
		m_fAutoSpinAt = Time.time + m_fAutoSpinDelay;
		_showSpin();
	}

	public void SetPositiveNegativeBtnsDisable(bool disable)
	{
		m_btnPlus.isEnabled = !disable;
		m_btnMinus.isEnabled = !disable;
	}

	/// <summary>Spin stays off while the balance cannot pay the total bet.</summary>
	public void SetSpinBtnDisable(bool disable)
	{
		m_bSpinBtnDisable = disable;
		m_btnSpin.isEnabled = !disable && m_iMoney >= GetNowTotalBet();
		m_btnStop.isEnabled = !disable;
	}

	public void SetSpinBtnActive(bool active)
	{
		m_bSpinActive = active;
		_showSpin();
	}

	public void SetStartBtnDisable(bool disable) { m_btnStart.isEnabled = !disable; }
	public void SetStartBtnActive(bool active) { m_btnStart.gameObject.SetActive(active); }
	public void SetTakeBtnDisable(bool disable) { m_btnTake.isEnabled = !disable; }
	public void SetTakeBtnActive(bool active) { m_btnTake.gameObject.SetActive(active); }

	/// <summary>Shows the auto-spin button, which stops the auto spin when clicked.</summary>
	public void SetAutoSpinBtnActive(bool active) { m_btnAutoSpin.gameObject.SetActive(active); }

	void Update()
	{
		if (!m_bAutoSpin || !m_bSpinActive || m_spinState != SpinState.State_SpinFinish || Time.time < m_fAutoSpinAt)
			return;
		if (m_iMoney >= GetNowTotalBet())
		{
			onSpinClick();
		}
		else
		{
			onAutoClick();
		}
	}

	private bool _checkBtn()
	{
		bool canSpinNext = m_iMoney >= GetNowTotalBet();
		SetSpinBtnDisable(m_bIgnoreCheckBtn ? m_bSpinBtnDisable : !canSpinNext);
		return canSpinNext;
	}

	private void _showBet()
	{
		m_lblLineBet.text = m_iLineBet.ToString();
		m_lblTotalBet.text = GetNowTotalBet().ToString();
	}

	private void _showSpin()
	{
		bool stop = m_spinState == SpinState.State_SpinStopRightNow;
		m_btnSpin.gameObject.SetActive(m_bSpinActive && !stop);
		m_btnStop.gameObject.SetActive(m_bSpinActive && stop);
	}

	private void onSpinClick()
	{
		SetSpinState(SpinState.State_SpinStopRightNow);
		if (m_cbSpin != null)
			m_cbSpin(GetNowTotalBet());
	}

	private void onStartClick()
	{
		if (m_cbStart != null)
			m_cbStart();
	}

	private void onTakeClick()
	{
		if (m_cbTake != null)
			m_cbTake();
	}

	/// <summary>Steps the bet up, from the highest level round to the lowest.</summary>
	private void onPlusClick()
	{
		_stepBet(1);
		if (m_cbPositive != null)
			m_cbPositive();
	}

	private void onMinusClick()
	{
		_stepBet(m_aryBetLevel.Length - 1);
		if (m_cbNegative != null)
			m_cbNegative();
	}

	private void _stepBet(int step)
	{
		m_iBetIndex = (m_iBetIndex + step) % m_aryBetLevel.Length;
		m_iLineBet = m_aryBetLevel[m_iBetIndex];
		_showBet();
		_checkBtn();
	}

	private void onAutoClick()
	{
		m_bAutoSpin = !m_bAutoSpin;
		m_fAutoSpinAt = Time.time + m_fAutoSpinDelay;
		if (m_cbAutoSpin != null)
			m_cbAutoSpin(m_bAutoSpin);
	}
}
