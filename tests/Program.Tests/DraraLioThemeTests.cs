/*
 * Drives the draralio theme through the example shell. The constructor loads the theme fresh for
 * each test. A test deals a fixed 15-cell face with "deal", clicks buttons by name, and steps the
 * host until a condition holds. It then checks scene objects found by path under "DraraLio/".
 * Cells are numbered row by row across five columns, so column c is cells c, c+5 and c+10. Some
 * tests call ListenModel, SlotMgt or the trans stage directly to check their states and timing
 * without a full round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraraLio;
using UnityEngine;
using Xunit;

// The draralio theme as the example runs it, against its server stand-in: entering, spinning and stopping, the
// near-win watcher, win lines, special results with the JP, the free game, the info page; then the mended slips.
public class DraraLioThemeTests
{
	/// <summary>
	/// Short names for the two SpinCtl states that the tests compare cell by cell.
	/// </summary>
	const int SPIN = SpinCtl.STATE_SPINING, STOPED = SpinCtl.STATE_STOPED;
	MG_GameApp app;

	public DraraLioThemeTests()
	{
		// Runs before the load, so whatever Call holds from an earlier test is not carried into
		// this one.
		Call.instance.RemoveAll();
		Example.Shell.Load("draralio");
		app = MG_GameApp.instance;
		// Gives the entry 0.2 s to settle before any test reads the face, labels or stage.
		Host.Run(0.2f);
	}

	static void Until(Func<bool> done, float seconds = 30)
	{
		// Steps at most seconds * 30 times (900 for the default 30) and stops early once done
		// holds; the final assert makes a condition that never arrives fail the test instead of
		// hanging it.
		for (int i = 0; i < seconds * 30 && !done(); i++) Host.Step();
		Assert.True(done());
	}

	/// <summary>
	/// Go returns null when nothing is found at the path, and Label and Sprite pass that null
	/// through with ?., so tests can assert Null on objects that are not shown.
	/// </summary>
	static GameObject Go(string path) { return GameObject.Find("DraraLio/" + path); }
	static string Label(string path) { return Go(path)?.GetComponent<UILabel>().text; }
	static string Sprite(string path) { return Go(path)?.GetComponent<UISprite>().spriteName; }
	SpinCtl Cell(int i) { return app.m_slotMgt.slotCtls[i].spinCtl; }
	/// <summary>
	/// The Spin button comes back only when the round is over, so its presence marks the bar as
	/// idle again.
	/// </summary>
	bool Ready() { return Go("BtnBar/BtnSpin") != null; }
	// Until Spin is back, and the win meter has rolled.
	void End() { Until(Ready); Host.Run(1); }

	// Deals the face and spins; returns once the result is in.
	void Spin(params int[] face)
	{
		Example.Shell.Execute("deal " + string.Join(" ", face));
		Example.Shell.Execute("click BtnSpin");
		// Returns while the reels may still be turning; callers that need the landed face or the
		// win wait on their own.
		Until(() => Go("BtnBar/BtnStop") != null);
	}

	[Fact]
	public void EnterShowsTheJoinFaceTheJPValueTheMoneyAndTheBet()
	{
		// On entry the game sits in the main stage, each cell shows a sprite from the symbol
		// table, the JP board, money and bet show their join values, and no Stop button exists
		// yet.
		Assert.Same(app.mainGameStage, app.fsm.curStage);
		for (int i = 0; i < 15; i++)
			Assert.Contains(Sprite("Slots/Slot" + i + "/SpinPanel/Symbol1"), Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME);
		Assert.Equal("50000", Label("JPBoard/Value"));
		Assert.Equal("100000", Label("BtnBar/Money"));
		Assert.Equal("9", Label("BtnBar/Bet"));
		Assert.Null(Go("BtnBar/BtnStop"));
	}

	[Fact]
	public void ColumnsAutoStopInOrderAfterTheResultAndStopStopsAll()
	{
		Example.Shell.Execute("deal 5 6 7 8 5 6 7 8 5 6 7 8 5 6 7");
		Example.Shell.Execute("click BtnSpin");
		// Right after the click every cell is spinning and the bet is already taken: 100000 - 9 =
		// 99991.
		Assert.All(Enumerable.Range(0, 15), i => Assert.Equal(SPIN, Cell(i).state));
		Assert.Equal("99991", Label("BtnBar/Money"));
		Until(() => Go("BtnBar/BtnStop") != null);
		// Stop times are taken from the moment Stop appears, and each cell's time is recorded the
		// first frame it reads STOPED.
		float stoppable = Time.time;
		var stopAt = new float[15];
		Until(() =>
		{
			for (int i = 0; i < 15; i++) if (stopAt[i] == 0 && Cell(i).state == STOPED) stopAt[i] = Time.time;
			return stopAt.All(t => t > 0);
		});
		// The first column lands about 2 s after Stop appears, its three cells land in the same
		// frame, and each next column lands about 0.4 s after the one before.
		Assert.InRange(stopAt[0] - stoppable, 1.9f, 2.2f);
		for (int col = 0; col < 5; col++)
		{
			Assert.Equal(stopAt[col], stopAt[col + 5]);
			Assert.Equal(stopAt[col], stopAt[col + 10]);
			if (col > 0) Assert.InRange(stopAt[col] - stopAt[col - 1], 0.39f, 0.45f);
		}
		// Slot 0 was dealt 5 and slot 3 was dealt 8, so the shown sprites must be those ids'
		// sprites.
		Assert.Equal("sym_bell", Sprite("Slots/Slot0/SpinPanel/Symbol1"));
		Assert.Equal("sym_orange", Sprite("Slots/Slot3/SpinPanel/Symbol1"));

		Until(Ready);
		Spin(5, 6, 7, 8, 5, 6, 7, 8, 5, 6, 7, 8, 5, 6, 7);
		Example.Shell.Execute("click BtnStop");
		// Pressing Stop sets every cell to STOPED within the click itself, with no frame stepped.
		Assert.All(Enumerable.Range(0, 15), i => Assert.Equal(STOPED, Cell(i).state));
	}

	[Fact]
	public void NearWinListensAfterTwoBonusesThenTheThirdWinsTheJPBonus()
	{
		// The 9s sit on cells 0, 2 and 4, the top of columns 0, 2 and 4. After column 3 stops, two
		// bonuses are in, so the watcher listens, shows Listen4Play2 and plays its wheel sound
		// until column 4 lands.
		Spin(9, 5, 9, 6, 9, 6, 7, 8, 5, 6, 7, 8, 5, 6, 7);
		Until(() => Cell(3).state == STOPED);
		Assert.Equal(ListenModel.STATE_LISTENING, app.m_listenModel.state);
		Assert.NotNull(Go("Listen/Listen4Play2"));
		// Single fails unless exactly one AudioSource on SoundPlayer holds that clip.
		AudioSource listenSound = GameObject.Find("SoundPlayer").GetComponents<AudioSource>().Single(s => s.clip == Sound.instance.SD_x001_07Wheel3_01);
		Assert.True(listenSound.isPlaying);
		Until(() => Cell(4).state == STOPED);
		Assert.False(listenSound.isPlaying);
		Assert.NotNull(Go("Listen/Listen4"));

		// Bonus 9 top right: the JP bonus, its b1 clip, then the JP win counted down and taken.
		Assert.Equal(spin.GetWin.eResult.JP_MATCH_JP, app.m_cmdMainSpinAck.m_result);
		Until(() => Sprite("Slots/Slot4/Bonus")?.StartsWith("b1_") == true);
		Until(() => Go("JPWin/Panel") != null);
		Assert.Equal("50001", Label("JPWin/Panel/Win"));
		Assert.NotNull(Go("JPBoard/Fire"));
		Until(() => Label("JPWin/Panel/Win") == "0");
		End();
		Assert.Null(Go("JPWin/Panel"));
		Assert.Equal("50001", Label("BtnBar/Win"));
		Assert.Equal("50000", Label("JPBoard/Value"));
		// The JP win reaches the money once: 100000 - 9 + 50001 = 149992, and the board goes back
		// to 50000.
		Assert.Equal((100000 - 9 + 50001).ToString(), Label("BtnBar/Money"));
	}

	// Stops fed in column order: bonus 9 in column 0 then 2, listening from cell 3, then column 4 decides.
	[Fact]
	public void NearWinStatesFollowTheStops()
	{
		ListenModel listen = app.m_listenModel;
		// Each run builds a fresh ack holding the face, resets the model and feeds the stop ids in
		// the given order, so the result depends only on that face and those stops.
		Func<int[], int[], int> run = (face, stops) =>
		{
			app.m_cmdMainSpinAck = new spin.GetWin();
			app.m_cmdMainSpinAck.m_resultSymbols.AddRange(face);
			listen.Reset();
			foreach (int id in stops) listen.OnReelStoped(id);
			return listen.state;
		};
		// The stop order column by column, top to bottom within each column.
		int[] columns = { 0, 5, 10, 1, 6, 11, 2, 7, 12, 3, 8, 13, 4, 9, 14 };
		int[] near = { 9, 5, 9, 6, 5, 6, 7, 8, 5, 6, 7, 8, 5, 6, 9 };
		// 9 stops end column 2 with bonuses on cells 0 and 2, which gives HIT_2. 14 stops reach
		// into column 4 and give LISTENING. Cell 14 then decides success.
		Assert.Equal(ListenModel.STATE_HIT_2, run(near, columns.Take(9).ToArray()));
		Assert.Equal(ListenModel.STATE_LISTENING, run(near, columns.Take(14).ToArray()));
		Assert.Equal(ListenModel.STATE_LISTEN_SUCCESSED, run(near, columns));
		near[14] = 5;
		Assert.Equal(ListenModel.STATE_FAILED, run(near, columns));
		near[2] = 5;
		// With cell 2 no longer a bonus, only one bonus is in once column 3 starts, so the watcher
		// fails there.
		Assert.Equal(ListenModel.STATE_FAILED, run(near, columns.Take(10).ToArray()));
		// Each run resets first: the stops of the runs before must not fail this one early.
		near[2] = 9;
		Assert.Equal(ListenModel.STATE_LISTENING, run(near, columns.Take(11).ToArray()));
		listen.Release();
		listen.OnReelStoped(4);
		// After Release a further stop leaves the state at RELEASE.
		Assert.Equal(ListenModel.STATE_RELEASE, listen.state);
	}

	[Fact]
	public void WinLinesLightInTurnAndAddUpAtTheLineBet()
	{
		// One Bet click doubles 9 to 18, so each of the nine lines bets 2 and the win is (100 + 5)
		// x 2 = 210.
		Example.Shell.Execute("click BtnBet");
		Assert.Equal("18", Label("BtnBar/Bet"));
		// Middle row five 7s (100 line bets, from the left only) and 0 0 0 on the top row (5).
		Spin(0, 0, 0, 5, 6, 7, 7, 7, 7, 7, 8, 6, 5, 8, 6);
		Assert.Equal(new[] { 0, 1 }, app.m_cmdMainSpinAck.m_leftLines.Select(l => l.m_index));
		Assert.Empty(app.m_cmdMainSpinAck.m_rightLines);
		Until(() => Go("Line0") != null);
		Assert.Equal("number_1_2", Sprite("Bulb1"));
		Assert.Equal(new[] { 5, 6, 7, 8, 9 }, Enumerable.Range(0, 15).Where(i => Go("Frame" + i) != null));
		Until(() => Go("Line1") != null);
		Assert.Null(Go("Line0"));
		End();
		Assert.Equal("210", Label("BtnBar/Win"));
		Assert.Equal((100000 - 18 + 210).ToString(), Label("BtnBar/Money"));
		// The shown money must match the server's own balance.
		Assert.Equal(ClientNetwork.Instance.Server.m_iMoney.ToString(), Label("BtnBar/Money"));
	}

	[Fact]
	public void FeaturePairsPlayTheirAnimationAndShowTheFeatureWin()
	{
		Spin(5, 6, 11, 1, 7, 6, 7, 8, 5, 6, 7, 8, 5, 6, 8);
		Until(() => Go("Slots/Slot3/Feature1Right") != null);
		End();
		Assert.Equal("50", Label("FeatureWin2"));
		Assert.Equal("50", Label("BtnBar/Win"));
		Spin(5, 6, 7, 8, 5, 12, 1, 7, 8, 6, 7, 8, 5, 6, 8);
		// A new spin hides the last feature win as soon as its result is in.
		Assert.Null(Go("FeatureWin2"));
		Until(Ready);
		Assert.Equal("100", Label("FeatureWin6"));
	}

	[Fact]
	public void FreePairCurtainsIntoTheFreeSpinsWhichRetriggerAndFadeBack()
	{
		Spin(5, 6, 7, 10, 1, 6, 7, 8, 5, 6, 7, 8, 5, 6, 8);
		Until(() => Go("TransStage/FreeTitle0") != null);
		Until(() => app.fsm.curStage == app.freeGameStage);
		Assert.Equal("FREE 3", Label("BtnBar/Free"));
		string none = " 5 6 7 8 0 8 0 5 6 7 6 7 8 0 5", girl = " 10 1 7 8 0 8 0 5 6 7 6 7 8 0 5", win = " 0 0 0 8 5 8 0 5 6 7 6 7 8 0 5";
		// Six faces are queued at once and each free spin takes the next: a line win, the girl
		// pair on cells 0 and 1, then four faces with nothing.
		Example.Shell.Execute("deal" + win + girl + none + none + none + none);
		Until(() => app.m_cmdFreeSpinAck != null && app.m_cmdFreeSpinAck.m_result == freeSpin.GetWin.eResult.FREE, 60);
		// The spin after the won line spins without its frames.
		Assert.All(Enumerable.Range(0, 15), i => Assert.Null(Go("Frame" + i)));
		Assert.Equal(4, app.m_cmdFreeSpinAck.m_freeCount);
		Until(() => Go("TransStage/Black") != null, 60);
		// By the time the black fade shows, the free count is used up.
		Assert.Equal(0, app.m_cmdFreeSpinAck.m_freeCount);
		Until(() => app.fsm.curStage == app.mainGameStage);
		Until(Ready);
		Assert.Null(Go("BtnBar/Free"));
		Assert.Equal(ClientNetwork.Instance.Server.m_iMoney.ToString(), Label("BtnBar/Money"));
	}

	[Fact]
	public void InfoPageSlidesInAndHides()
	{
		Example.Shell.Execute("click BtnInfo");
		Host.Run(0.4f);
		// Partway through, the panel is between its start and 0; 0.9 s after the click it rests at
		// 0, and Close removes it at once.
		Assert.InRange(Go("Panel180_Info").transform.localPosition.x, -1199f, -1f);
		Host.Run(0.5f);
		Assert.Equal(0f, Go("Panel180_Info").transform.localPosition.x);
		Example.Shell.Execute("click BtnClose");
		Assert.Null(Go("Panel180_Info"));
	}

	[Fact]
	public void SymbolFlashRunsTwiceFourHundredMilliseconds()
	{
		SlotCtl slot = app.m_slotMgt.slotCtls[0];
		slot.PlayLineSymbolAnimation();
		Host.Run(0.7f);
		// Still flashing at 0.7 s and done by 0.9 s, consistent with two 400 ms flashes.
		Assert.True(slot.bePlayingEffect);
		Host.Run(0.2f);
		Assert.False(slot.bePlayingEffect);
	}

	[Fact]
	public void BlackFadeRunsOneAtATime()
	{
		var log = new List<string>();
		app.m_transStage.BlackFadout(() => log.Add("a1"), () => log.Add("a2"));
		app.m_transStage.BlackFadout(() => log.Add("b1"), () => log.Add("b2"));
		Host.Run(3);
		// The second fade, asked while the first runs, is dropped: only the first pair's callbacks
		// run, in order.
		Assert.Equal(new[] { "a1", "a2" }, log);
	}

	[Fact]
	public void NearWinHangsColumnsThreeAndFourASecondEach()
	{
		// The 9s sit on cells 0, 7 and 14, in columns 0, 2 and 4. Cells 0 to 4 are the top row, so
		// cell index equals column.
		Spin(9, 0, 5, 6, 7, 8, 6, 9, 5, 8, 7, 5, 6, 8, 9);
		var stopAt = new float[5];
		Until(() =>
		{
			for (int col = 0; col < 5; col++) if (stopAt[col] == 0 && Cell(col).state == STOPED) stopAt[col] = Time.time;
			return stopAt[4] > 0;
		});
		// The normal gap is about 0.4 s, while each of the two columns after the second bonus
		// waits about 1 s.
		Assert.InRange(stopAt[2] - stopAt[1], 0.39f, 0.45f);
		Assert.InRange(stopAt[3] - stopAt[2], 0.99f, 1.05f);
		Assert.InRange(stopAt[4] - stopAt[3], 0.99f, 1.05f);
	}

	[Fact]
	public void BonusResultLightsAndPaysItsOwnLines()
	{
		// Bonus 9 in columns 0, 2 and 4 (middle, 200 line bets) and the bottom row's three 5s (5).
		Spin(9, 0, 9, 6, 7, 8, 6, 0, 7, 9, 5, 5, 5, 6, 7);
		End();
		// At bet 9 each line bets 1, so 200 + 5 = 205. The expected Flash cells leave out the
		// bonus cells 0, 2 and 9.
		Assert.Equal("205", Label("BtnBar/Win"));
		Assert.Equal(new[] { 1, 3, 4, 5, 6, 7, 8, 13, 14 }, Enumerable.Range(0, 15).Where(i => Go("Slots/Slot" + i + "/Flash") != null));
	}

	[Fact]
	public void NextSpinClearsTheLastWin()
	{
		Spin(0, 0, 0, 5, 6, 7, 7, 7, 7, 7, 8, 6, 5, 8, 6);
		End();
		Spin(5, 6, 7, 8, 5, 6, 7, 8, 5, 6, 7, 8, 5, 6, 7);
		Assert.All(Enumerable.Range(0, 15), i => Assert.Null(Go("Frame" + i)));
		// The next spin's result alone clears every frame and resets all nine bulbs to their _0
		// sprite.
		Assert.All(Enumerable.Range(1, 9), i => Assert.Equal("number_" + i + "_0", Sprite("Bulb" + i)));
	}

	[Fact]
	public void ColumnStopsSkipHeldCells()
	{
		SlotMgt slots = app.m_slotMgt;
		bool finished = false;
		slots.ReadyNextSpin();
		// Cells 0, 5, 10 (all of column 0) and 1 are held, so the first stops come from column 1
		// without cell 1: cells 6 and 11.
		slots.Spin(null, null, () => finished = true, new[] { 0, 5, 10, 1 });
		slots.SetSpinResult(Enumerable.Repeat(6, 15).ToArray());
		Func<int[]> stopped = () => Enumerable.Range(0, 15).Where(i => Cell(i).state == STOPED).ToArray();
		Until(() => stopped().Length > 0);
		Assert.Equal(new[] { 6, 11 }, stopped());
		Until(() => finished, 6);
		// Held cells never spin and stay READY, while every other cell stops, and the done
		// callback fires within 6 s.
		Assert.All(new[] { 0, 5, 10, 1 }, i => Assert.Equal(SpinCtl.STATE_READY, Cell(i).state));
		Assert.All(Enumerable.Range(0, 15).Except(new[] { 0, 5, 10, 1 }), i => Assert.Equal(STOPED, Cell(i).state));
	}
}
