using System;
using System.Linq;
using Aladdin;
using UnityEngine;
using Xunit;
using static Example.Shell;

// The Aladdin theme against its server stand-in, driven as the example drives it: typed commands on the scene
// that the example builds. Faces are 15 symbols, row by row; 9 is the lamp, 10 the genie, 0 the wild.
public class AladdinThemeTests
{
	const string NO_WIN = "1 2 3 4 5 6 7 8 1 2 3 4 5 6 7";
	const string ONE_LINE = "1 1 1 1 1 6 7 8 1 2 3 4 5 6 7";		// the top row: 100 line bets

	public AladdinThemeTests()
	{
		ThemeTestHost.UseLocalMode(false);
		Aladdin_GameData.m_bJoinLobbyComplete = false;
		Load("aladdin");
	}

	static void Do(params string[] lines) { foreach (string l in lines) Execute(l); }
	static bool On(string path) { return GameObject.Find("Aladdin/" + path) != null; }
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	static string Cell(int cell) { return GameObject.Find("Aladdin/Reels/Reel" + cell % 5 + "/Cell" + cell / 5).GetComponent<UISprite>().spriteName; }
	static string Face() { return string.Join(" ", Enumerable.Range(0, 15).Select(c => Cell(c).Substring(7))); }
	static Aladdin_GlobalResource Res { get { return Aladdin_GlobalResource.Instance; } }
	static AladdinServer Server { get { return (AladdinServer)ClientNetwork.Instance.Server; } }

	// Runs up to seconds of frames until cond holds; whether it did.
	static bool Until(Func<bool> cond, float seconds)
	{
		for (int i = 0; i < seconds * 30; i++)
		{
			if (cond()) return true;
			Host.Step();
		}
		return cond();
	}

	// Spins on the given face (after joining) and plays the round out.
	static void Round(string face, float seconds = 12)
	{
		Do("wait 0.5", "deal " + face, "click SpinBtn");
		Assert.True(Until(() => !Res.SlotBar.m_btnSpin.gameObject.activeSelf, 0.1f));
		Assert.True(Until(() => Res.SlotBar.m_btnSpin.gameObject.activeSelf && Res.SlotBar.m_btnSpin.isEnabled, seconds));
	}

	[Fact]
	public void JoinShowsTheServersFaceTheMoneyAndTheBetAndEnablesSpin()
	{
		Do("wait 0.5");
		Assert.Equal("1 2 3 4 5 6 7 8 1 2 3 4 5 6 7", Face());
		Assert.Equal("100000", Text("TopBar/MoneyLabel"));
		Assert.Equal("1", Text("SlotBar/BetLabel"));
		Assert.Equal("20", Text("SlotBar/TotalBetLabel"));
		Assert.True(Res.SlotBar.m_btnSpin.isEnabled);
		Assert.True(Res.TopBar.m_btnHome.isEnabled);
	}

	[Fact]
	public void SpinTakesTheBetAndTheReelsStopReelByReelOnTheServersFaceOrAtOnceOnStop()
	{
		Do("wait 0.5", "deal " + ONE_LINE, "click SpinBtn", "wait 0.2");
		Assert.Equal("99980", Text("TopBar/MoneyLabel"));
		Aladdin_WheelScroll[] reels = Res.SpinReelCtrl.WheelScroll;
		Assert.True(Until(() => reels[0].m_bEnd, 2));
		Assert.False(reels[4].m_bEnd);
		Assert.True(Until(() => reels[4].m_bEnd, 2));
		Assert.Equal(ONE_LINE, Face());

		Do("wait 8", "deal " + NO_WIN, "click SpinBtn", "wait 0.2", "click StopBtn", "wait 0.05");
		Assert.True(reels.All(r => r.m_bEnd));
		Assert.Equal(NO_WIN, Face());
	}

	[Fact]
	public void GeniesTurnWildCellByCellBeforeTheLinesShow()
	{
		// Genies at cells 1 and 12: only those two cells change and play the wild.
		Do("wait 0.5", "deal 1 10 1 2 3 4 5 6 7 8 2 3 10 5 6", "click SpinBtn");
		Assert.True(Until(() => On("FeatureWild/Genie1"), 4));
		Assert.Equal("10", Cell(12).Substring(7));
		Assert.False(On("ShowResult/Lines/Line2"));
		bool others = false;
		Assert.True(Until(() => { others |= Enumerable.Range(0, 15).Any(c => c != 1 && c != 12 && On("FeatureWild/Genie" + c)); return On("ShowResult/Lines/Line2"); }, 3));
		Assert.False(others);
		Assert.Equal("1 0 1 2 3 4 5 6 7 8 2 3 0 5 6", Face());
	}

	[Fact]
	public void LinesShowOneByOneWithARunningSubtotalThenTheBannerAndTheMoneyRollsUp()
	{
		// Lines 2 and 6 pay 100 each: 200 is 10 x the total bet of 20.
		Do("wait 0.5", "deal 2 2 2 0 2 4 3 2 1 5 6 1 4 5 1", "click SpinBtn");
		Assert.True(Until(() => On("ShowResult/Lines/Line2"), 5));
		Assert.Equal("100", Text("SlotBar/WinLabel"));
		Assert.True(On("ShowResult/Frame0") && On("ShowResult/Frame4") && !On("ShowResult/Frame5"));
		Assert.True(Until(() => On("ShowResult/Lines/Line6"), 2));
		Assert.Equal("200", Text("SlotBar/WinLabel"));
		Assert.True(Until(() => On("Banners/YouWin"), 3));
		Assert.Equal("200", Text("Aladdin/Banners/YouWin/YouWinLabel"));
		Assert.True(Until(() => Text("TopBar/MoneyLabel") == "100180", 5));
	}

	[Fact]
	public void BannerThresholdsAreTenAndTwentyTimesTheTotalBet()
	{
		bool you = false, big = false;
		Func<bool> seen = () => { you |= On("Banners/YouWin"); big |= On("Banners/BigWin"); return false; };
		Do("wait 0.5", "deal " + ONE_LINE, "click SpinBtn");
		Until(seen, 9);
		Assert.False(you || big);
		Do("deal 2 2 2 0 2 4 3 2 1 5 6 1 4 5 1", "click SpinBtn");
		Until(seen, 12);
		Assert.True(you && !big);
		you = false;
		// Four lines of 100: 400 is 20 x.
		Do("deal 1 2 1 2 0 1 2 1 3 1 6 1 0 1 7", "click SpinBtn");
		Until(seen, 14);
		Assert.True(big && !you);
	}

	[Fact]
	public void SettleAckPaysTheWinAndMovesTheGameOnToTheNextSpin()
	{
		Round(ONE_LINE);
		Assert.Equal(100080, Server.m_iMoney);
		Assert.Equal(100080, Aladdin_Client.Instance.m_userClient.money);
		Round(NO_WIN, 6);
		Assert.Equal("100060", Text("TopBar/MoneyLabel"));
	}

	[Fact]
	public void FeatureFlagPlaysTheFeatureWithItsWinBeforeTheResult()
	{
		// Genies on reels 2-4: the feature pays 5 total bets on top of two lines of 20.
		Do("wait 0.5", "deal 2 10 10 10 3 4 5 6 7 8 2 3 4 5 6", "click SpinBtn");
		Assert.True(Until(() => On("Feature/Carpet"), 10));
		Assert.Equal("100", Text("Aladdin/Feature/Carpet/FeatureWin"));
		Assert.Equal("40", Text("SlotBar/WinLabel"));
		Assert.True(Until(() => !On("Feature/Carpet"), 4));
		Assert.Equal("140", Text("SlotBar/WinLabel"));
		Assert.True(Until(() => Text("TopBar/MoneyLabel") == "100120", 3));
	}

	[Fact]
	public void LampsLeadIntoFreeGamesThatRetriggerAndHandBackToTheMainGameWithTheirWin()
	{
		const string TRIGGER = "9 2 9 3 9 4 5 6 7 8 2 3 4 5 6";
		Do("wait 0.5", "deal " + TRIGGER, "deal " + ONE_LINE, "deal 9 9 9 4 5 6 7 8 1 2 3 4 5 6 7");
		for (int i = 0; i < 8; i++) Do("deal " + NO_WIN);
		Do("click SpinBtn");
		Assert.True(Until(() => On("FGAnimation/FreeStart"), 5));
		Assert.Equal("5", Text("Aladdin/FGAnimation/FreeStart/FreeStartCount"));
		Assert.True(Until(() => On("FreeStage") && !On("MainStage"), 3));
		Assert.True(Until(() => On("FreeAgainAni/FreeAgain"), 15));
		Assert.Equal("8", Text("Aladdin/FreeGame/FreeBoard/FreeCount"));
		// Free spins take no bet: 100 won on the first.
		Assert.Equal(100080, Server.m_iMoney);

		// At the end the main stage and face come back and the free win is shown.
		Assert.True(Until(() => On("FGAnimation/FreeEnd"), 40));
		Assert.Equal("100", Text("Aladdin/FGAnimation/FreeEnd/FreeEndWin"));
		Assert.Equal(0, Aladdin_GameData.m_NowStatus);
		Assert.True(Until(() => On("MainStage") && !On("FreeGame/FreeBoard"), 3));
		Assert.Equal(TRIGGER, Face());
		Assert.True(Until(() => Res.SlotBar.m_btnSpin.gameObject.activeSelf && Res.SlotBar.m_btnSpin.isEnabled, 5));
		Assert.Equal("100080", Text("TopBar/MoneyLabel"));
	}

	[Fact]
	public void PlusAndMinusStepTheBetAndGatesOrAnUnaffordableBetRefuseTheSpin()
	{
		Do("wait 0.5", "click PlusBtn", "click PlusBtn");
		Assert.Equal("100", Text("SlotBar/TotalBetLabel"));
		Do("click MinusBtn");
		Assert.Equal("40", Text("SlotBar/TotalBetLabel"));

		// Above the max gate: refused with its message, nothing sent.
		Do("lobby 150000", "wait 0.1", "click SpinBtn", "wait 0.5");
		Assert.Equal("Your balance is above this game's maximum.", Text("TopViewModel/MessageBox/MessageLabel"));
		Assert.Equal(250000, Server.m_iMoney);
		Do("click ConfirmBtn", "lobby -249950", "wait 0.1", "click StopBtn", "wait 0.5");
		Assert.Equal("Your balance is below this game's minimum.", Text("TopViewModel/MessageBox/MessageLabel"));
		Assert.Equal(50, Server.m_iMoney);

		// 50 pays a total bet of 40, not 100.
		Do("click ConfirmBtn");
		Assert.True(Res.SlotBar.m_btnStop.isEnabled);
		Do("click PlusBtn");
		Assert.False(Res.SlotBar.m_btnStop.isEnabled);
	}

	[Fact]
	public void AutoSpinSpinsAgainAfterEachResultUntilTurnedOff()
	{
		for (int i = 0; i < 10; i++) Do("deal " + NO_WIN);
		Do("wait 0.5", "click AutoBtn", "wait 12");
		Assert.True(Server.m_iMoney <= 100000 - 3 * 20);
		// Turned off while the reels spin: this round is the last.
		Assert.True(Until(() => !Res.SpinReelCtrl.GetIsSpinFinish(), 4));
		Do("click AutoSpinBtn", "wait 4");
		int money = Server.m_iMoney;
		Do("wait 6");
		Assert.Equal(money, Server.m_iMoney);
		Assert.True(Res.SlotBar.m_btnSpin.isEnabled);
	}

	[Fact]
	public void InfoButtonOpensTheInfoAndItsPictureClosesIt()
	{
		Do("wait 0.5", "click InfoBtn");
		Assert.True(On("Info"));
		Do("click InfoPic");
		Assert.False(On("Info"));
	}

	[Fact]
	public void LobbyMoneyShowsAReconnectJoinsAgainAndHomeLeaves()
	{
		Do("wait 0.5", "lobby 500", "live 300", "wait 1.5");
		Assert.Equal("100500", Text("TopBar/MoneyLabel"));
		Assert.Equal("LiveMoneyAdded : 300", Text("TopViewModel/MessageBox/MessageLabel"));
		Do("click ConfirmBtn", "wait 1.5");
		Assert.Equal("100800", Text("TopBar/MoneyLabel"));

		// A reconnect in the middle of a spin: the join comes again, its win is paid, the game waits for a spin.
		Do("deal " + ONE_LINE, "click SpinBtn", "wait 0.2", "reconnect", "wait 0.5");
		Assert.Equal(ONE_LINE, Face());
		Assert.Equal(100880, Server.m_iMoney);
		Assert.True(Res.SlotBar.m_btnSpin.isEnabled);

		Do("click HomeBtn");
		Assert.True(Application.quitRequested);
		Assert.False(Aladdin_GameData.m_bJoinLobbyComplete);
	}

	[Fact]
	public void AResumedFreeGameEndsWithTheBannerOfItsOwnBet()
	{
		// Two free games left at line bet 5 (total 100), 40 won so far: the end banner compares 40 with 100,
		// so none shows (with a bet of 0 it was always Big Win).
		Do("unfinished 2 5 40", "deal " + NO_WIN, "deal " + NO_WIN);
		Assert.True(Until(() => On("FreeGame/FreeBoard"), 1));
		Assert.Equal("100", Text("SlotBar/TotalBetLabel"));
		Assert.Equal("40", Text("Aladdin/FreeGame/FreeBoard/FreeWin"));
		bool banner = false;
		Assert.True(Until(() => { banner |= On("Banners/BigWin") || On("Banners/YouWin"); return Res.SlotBar.m_btnSpin.gameObject.activeSelf && Res.SlotBar.m_btnSpin.isEnabled; }, 20));
		Assert.False(banner);
		Assert.Equal(0, Aladdin_GameData.m_NowStatus);
	}
}
