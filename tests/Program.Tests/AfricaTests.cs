using System.Linq;
using UnityEngine;
using Xunit;

// African Wildlife played through the example's scene against its server stand-in, with clicks and deals as a
// user types them; results are read from the scene's objects.
public class AfricaTests
{
	/// <summary>
	/// A face with no winning line, written as 15 symbol ids row by row, the same order that Face
	/// reads.
	/// </summary>
	const string NO_WIN = "0 1 2 3 4 5 6 0 1 2 3 4 5 6 0";
	const string BONUS = "13 13 13 1 2 3 4 5 6 0 1 2 3 4 5";

	public AfricaTests()
	{
		// xUnit builds a new instance for each test, so this reset runs before every test.
		Host.Reset();
		ThemeTestHost.UseLocalMode(false);
		Load(null);
	}

	// A fresh process joins; setup may give the server a round left unfinished first.
	static void Load(System.Action<AfricaServer> setup)
	{
		// The flag is static and outlives a load, so it is cleared here; the lobby test checks
		// that the join sets it again.
		Africa_GameData.m_bJoinLobbyComplete = false;
		Example.Shell.Load("africa");
		// The setup runs after the scene loads but before the second of frames below, so the join
		// already sees the seeded round.
		if (setup != null) setup(Server);
		Host.Run(1f);
	}

	static AfricaServer Server { get { return (AfricaServer)ClientNetwork.Instance.Server; } }
	static void Do(params string[] lines) { foreach (string line in lines) Example.Shell.Execute(line); }
	// The active object at that path from a root, or at the end of a path.
	static GameObject Obj(string path)
	{
		// GameObject.Find handles full paths from a root. The fallback matches on "/" plus the
		// path, so "Line0" finds ".../Line0" but not ".../WinLine0". When several active objects
		// match, the first one found wins.
		return GameObject.Find(path) ?? Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(o => o.activeInHierarchy && PathOf(o.transform).EndsWith("/" + path));
	}
	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
	static bool On(string path) { return Obj(path) != null; }
	/// <summary>
	/// On is checked first, so a missing button gives false instead of failing on a null object.
	/// </summary>
	static bool Enabled(string button) { return On(button) && Obj(button).GetComponent<UIButton>().isEnabled; }
	static string Sprite(string path) { return Obj(path).GetComponent<UISprite>().spriteName; }
	static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }
	static string Money { get { return Text("TopBar/MoneyLabel"); } }
	/// <summary>
	/// Reads the clip last assigned to that SoundManager child source; the source keeps it after it
	/// stops, so this shows the latest sound rather than one still playing.
	/// </summary>
	static string Clip(string source) { return igamingslib.SoundManager.Instance().transform.Find(source).GetComponent<AudioSource>().clip.name; }

	// The 15 cells row by row, as symbol ids.
	static string Face()
	{
		// Cell c sits on reel c % 5, row c / 5; for example, c = 7 reads Reel2/Cell1. The first
		// seven characters of the sprite name are dropped and the rest is parsed as the id.
		return string.Join(" ", Enumerable.Range(0, 15).Select(c => int.Parse(Sprite("MainPanel/Wheel/Reel" + c % 5 + "/Cell" + c / 5).Substring(7))));
	}

	static bool RunUntil(System.Func<bool> done, float seconds = 20f)
	{
		// Allows at most seconds × 30 steps (600 for the default 20) and stops early once done
		// holds; the final call reports whether it held.
		for (int i = 0; i < seconds * 30 && !done(); i++) Host.Step();
		return done();
	}

	static void IntoBonus()
	{
		// Presses Spin on the BONUS face, waits up to 20 seconds for the start button, then starts
		// the bonus.
		Do("deal " + BONUS, "click SpinBtn");
		Assert.True(RunUntil(() => On("BonusStartBtn")));
		Do("click BonusStartBtn", "wait 0.5");
	}

	/// <summary>
	/// The dealt item is what the server gives for this pick; the 7 seconds let the pick's show
	/// settle before the next step.
	/// </summary>
	static void Pick(int spot, int item) { Do("deal " + item, "click Tree" + spot, "wait 7"); }

	[Fact]
	public void JoinShowsTheFirstFaceMoneyBetAndJpBoard()
	{
		// The joined face is the first three symbols of each reel strip: cell c reads STRIPS[c %
		// 5][c / 5].
		Assert.Equal(string.Join(" ", Enumerable.Range(0, 15).Select(c => AfricaServer.STRIPS[c % 5][c / 5])), Face());
		Assert.Equal("100000", Money);
		Assert.Equal("1", Text("SlotBar/BetLabel"));
		Assert.Equal("50", Text("SlotBar/TotalBetLabel"));
		Assert.Equal(new[] { "500", "2000", "10000", "50000" }, Enumerable.Range(0, 4).Select(i => Text("JpBoard/JP" + i)));
		// At line bet 1 (total 50) only the first jackpot level is unlocked.
		Assert.Equal(new[] { false, true, true, true }, Enumerable.Range(0, 4).Select(i => On("JpBoard/JpLock" + i)));
	}

	[Fact]
	public void SpinTakesTheBetStopsReelByReelOnTheServersFaceAndSpinAgainStopsAtOnce()
	{
		WheelMgr wheel = Africa_GlobalResource.Instance.m_WheelMgr;
		// After 1.5 seconds the first reel has stopped while the last is still rolling.
		Do("deal " + NO_WIN, "click SpinBtn", "wait 1.5");
		Assert.Equal("99950", Money);
		Assert.False(wheel.m_GridHnd[0].m_bRolling);
		Assert.True(wheel.m_GridHnd[4].m_bRolling);
		Do("wait 3");
		Assert.Equal(NO_WIN, Face());

		const string next = "1 2 3 4 5 6 0 1 2 3 4 5 6 0 1";
		Do("deal " + next, "click SpinBtn", "wait 0.2");
		Assert.True(wheel.m_GridHnd.All(reel => reel.m_bRolling));
		// Pressing Stop while every reel rolls makes them all stop within 0.1 second, on the dealt
		// face.
		Do("click StopBtn", "wait 0.1");
		Assert.True(wheel.checkAllReelStop());
		Assert.Equal(next, Face());
	}

	[Fact]
	public void ResultShowsTheWildColumnAndWinningLinesThenLoopsThemWithTheirFrames()
	{
		// The wild on reel 2 grows to its column; 330 on a bet of 50 is below the panels.
		Do("deal 1 2 3 4 5 7 7 12 7 7 0 1 2 3 4", "click SpinBtn");
		Assert.True(RunUntil(() => On("Reel2/WildAni1")));
		Assert.Equal("12 12 12", string.Join(" ", Enumerable.Range(0, 3).Select(r => int.Parse(Sprite("Reel2/Cell" + r).Substring(7)))));
		Assert.True(RunUntil(() => On("LinePanel")));
		Assert.Equal("330", Text("SlotBar/WinLabel"));
		Assert.True(On("Line0") && On("Line27"));

		// Then one line at a time with its winning cells: line 27 runs 1 1 W over cells 0, 11, 7.
		Assert.True(RunUntil(() => On("Line27") && !On("Line0")));
		// Where keeps ascending order, so the frames on cells 0, 11 and 7 compare as 0, 7, 11.
		Assert.Equal(new[] { 0, 7, 11 }, Enumerable.Range(0, 15).Where(c => On("WinFrame" + c)));
		// 100000 − 50 + 330 = 100280.
		Assert.Equal("100280", Money);
		Assert.False(On("YouWinPanel"));
	}

	[Fact]
	public void WinPanelsFollowTheWinsRatioToTheBetWithTheirSounds()
	{
		var cases = new[]
		{
			new { face = "1 7 7 1 7 7 2 7 7 7 0 7 7 7 7", title = "YouWinTitle", sound = "BIG_WIN" },	// 715 / 50 = 14.3
			new { face = "7 7 7 2 1 7 7 7 7 2 7 7 7 7 7", title = "BigWinTitle", sound = "BIG_WIN" },	// 36
			new { face = "7 7 7 7 7 7 7 7 7 7 7 7 2 7 7", title = "MegaWinTitle", sound = "MEGA_WIN" },	// 66
		};
		foreach (var c in cases)
		{
			Do("deal " + c.face, "click SpinBtn", "wait 0.5");
			Assert.True(RunUntil(() => On("YouWinPanel")));
			// Exactly one of the three titles is shown.
			Assert.Equal(new[] { c.title }, new[] { "YouWinTitle", "BigWinTitle", "MegaWinTitle" }.Where(On));
			Assert.Equal(c.sound, Clip("soundAudioSource"));
			// Each case waits for Spin to return so the next deal starts a fresh round.
			Assert.True(RunUntil(() => On("SpinBtn")));
		}
	}

	[Fact]
	public void BetStepsThroughTheServersRangeWithItsSoundsAndTheJpBoardFollows()
	{
		Do("click PlusBtn");
		// One step up from line bet 1 gives 2 × 50 = 100.
		Assert.Equal("100", Text("SlotBar/TotalBetLabel"));
		Assert.Equal("INCREASE_BTN", Clip("orderAudioSource2"));
		Do("click MinusBtn");
		Assert.Equal("DECREASE_BTN", Clip("orderAudioSource2"));
		// 1 down to 30 is the wrap, which sounds as an increase.
		Do("click MinusBtn");
		Assert.Equal("30", Text("SlotBar/BetLabel"));
		// 30 × 50 = 1500.
		Assert.Equal("1500", Text("SlotBar/TotalBetLabel"));
		Assert.Equal("INCREASE_BTN", Clip("orderAudioSource2"));
		Assert.DoesNotContain(true, Enumerable.Range(0, 4).Select(i => On("JpBoard/JpLock" + i)));
		// From 30 the plus button wraps back to 1, which sounds as a decrease, so the spin below
		// costs 50.
		Do("click PlusBtn");
		Assert.Equal("DECREASE_BTN", Clip("orderAudioSource2"));

		Do("deal " + NO_WIN, "click SpinBtn", "wait 4");
		Assert.Equal("99950", Money);
	}

	[Fact]
	public void SpinsThatTheBalanceCannotPayOrOutsideTheGatesAreRefused()
	{
		// 1200 pays 50 but not 1500: the Spin button is off; back at 50 it spins.
		Do("click MinusBtn", "lobby -98800", "wait 1.5");
		Assert.False(Enabled("SpinBtn"));
		// Plus wraps the bet back to 1 (50); 1200 − 50 = 1150 on the server.
		Do("deal " + NO_WIN, "click PlusBtn", "click SpinBtn");
		Assert.True(RunUntil(() => On("SpinBtn")));
		Assert.Equal(1150, Server.m_iMoney);

		// Below the minimum of 1000 the spin is refused with its message; confirming frees the button again (the
		// bar took the press as a spin and shows it as Stop, which spins too).
		Do("lobby -300", "wait 1.5", "click SpinBtn", "wait 1");
		// 1150 − 300 = 850, below the minimum, so no bet was taken.
		Assert.Equal("850", Money);
		Assert.Equal(igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM), Text("MessageLabel"));
		Do("click ConfirmBtn");
		Assert.True(Enabled("StopBtn"));

		// Money added live shows its message first; at or above the maximum the spin is refused.
		Do("live 999150");
		Assert.Equal("LiveMoneyAdded : 999150", Text("MessageLabel"));
		Do("click ConfirmBtn", "wait 2.5");
		Assert.Equal("1000000", Money);
		Do("click StopBtn", "wait 1");
		Assert.Equal(igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM), Text("MessageLabel"));
		// The refused spin leaves the server's balance untouched.
		Assert.Equal(1000000, Server.m_iMoney);
	}

	[Fact]
	public void AutoSpinSpinsAgainAfterEachResultUntilTurnedOff()
	{
		Do("deal " + NO_WIN + " " + NO_WIN + " " + NO_WIN, "click AutoBtn");
		// Three NO_WIN spins at 50 each cost 150.
		Assert.True(RunUntil(() => Server.m_iMoney == 100000 - 150));
		Do("click AutoSpinBtn");
		Assert.True(RunUntil(() => On("SpinBtn")));
		// After Auto is turned off, five more seconds bring no further bet.
		int money = Server.m_iMoney;
		Do("wait 5");
		Assert.Equal(money, Server.m_iMoney);
		Assert.False(On("AutoSpinBtn"));
	}

	[Fact]
	public void BonusPicksAnimalsMovesTheCarOnAndEndsWhenTriesRunOut()
	{
		IntoBonus();
		// The bonus starts with three tries; a fourth marker is hidden.
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => On("Times/Try" + i)));
		Do("deal 0", "click Tree0");
		// Once picked, no spot listens until the pick settles.
		Assert.True(Enumerable.Range(0, 14).All(i => !On("Tree" + i) || Obj("Tree" + i).GetComponent<UIEventListener>().onPress == null));
		Assert.Null(Obj("Spot0").GetComponent<UIEventListener>());
		Do("wait 7");
		Assert.Equal("SelectSymbol_0_0", Sprite("Spot0/Animal"));
		Assert.Equal("20", Text("BonusBotBar/BonusWin"));
		// 99950 after the spin, plus the bonus win of 20.
		Assert.Equal("99970", Money);

		// The car moves on to stage 2 (level 1), whose lion pays 20 x 2.
		Pick(2, 5);
		Assert.True(On("FullMap1") && !On("FullMap0"));
		Assert.Equal("Stage_O_LV2", Sprite("Stage1/StageTitle"));
		Pick(1, 0);
		// 20 + 20 × 2 = 60.
		Assert.Equal("60", Text("BonusBotBar/BonusWin"));

		// Item 6 takes a try each time; the last one ends the round.
		Pick(2, 6);
		Assert.False(On("Times/Try2"));
		Pick(3, 6);
		Pick(4, 6);
		Assert.True(RunUntil(() => Enabled("BonusTakeBtn")));
		Assert.True(On("BonusYouWinPanel/YouWinTitle"));
		Assert.Equal("60", Text("BonusYouWinLabel"));
		Do("click BonusTakeBtn");
		Assert.True(RunUntil(() => On("SpinBtn")));
		Assert.False(On("BonusAll"));
		// 99950 + 60 = 100010.
		Assert.Equal("100010", Money);
	}

	[Fact]
	public void EachBonusWaitsForItsOwnStartSettleAck()
	{
		// Two rounds in a row, so the second bonus cannot pass on the first one's ack.
		for (int round = 0; round < 2; round++)
		{
			// The start ack gives the tries; the banner waits for the start-settle ack, a frame later.
			Do("deal " + BONUS, "click SpinBtn");
			Assert.True(RunUntil(() => On("BonusAll") && Africa_GameData.m_iRemainingBonusTimes == 3));
			// One frame after the tries arrive, the banner must still be hidden.
			Host.Step();
			Assert.False(On("BonusStart"));
			Assert.True(RunUntil(() => On("BonusStartBtn")));
			Do("click BonusStartBtn", "wait 0.5");
			Pick(0, 6);
			Pick(2, 6);
			Pick(3, 6);
			Assert.True(RunUntil(() => Enabled("BonusTakeBtn")));
			Do("click BonusTakeBtn");
			Assert.True(RunUntil(() => On("SpinBtn")));
		}
	}

	[Fact]
	public void AResumedBonusRebuildsItsBoardCountsItsOpenedCarAndDealsAnewWhenDone()
	{
		Load(server =>
		{
			server.m_bBonus = true;
			server.m_iLineBet = 10;
			server.m_bonus = new iG17_BonusInfo { m_iRemainingBonusTimes = 2, m_iAccumulateBonusWin = 300, m_iNextStatus = 2 };
			// stage 1's spots: the car at 0, animals at all but 12
			server.m_board = new[] { 5, -1, 1, 2, -1, 3, 4, 0, 1, 2, -1, 3, -1, -1 };
		});
		Do("wait 1");
		Assert.Equal(new[] { 12 }, Enumerable.Range(0, 14).Where(i => On("Tree" + i)));
		Assert.True(On("Spot0/Car") && On("Spot2/Animal"));
		// Line bet 10 gives 10 × 50 = 500.
		Assert.Equal("500", Text("BonusBotBar/BonusTotalBet"));
		Assert.Equal("300", Text("BonusBotBar/BonusWin"));
		// Two remaining tries show two markers.
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => On("Times/Try" + i)));

		Pick(12, 1);
		Assert.True(RunUntil(() => On("Tree0")));
		// Picking the last open spot ends the board, and a new one is dealt with ten spots open.
		Assert.Equal(10, Enumerable.Range(0, 14).Count(i => On("Tree" + i)));
	}

	[Fact]
	public void AReconnectDuringAPicksShowResumesWithNoPendingPickAndPaysEveryPrizeShown()
	{
		IntoBonus();
		// The reconnect comes half a second into the pick's show; the prize of 20 shown must still
		// count.
		Do("deal 0", "click Tree0", "wait 0.5", "reconnect", "wait 1");
		Assert.Equal("20", Text("BonusBotBar/BonusWin"));
		Pick(2, 1);
		Assert.Equal("SelectSymbol_1_0", Sprite("Spot2/Animal"));
		// 20 + 15 = 35.
		Assert.Equal("35", Text("BonusBotBar/BonusWin"));
		// 99950 + 35 = 99985.
		Assert.Equal("99985", Money);
	}

	[Fact]
	public void JackpotStartsWhenTheServerSaysSpinsSettlesAndReturns()
	{
		Do("deal 12 1 2 3 12 4 5 6 0 1 12 2 3 4 12", "click SpinBtn");
		Assert.True(RunUntil(() => Enabled("JpSpinBtn")));
		// The bet of 50 opens the mini only: a dealt grand wins the mini.
		Do("deal 3", "click JpSpinBtn", "wait 2.5");
		// The dealt pick wins the mini level, 502.
		Assert.Equal("502", Text("JpGame/JpWin"));
		Assert.Equal("S4R_JP_0", Sprite("JpWheel"));
		Assert.True(RunUntil(() => On("SpinBtn")));
		Assert.False(On("JpGame"));
		// Once the mini is paid, its board value goes back to 500.
		Assert.Equal("500", Text("JpBoard/JP0"));
		Assert.Equal((100000 - 50 + 15 + 502).ToString(), Money);
	}

	[Fact]
	public void AJackpotAfterAResumedBonusPlaysForTheRecoveredBet()
	{
		Load(server =>
		{
			server.m_bBonus = server.m_bJpAfterBonus = true;
			// Line bet 30 gives a total bet of 1500, and the jackpot must play for that.
			server.m_iLineBet = 30;
			server.m_bonus = new iG17_BonusInfo { m_iRemainingBonusTimes = 1, m_iNextStatus = 2 };
			server.m_board = Enumerable.Repeat(-1, 14).ToArray();
		});
		Do("wait 1");
		// Item 6 takes the only remaining try, which ends the bonus.
		Pick(0, 6);
		Assert.True(RunUntil(() => Enabled("BonusTakeBtn")));
		Do("click BonusTakeBtn");
		Assert.True(RunUntil(() => On("JpGame")));
		// 1500 opens every level.
		Assert.DoesNotContain(true, Enumerable.Range(0, 4).Select(i => On("JpBoard/JpLock" + i)));
	}

	[Fact]
	public void InfoOpensPagesAndAPressClosesIt()
	{
		Do("click InfoBtn");
		Assert.True(On("Info/InfoPage0"));
		Do("click InfoNext");
		Assert.True(On("Info/InfoPage1") && !On("Info/InfoPage0"));
		// Two steps back from page 1 wrap round to page 2.
		Do("click InfoPrev", "click InfoPrev");
		Assert.True(On("Info/InfoPage2"));
		Do("click Info");
		Assert.False(On("Info"));
	}

	[Fact]
	public void LobbyMoneyShowsAReconnectJoinsAgainAndHomeLeaves()
	{
		Do("lobby 500", "wait 2.5");
		Assert.Equal("100500", Money);

		Do("reconnect", "wait 1");
		Assert.True(Africa_GameData.m_bJoinLobbyComplete);
		// The reconnect rebuilds each reel's face list with 20 entries.
		Assert.True(Africa_GlobalResource.Instance.m_WheelMgr.m_GridHnd.All(reel => reel.m_vecReelFace.Count == 20));
		Do("deal " + NO_WIN, "click SpinBtn", "wait 4");
		Assert.Equal(NO_WIN, Face());

		Do("click HomeBtn");
		// Home asks the application to quit and clears the join flag.
		Assert.True(Application.quitRequested);
		Assert.False(Africa_GameData.m_bJoinLobbyComplete);
	}
}
