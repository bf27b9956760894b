/*
 * Drives the AmazonStar theme through the example shell and checks what a player would see. Each
 * test loads the scene fresh, deals faces to the server, clicks bar buttons by name and waits
 * simulated seconds. It then reads labels, active objects and manager state. The constructor
 * resets the host, turns local mode off and clears the static lobby-join flag before loading, so
 * every test starts from a joined main game with 100000 money and a bet of 1 over 9 lines. Spin
 * and IntoFeature wrap the deal-click-wait sequence with waits long enough for line effects or the
 * feature banner to finish.
 */
using System.Linq;
using System.Reflection;
using AmazonStar;
using Example;
using UnityEngine;
using Xunit;

// The AmazonStar theme against its server stand-in (game 3204), driven as the example drives it: deal, click, wait.
public class AmazonStarTests
{
	/// <summary>
	/// The loaded scene, kept to reach its manager and the server's face and money.
	/// </summary>
	readonly AmazonStarScene m_scene;
	AmazonStar_GameManager M { get { return m_scene.Manager; } }
	IG_SlotBar Bar { get { return M.GlobalResource.SlotBar; } }

	public AmazonStarTests()
	{
		// Reset before anything else, so the fresh scene below does not inherit an earlier test's
		// host state.
		Host.Reset();
		ThemeTestHost.UseLocalMode(false);
		// The flag is static, so it must be cleared by hand; the join test then proves the join
		// sets it again.
		AmazonStar_GameData.m_bJoinLobbyComplete = false;
		m_scene = (AmazonStarScene)Shell.Load("amazonstar");
		// One second lets the join finish before any test acts.
		Run("wait 1");
	}

	/// <summary>
	/// Commands run strictly in order, so a deal is queued before the click that spends it.
	/// </summary>
	static void Run(params string[] lines) { foreach (string line in lines) Shell.Execute(line); }
	/// <summary>
	/// GameObject.Find returns null for a missing path, so a wrong path fails here with a null
	/// reference rather than a false assertion.
	/// </summary>
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	/// <summary>
	/// Uses activeInHierarchy, so an object under an inactive parent counts as hidden; a missing
	/// object also counts as hidden.
	/// </summary>
	static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
	/// <summary>
	/// Reads the symbol ID now shown on each wheel, in wheel order, so it can be compared with a
	/// dealt seven-value face.
	/// </summary>
	int[] Face() { return M.wheelsControl.m_wheels.Select(w => w.GetComponent<AmazonStar_SymbolControl>().m_symbolOfNow.m_SymbolID).ToArray(); }

	// Spins a dealt face and waits until the round is over (line effects, settle).
	void Spin(string face, float seconds = 8f) { Run("deal " + face, "click SpinBtn", "wait " + seconds); }

	// The sun in the centre and the scatter symbols dealt; waits through the scatter round and the banner.
	void IntoFeature(string scatter) { Spin("1 2 3 4 5 0 7 " + scatter, 24f); }

	[Fact]
	public void JoinShowsTheServersFaceTheMoneyAndTheBet()
	{
		// The first face comes from the server, not from a deal.
		Assert.Equal(m_scene.Server.m_vecFace, Face());
		Assert.Equal("100000", Text("TopBar/MoneyLabel"));
		Assert.Equal("1", Text("SlotBar/BetLabel"));
		// Total bet 9 is the bet of 1 across 9 lines; the win arithmetic in the later tests uses
		// this figure.
		Assert.Equal("9", Text("SlotBar/TotalBetLabel"));
		Assert.True(Bar.m_btnSpin.isEnabled && Shown("SlotBar/SpinBtn"));
		Assert.True(AmazonStar_GameData.m_bJoinLobbyComplete);
	}

	[Fact]
	public void SpinTakesTheBetAndStopLandsTheWheelsOnTheServersCellsAtOnce()
	{
		Run("deal 0 1 2 3 4 5 0", "click SpinBtn", "wait 0.5");
		// 99991 is 100000 less the total bet of 9, already taken half a second into the spin.
		Assert.Equal("99991", Text("TopBar/MoneyLabel"));
		Assert.True(Shown("SlotBar/StopBtn"));
		// Stop pressed early must land every wheel within one second, on exactly the dealt cells.
		Run("click StopBtn", "wait 1");
		Assert.All(M.wheelsControl.m_wheels, w => Assert.Equal(AmazonStar_Define.WheelState.WHEEL_STATE_STOP, w.GetComponent<AmazonStar_SymbolControl>().wheelState));
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 0 }, Face());
	}

	[Fact]
	public void WinningLinesRunAndTheWinRollsIntoTheMoney()
	{
		// Lines 1 {4,6,1} and 6 {0,6,1} hold three monkeys: 5 line bets each.
		Spin("1 1 2 3 1 4 1");
		// Two lines at 5 line bets each, with a line bet of 1, give 10.
		Assert.Equal("10", Text("SlotBar/WinLabel"));
		Assert.True(M.wheelsControl.m_Line[0].activeSelf && M.wheelsControl.m_Line[5].activeSelf);
		Assert.Equal(2, M.wheelsControl.m_Line.Count(l => l.activeSelf));
		// 100000 - 9 + 10 = 100001, so the win has fully rolled into the money within the
		// eight-second wait.
		Assert.Equal("100001", Text("TopBar/MoneyLabel"));
		Assert.True(Bar.m_btnSpin.isEnabled);
		// A win of 10 is below ten times the bet of 9, so no big win shows.
		Assert.False(M.m_BigWinControl.m_isBigWinShowing);
	}

	[Fact]
	public void AHeldFaceIsABigWinThatShowsAndEnds()
	{
		// Six alligators round a wild: every line pays 20 line bets, 180 on a bet of 9.
		Spin("2 2 2 2 2 2 6", 17f);
		Assert.True(Shown("AmazonStar/BigWin/BigWinGroup/BigWinBanner"));
		Assert.Equal("180", Text("AmazonStar/BigWin/BigWinGroup/BigWinNumber"));
		// 100000 - 9 + 180 = 100171.
		Assert.Equal("100171", Text("TopBar/MoneyLabel"));
		Assert.True(Bar.m_btnSpin.isEnabled);
		// A new spin dismisses the big-win group at once.
		Run("click SpinBtn");
		Assert.False(Shown("AmazonStar/BigWin/BigWinGroup"));
	}

	[Fact]
	public void TheBigWinStartsAtTenTimesTheBet()
	{
		Spin("0 1 2 3 4 5 0");
		// Overwrites the spin's win and reruns the end check, probing the threshold without
		// dealing a matching face.
		AmazonStar_GameData.m_MainGameSpin.m_iWin = 89;
		M.RunLineEffectEndAndCheckBigWin();
		Run("wait 5");
		// 89 is one below ten times the total bet of 9, so nothing shows.
		Assert.False(M.m_BigWinControl.m_isBigWinShowing);
		AmazonStar_GameData.m_MainGameSpin.m_iWin = 90;
		M.RunLineEffectEndAndCheckBigWin();
		Run("wait 5");
		// 90 reaches the threshold exactly, so the banner shows.
		Assert.True(Shown("AmazonStar/BigWin/BigWinGroup/BigWinBanner"));
	}

	[Fact]
	public void TheSunLeadsToTheScatterRoundWhichLandsAndGoesBackToTheMainGame()
	{
		// Ten values: the seven main cells with the sun in the centre, then the three scatter
		// symbols 0 1 0.
		Run("deal 1 2 3 4 5 0 7 0 1 0", "click SpinBtn", "wait 9");
		AmazonStar_ScatterWheelsControl scatter = M.scatterWheelsControl;
		Assert.True(Shown("AmazonStar/MainGame/Wheels/SunOverlay"));
		Assert.Equal(new[] { 0, 1, 0 }, scatter.m_wheels.Select(w => w.GetComponent<AmazonStar_ScatterSymbolControl>().m_symbolOfNow.m_SymbolID));
		// A near win: the outer two glow.
		Assert.True(scatter.m_SymbolEffectGameObj[0].activeSelf && scatter.m_SymbolEffectGameObj[2].activeSelf);
		// Six more seconds lets the scatter round land and slide away.
		Run("wait 6");
		Assert.False(scatter.m_Group.activeSelf);
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN, M.GetGameStateNow);
		Assert.True(Bar.m_btnSpin.isEnabled);
		// The round's flags are cleared, so the next round's wheels wait for their slide-in.
		Assert.False(scatter.m_IsScatterDown || scatter.m_bIsGetResult || scatter.m_bIsPreWin);
	}

	[Fact]
	public void ASunRoundStartedWhileTheLastOneSlidesOutLandsAndSettles()
	{
		// Spin is back before the first round's wheels have slid out.
		Run("deal 0 1 2 3 4 5 7 0 1 0", "click SpinBtn", "wait 11.5", "deal 0 1 2 3 4 5 7 0 1 0", "click SpinBtn", "wait 0.5", "click StopBtn", "wait 1.5");
		AmazonStar_ScatterWheelsControl scatter = M.scatterWheelsControl;
		// The new round's wheels are in and wait for their slide-in.
		Assert.True(scatter.m_Group.activeSelf && scatter.m_bIsGetResult && !scatter.m_IsScatterDown);
		// Twenty seconds covers the second round's landing and its slide-out.
		Run("wait 20");
		Assert.False(scatter.m_Group.activeSelf);
		Assert.True(Bar.m_btnSpin.isEnabled && Shown("SlotBar/SpinBtn"));
	}

	[Fact]
	public void FreeGamesRunToTheEndAndReturnWithTheTotal()
	{
		// Three scatter 1s lead into the free games, five of them by the counter.
		IntoFeature("1 1 1");
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE, M.GetGameStateNow);
		Assert.True(Shown("AmazonStar/MainGame/FreeGameBG") && !M.m_MainGameBG.activeSelf);
		Assert.Equal("5", Text("AmazonStar/MainGame/FreeGameBG/FreeGameCount"));
		Assert.True(Shown("SlotBar/StartBtn"));
		// A held free spin shows its lines one by one; each adds to the meter.
		Run("deal 2 2 2 2 2 2 6", "click StartBtn", "wait 11");
		Assert.Equal("4", Text("AmazonStar/MainGame/FreeGameBG/FreeGameCount"));
		Assert.Equal("180", Text("SlotBar/WinLabel"));
		// Twenty-eight values are the faces for the remaining four free spins, seven each: three
		// blank faces, then the two-line monkey face worth 10.
		Run("deal 0 1 2 3 4 5 0 0 1 2 3 4 5 0 0 1 2 3 4 5 0 1 1 2 3 1 4 1", "wait 40");
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN, M.GetGameStateNow);
		Assert.True(M.m_MainGameBG.activeSelf && !M.m_FreeGameBG.activeSelf);
		// The free-game total is 180 + 0 + 0 + 0 + 10 = 190.
		Assert.Equal("190", Text("AmazonStar/BigWin/BigWinGroup/BigWinNumber"));
		Assert.True(Shown("SlotBar/TakeBtn"));
		Run("click TakeBtn", "wait 1");
		Assert.False(Shown("AmazonStar/BigWin/BigWinGroup"));
		// 100000 - 9 for the triggering spin + 190 = 100181; free spins take no bet.
		Assert.Equal("100181", Text("TopBar/MoneyLabel"));
		Assert.True(Bar.m_btnSpin.isEnabled);
	}

	[Fact]
	public void TheSunTempleTakesPicksOnItsThreeLevelsAndEndsBackInTheMainGame()
	{
		// Three scatter 0s lead into the temple instead of the free games.
		IntoFeature("0 0 0");
		AmazonStar_BounsManager temple = M.bounsManager;
		Assert.True(Shown("AmazonStar/SunTemple/Level1") && !M.m_mainGameRoot.activeSelf);
		// Level 1: a ruby (1 x bet), then the key.
		Run("deal 33", "click Totem0", "wait 5");
		// A ruby pays 1 x the total bet of 9.
		Assert.Equal("9", Text("SlotBar/WinLabel"));
		// An opened totem switches to its broken sprite.
		Assert.Equal("TotemBroke", GameObject.Find("AmazonStar/SunTemple/Level1/Totem0").GetComponent<UISprite>().spriteName);
		Run("deal 32", "click Totem1", "wait 6");
		Assert.True(Shown("AmazonStar/SunTemple/Level2"));
		Assert.False(Shown("AmazonStar/SunTemple/Level1"));
		// Level 2: coins (3 x bet), then the key.
		Run("deal 35", "click Statue3", "wait 4");
		// 9 from level 1 plus coins of 3 x 9 = 27 makes 36.
		Assert.Equal("36", Text("SlotBar/WinLabel"));
		Run("deal 32", "click Statue0", "wait 6");
		Assert.True(Shown("AmazonStar/SunTemple/Level3"));
		// Level 3: the reward, then the gold (20 x bet).
		Run("deal 32", "click GoldStatue1", "wait 3");
		// The temple is in its fourth state while the reward plays.
		Assert.Equal(AmazonStar_BounsManager.BounesGameState.BOUNES_GAME_STATE_4, temple.m_bounesGameStateNow);
		Run("wait 14");
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN, M.GetGameStateNow);
		Assert.False(temple.gameObject.activeSelf);
		Assert.True(M.m_mainGameRoot.activeSelf);
		// 36 + gold of 20 x 9 = 180 gives 216.
		Assert.Equal("216", Text("AmazonStar/BigWin/BigWinGroup/BigWinNumber"));
		Run("click TakeBtn", "wait 1");
		// 100000 - 9 + 216 = 100207.
		Assert.Equal("100207", Text("TopBar/MoneyLabel"));
		Assert.True(Bar.m_btnSpin.isEnabled);
	}

	[Fact]
	public void TheGoldRewardsBigSunPlaysInEveryTemple()
	{
		// The level-3 control's big sun sprite is fetched once and watched across both temple
		// runs.
		UISprite sun = ((AmazonStar_Bouns03_GameControl)M.bounsManager.m_bounsLvControl[2]).m_bouns03_RewardEffectControl.m_bigSun.GetComponent<UISprite>();
		for (int temple = 0; temple < 2; temple++)
		{
			IntoFeature("0 0 0");
			Run("deal 32", "click Totem0", "wait 6", "deal 32", "click Statue0", "wait 6", "deal 32", "click GoldStatue1");
			// The big sun runs through its frames once the reward starts, the second time too.
			var frames = new System.Collections.Generic.HashSet<string>();
			// Steps the host 240 single frames by hand, collecting every sprite name the sun
			// shows.
			for (int i = 0; i < 30 * 8; i++) { Host.Step(); frames.Add(sun.spriteName); }
			Assert.Contains("bigSun_003", frames);
			// Taking the win returns to the main game, so the second pass enters a fresh temple.
			Run("wait 10", "click TakeBtn", "wait 1");
		}
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN, M.GetGameStateNow);
	}

	[Fact]
	public void GameOverInTheTempleEndsItWithTheWinSoFar()
	{
		IntoFeature("0 0 0");
		// The key on level 1 wins nothing, then 36 on level 2 ends the temple.
		Run("deal 32", "click Totem2", "wait 6", "deal 36", "click Statue1", "wait 1.2");
		Assert.Equal("Game Over", Text("AmazonStar/SunTemple/ThisWin"));
		Run("wait 6");
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN, M.GetGameStateNow);
		Assert.True(M.m_mainGameRoot.activeSelf);
		// Nothing was won before the end, so the big-win number reads 0 and still waits for Take.
		Assert.Equal("0", Text("AmazonStar/BigWin/BigWinGroup/BigWinNumber"));
		Assert.True(Shown("SlotBar/TakeBtn"));
	}

	[Fact]
	public void AReconnectResumesTheFreeGamesOrTheTempleWithItsBanner()
	{
		IntoFeature("1 1 1");
		// A reconnect right after the banner resumes the free games with all five left.
		Run("reconnect", "wait 2");
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE, M.GetGameStateNow);
		Assert.Equal("5", Text("AmazonStar/MainGame/FreeGameBG/FreeGameCount"));
		Run("deal 0 1 2 3 4 5 0", "click StartBtn", "wait 3");
		Assert.Equal("4", Text("AmazonStar/MainGame/FreeGameBG/FreeGameCount"));

		// Fifty seconds runs out the free games; Take returns to the main game before the temple
		// is entered.
		Run("wait 50", "click TakeBtn", "wait 1");
		IntoFeature("0 0 0");
		// The reconnect comes four seconds after a pick on level 2.
		Run("deal 32", "click Totem0", "wait 6", "deal 33", "click Statue2", "wait 4", "reconnect", "wait 2");
		// The bonus banner shows over the resumed level 2; the opened statue keeps its coins.
		Assert.True(Shown("AmazonStar/TransformEffect/Banner/UpPart/BonusUp"));
		Assert.True(Shown("AmazonStar/SunTemple/Level2"));
		// The resumed level keeps the dealt 33 at index 2 for Statue2; the other three read 31.
		Assert.Equal(new[] { 31, 31, 33, 31 }, M.bounsManager.m_bounsLvControl[1].m_listOfResultNow);
		// 36 on the resumed level ends the temple.
		Run("wait 6", "deal 36", "click Statue0", "wait 12");
		Assert.Equal(AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN, M.GetGameStateNow);
	}

	[Fact]
	public void AReconnectAfterAFreeSpinWaitsForStartThenShowsOneSpinAtATime()
	{
		IntoFeature("1 1 1");
		// The reconnect comes four seconds into a free spin, after it has been counted.
		Run("deal 0 1 2 3 4 5 0", "click StartBtn", "wait 4", "reconnect", "wait 3");
		Assert.Equal("4", Text("AmazonStar/MainGame/FreeGameBG/FreeGameCount"));
		// After resuming, the game waits for Start rather than playing on by itself.
		Assert.True(Bar.m_btnStart.isEnabled && Shown("SlotBar/StartBtn"));
		Run("deal 1 1 2 3 1 4 1", "click StartBtn", "wait 3");
		Assert.Equal("3", Text("AmazonStar/MainGame/FreeGameBG/FreeGameCount"));
		// The next spin shows only its own dealt face, and the counter drops by one to 3.
		Assert.Equal(new[] { 1, 1, 2, 3, 1, 4, 1 }, Face());
	}

	[Fact]
	public void PlusAndMinusChangeTheBetAndABalanceOutsideTheGatesIsRefused()
	{
		Run("click PlusBtn");
		// Plus raises the bet to 2, so the total over 9 lines is 18.
		Assert.Equal("2", Text("SlotBar/BetLabel"));
		Assert.Equal("18", Text("SlotBar/TotalBetLabel"));
		Spin("0 1 2 3 4 5 0");
		// 100000 - 18 = 99982.
		Assert.Equal("99982", Text("TopBar/MoneyLabel"));
		Run("click MinusBtn");
		Assert.Equal("9", Text("SlotBar/TotalBetLabel"));

		// Lobby credit of 1000000 lifts the balance past the allowed maximum, so the next spin is
		// refused with that error message.
		Run("lobby 1000000", "wait 2", "click SpinBtn", "wait 1");
		Assert.Equal(igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM), Text("TopViewModel/MessageBox/MessageLabel"));
		// The refused spin took nothing: 99982 + 1000000 = 1099982.
		Assert.Equal(1099982, m_scene.Server.m_iMoney);
		Run("click ConfirmBtn");
		Assert.True(Bar.m_btnSpin.isEnabled || Bar.m_btnStop.isEnabled);
	}

	[Fact]
	public void AutoSpinSpinsAgainAfterEachResultUntilTurnedOff()
	{
		// Three blank faces are queued; fourteen seconds of auto play spends exactly three bets of
		// 9.
		Run("deal 0 1 2 3 4 5 0 0 1 2 3 4 5 0 0 1 2 3 4 5 0", "click AutoBtn", "wait 14");
		Assert.Equal(100000 - 3 * 9, m_scene.Server.m_iMoney);
		// With auto off, twenty more seconds spend nothing more.
		Run("click AutoSpinBtn", "wait 20");
		Assert.Equal(100000 - 3 * 9, m_scene.Server.m_iMoney);
		Assert.True(Bar.m_btnSpin.isEnabled);
	}

	[Fact]
	public void AutoTurnedOffBetweenTwoAutoSpinsLeavesTheBarOn()
	{
		Run("deal 0 1 2 3 4 5 0", "click AutoBtn", "wait 5", "click AutoSpinBtn", "wait 1");
		// Only the one auto spin that had started is charged.
		Assert.Equal(100000 - 9, m_scene.Server.m_iMoney);
		Assert.True(Bar.m_btnSpin.isEnabled && Shown("SlotBar/SpinBtn") && Bar.m_btnPlus.isEnabled);
		Assert.True(M.GlobalResource.TopBar.m_btnHome.isEnabled && M.GlobalResource.TopBar.m_btnInfo.isEnabled);
	}

	[Fact]
	public void InfoOpensThePageAndASpinClosesIt()
	{
		Run("click InfoBtn");
		Assert.True(M.m_InfoPage.activeSelf);
		// Starting a spin closes the info page.
		Run("click SpinBtn");
		Assert.False(M.m_InfoPage.activeSelf);
	}

	[Fact]
	public void HomeLeavesLobbyCreditShowsAndAReconnectJoinsAgain()
	{
		Run("lobby 500", "wait 3");
		// The lobby credit of 500 adds to the 100000 shown.
		Assert.Equal("100500", Text("TopBar/MoneyLabel"));
		Run("reconnect", "wait 1");
		Assert.True(AmazonStar_GameData.m_bJoinLobbyComplete);
		Assert.True(Bar.m_btnSpin.isEnabled);
		Run("click HomeBtn");
		// Home asks the application to quit and clears the join flag, so a later load must join
		// again.
		Assert.True(Application.quitRequested);
		Assert.False(AmazonStar_GameData.m_bJoinLobbyComplete);
	}

	[Fact]
	public void TheFakeStripsShowTheirLastEntry()
	{
		// Spinning with no result coming: each wheel cycles its whole strip.
		M.wheelsControl.PlayNoStop();
		// No sun was dealt, so the scatter group is switched on by hand before its wheels spin.
		M.scatterWheelsControl.m_Group.SetActive(true);
		M.scatterWheelsControl.PlayNoStop();
		var wheel = M.wheelsControl.m_wheels[3].GetComponent<AmazonStar_SymbolControl>();
		var scatter = M.scatterWheelsControl.m_wheels[0].GetComponent<AmazonStar_ScatterSymbolControl>();
		// The current strip index is private, so it is read by reflection after each step.
		FieldInfo wheelIndex = typeof(AmazonStar_SymbolControl).GetField("indexOfNowAnime", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo scatterIndex = typeof(AmazonStar_ScatterSymbolControl).GetField("indexOfNowAnime", BindingFlags.NonPublic | BindingFlags.Instance);
		int wheelMax = 0, scatterMax = 0;
		// Over 900 frames, the loop keeps the largest index each wheel reaches.
		for (int i = 0; i < 30 * 30; i++)
		{
			Host.Step();
			wheelMax = Mathf.Max(wheelMax, (int)wheelIndex.GetValue(wheel));
			scatterMax = Mathf.Max(scatterMax, (int)scatterIndex.GetValue(scatter));
		}
		// The index passes the last entry only once that entry has been shown.
		Assert.Equal(wheel.m_fakeWheel.Count, wheelMax);
		Assert.Equal(scatter.m_fakeWheel.Count, scatterMax);
	}
}
