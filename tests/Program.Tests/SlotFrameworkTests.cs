using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

// The shared slot framework's own rules: the slot bar's bets, affordability and auto spin, the top bar's rolling,
// the message box. The bars are built as the example builds them for a theme.
public class SlotFrameworkTests
{
	public SlotFrameworkTests() { Host.Reset(); ThemeTestHost.UseLocalMode(false); }

	IG_TopBar m_top;
	IG_SlotBar m_slot;
	List<string> m_calls = new List<string>();

	void Build(int lines)
	{
		Host.BeginScene();
		m_top = SlotBars.TopBar();
		m_slot = SlotBars.SlotBar(lines);
		SlotBars.MessageBox();
		Host.EndScene();
		m_slot.SetSpinBtnClickedCB(bet => m_calls.Add("spin " + bet));
		m_slot.SetPositiveBtnClickedCB(() => m_calls.Add("+ " + m_slot.GetNowTotalBet()));
		m_slot.SetNegativeBtnClickedCB(() => m_calls.Add("- " + m_slot.GetNowTotalBet()));
		m_slot.SetChangeAutoSpinStateCB(on => m_calls.Add("auto " + on));
	}

	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void BetStepsRoundTheLevelsAndTheSpinButtonFollowsWhatTheMoneyAffords()
	{
		Build(20);
		m_slot.SetBetLevel(new[] { 1, 2, 5 });
		Shell.Execute("click PlusBtn");
		Shell.Execute("click PlusBtn");
		Shell.Execute("click PlusBtn");
		Shell.Execute("click MinusBtn");
		Assert.Equal(new[] { "+ 40", "+ 100", "+ 20", "- 100" }, m_calls);
		Assert.Equal("5", m_slot.m_lblLineBet.text);

		bool canSpin;
		m_slot.SetMoney(60, out canSpin, false);
		Assert.False(canSpin);
		Assert.False(m_slot.m_btnSpin.isEnabled);
		Shell.Execute("click SpinBtn");
		Assert.Equal(4, m_calls.Count);

		// A lower bet that the money affords enables the spin again.
		Shell.Execute("click MinusBtn");
		Assert.True(m_slot.m_btnSpin.isEnabled);
		Shell.Execute("click SpinBtn");
		Assert.Equal("spin 40", m_calls[5]);
		Assert.True(Active("StopBtn") && !Active("SpinBtn"));
		Shell.Execute("click StopBtn");
		Assert.Equal("spin 40", m_calls[6]);

		// Ignoring the check leaves the button as the theme set it.
		m_slot.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
		m_slot.SetSpinBtnDisable(true);
		m_slot.SetMoney(1000, out canSpin, true);
		Assert.True(canSpin);
		Assert.False(m_slot.m_btnSpin.isEnabled);

		m_slot.SetBetForce(2);
		Assert.Equal(40, m_slot.GetNowTotalBet());
	}

	[Fact]
	public void AutoSpinSpinsAgainAtEachSpinFinishUntilTheBetIsNoLongerAffordable()
	{
		Build(10);
		m_slot.SetBetLevel(new[] { 10 });
		bool canSpin;
		m_slot.SetMoney(250, out canSpin, true);
		Shell.Execute("click AutoBtn");
		Host.Run(1f);
		Assert.Equal(new[] { "auto True", "spin 100" }, m_calls);
		Host.Run(1f);
		Assert.Equal(2, m_calls.Count);

		m_slot.SetMoney(150, out canSpin, true);
		m_slot.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
		Host.Run(1f);
		Assert.Equal("spin 100", m_calls[2]);

		m_slot.SetMoney(50, out canSpin, true);
		m_slot.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
		Host.Run(1f);
		Assert.Equal(new[] { "auto True", "spin 100", "spin 100", "auto False" }, m_calls);
	}

	[Fact]
	public void TopBarRollsTheBalanceThenCallsBackAndItsButtonsObeyTheDisableSetters()
	{
		Build(1);
		int finished = 0, home = 0;
		m_top.SetFinishRollingCB(() => finished++);
		m_top.SetHomeBtnClickedCB(() => home++);
		m_top.SetMoneyRollingTime(1.0);
		m_top.SetMoneyNow(1000);
		m_top.SetMoney(2000);
		Host.Run(0.5f);
		UILabel money = m_top.m_numMoney.m_label;
		Assert.InRange(int.Parse(money.text), 1001, 1999);
		Assert.Equal(0, finished);
		m_top.AddMoney(500);
		Host.Run(1.1f);
		Assert.Equal("2500", money.text);
		Assert.Equal(1, finished);
		m_top.SetMoneyNow(10);
		Host.Run(1f);
		Assert.Equal(1, finished);

		m_top.SetAllBtnsDisable(true);
		Shell.Execute("click HomeBtn");
		m_top.SetHomeBtnDisable(false);
		Shell.Execute("click HomeBtn");
		Assert.Equal(1, home);
	}

	[Fact]
	public void MessageBoxShowsMessagesInTurnAndConfirmCallsEachCallback()
	{
		Build(1);
		var confirmed = new List<string>();
		TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "first", () => confirmed.Add("first"));
		TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "second", () => confirmed.Add("second"), null, 0, null);
		Assert.Equal("first", GameObject.Find("MessageLabel").GetComponent<UILabel>().text);
		Shell.Execute("click ConfirmBtn");
		Assert.Equal("second", GameObject.Find("MessageLabel").GetComponent<UILabel>().text);
		Shell.Execute("click ConfirmBtn");
		Assert.Equal(new[] { "first", "second" }, confirmed);
		Assert.False(Active("MessageBox"));
	}
}
