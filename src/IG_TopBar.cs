/*
 * Relays the game's balance changes to the number animation and the Home and Info clicks to
 * callbacks the game sets. Awake wires both buttons' onClick to private handlers, and those call a
 * stored callback only when one is set, so clicks before setup do nothing. SetMoneyNow jumps the
 * balance to its target, while SetMoney and AddMoney roll it there.
 */
using UnityEngine;

public delegate void HomeBtnClickedCB();
public delegate void InfoBtnClickedCB();

/// <summary>
/// The top bar: the balance, rolled to each new value over its rolling time and then the finish
/// callback, and the Home and Info buttons.
/// </summary>
public class IG_TopBar : MonoBehaviour
{
	public IG_NumberAnimation m_numMoney;
	public UIButton m_btnHome;
	public UIButton m_btnInfo;

	private HomeBtnClickedCB m_cbHome;
	private InfoBtnClickedCB m_cbInfo;

	void Awake()
	{
		EventDelegate.Add(m_btnHome.onClick, onHomeClick);
		EventDelegate.Add(m_btnInfo.onClick, onInfoClick);
	}

	public void SetHomeBtnClickedCB(HomeBtnClickedCB cb) { m_cbHome = cb; }
	public void SetInfoBtnClickedCB(InfoBtnClickedCB cb) { m_cbInfo = cb; }
	public void SetFinishRollingCB(FinishRollingCB cb) { m_numMoney.SetFinishRollingCB(cb); }

	public void SetMoneyRollingTime(double time)
	{
		// The rolling time comes in as a double and is narrowed to float for the animation.
		m_numMoney.SetRollingTime((float)time);
	}

	public void SetMoneyNow(int money)
	{
		m_numMoney.SetTargetNumberNow(money);
	}

	public void SetMoney(int money)
	{
		m_numMoney.SetTargetNumber(money);
	}

	public void AddMoney(int addMoney)
	{
		// The new target builds on TargetNumber. For example, from a target of 100, AddMoney(20)
		// sets the target to 120.
		m_numMoney.SetTargetNumber(m_numMoney.TargetNumber + addMoney);
	}

	public void SetAllBtnsDisable(bool disable)
	{
		SetHomeBtnDisable(disable);
		SetInfoBtnDisable(disable);
	}

	/// <summary>
	/// The flag is inverted: passing true sets isEnabled to false.
	/// </summary>
	public void SetHomeBtnDisable(bool disable) { m_btnHome.isEnabled = !disable; }
	public void SetInfoBtnDisable(bool disable) { m_btnInfo.isEnabled = !disable; }

	private void onHomeClick()
	{
		if (m_cbHome != null)
			m_cbHome();
	}

	private void onInfoClick()
	{
		if (m_cbInfo != null)
			m_cbInfo();
	}
}
