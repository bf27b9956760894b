/*
 * Builds the top bar and the message box in a fresh scene, then drives them through shell clicks
 * and host frames. It checks the rolling balance, its finish callback, button disabling and the
 * message queue.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

// The shared slot framework's own rules: the top bar's rolling, the message box. The bars are built as the example
// builds them for a theme.
public class SlotFrameworkTests
{
	public SlotFrameworkTests() { Host.Reset(); ThemeTestHost.UseLocalMode(false); }

	IG_TopBar m_top;

	void Build()
	{
		Host.BeginScene();
		m_top = SlotBars.TopBar();
		SlotBars.MessageBox();
		Host.EndScene();
	}

	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void TopBarRollsTheBalanceThenCallsBackAndItsButtonsObeyTheDisableSetters()
	{
		Build();
		int finished = 0, home = 0;
		m_top.SetFinishRollingCB(() => finished++);
		m_top.SetHomeBtnClickedCB(() => home++);
		m_top.SetMoneyRollingTime(1.0);
		m_top.SetMoneyNow(1000);
		// Rolling from 1000 to 2000 over one second sits between the two at half time. AddMoney
		// during the roll moves the goal to 2500, and the callback fires once when that is
		// reached.
		m_top.SetMoney(2000);
		Host.Run(0.5f);
		UILabel money = m_top.m_numMoney.m_label;
		Assert.InRange(int.Parse(money.text), 1001, 1999);
		Assert.Equal(0, finished);
		m_top.AddMoney(500);
		Host.Run(1.1f);
		Assert.Equal("2500", money.text);
		Assert.Equal(1, finished);
		// Setting the money directly does not count as a finished roll.
		m_top.SetMoneyNow(10);
		Host.Run(1f);
		Assert.Equal(1, finished);

		// The first click is ignored while all buttons are disabled. Re-enabling only the home
		// button lets the second click count.
		m_top.SetAllBtnsDisable(true);
		Shell.Execute("click HomeBtn");
		m_top.SetHomeBtnDisable(false);
		Shell.Execute("click HomeBtn");
		Assert.Equal(1, home);
	}

	[Fact]
	public void MessageBoxShowsMessagesInTurnAndConfirmCallsEachCallback()
	{
		Build();
		var confirmed = new List<string>();
		TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "first", () => confirmed.Add("first"));
		// The second message waits until the first is confirmed, and each confirm runs its own
		// message's callback in order.
		TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "second", () => confirmed.Add("second"), null, 0, null);
		Assert.Equal("first", GameObject.Find("MessageLabel").GetComponent<UILabel>().text);
		Shell.Execute("click ConfirmBtn");
		Assert.Equal("second", GameObject.Find("MessageLabel").GetComponent<UILabel>().text);
		Shell.Execute("click ConfirmBtn");
		Assert.Equal(new[] { "first", "second" }, confirmed);
		Assert.False(Active("MessageBox"));
	}
}
