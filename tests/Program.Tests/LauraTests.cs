using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The Laura theme as the example builds it, against its server stand-in: each job once, then the rules of the
// scatter suspense, the bombs and the line highlight. Faces are dealt row by row (cell = row * 5 + reel).
public class LauraTests
{
	// No line wins, no bomb, no free symbol.
	static readonly int[] NO_WIN = { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 2, 3, 4, 5 };

	static Laura_GlobalResource Res { get { return Laura_GlobalResource.Instance; } }
	static Laura_WheelScrollMgr Reels { get { return Res.SpinReelCtrl; } }
	static int Money { get { return ClientNetwork.Instance.Server.m_iMoney; } }

	public LauraTests()
	{
		Host.Reset();
		Shell.Load("laura");
		Host.Run(0.5f);
	}

	static void Spin(params int[] face)
	{
		Shell.Execute("deal " + string.Join(" ", face));
		Shell.Execute("click SpinBtn");
		Host.Step();
	}

	static string Cell(int i) { return Res.SymbolDarkMgr.ctrlReelScript[i].spriteName; }
	static string[] Face() { return Enumerable.Range(0, 15).Select(Cell).ToArray(); }
	static string[] Names(int[] face) { return face.Select(s => "symbol_" + s).ToArray(); }
	static bool Active(string path) { return GameObject.Find(path) != null; }
	static string Clip(string source)
	{
		GameObject go = GameObject.Find("SoundManager/" + source);
		return go == null || go.GetComponent<AudioSource>().clip == null ? "" : go.GetComponent<AudioSource>().clip.name;
	}

	// Each frame's value of f, kept when it changes.
	static List<T> Watch<T>(Func<T> f)
	{
		List<T> seen = new List<T>();
		Host.FrameEnded += () => { T v = f(); if (seen.Count == 0 || !Equals(seen[seen.Count - 1], v)) seen.Add(v); };
		return seen;
	}

	// The time of each reel's stop from now on.
	static float[] StopTimes()
	{
		float[] at = new float[5];
		Host.FrameEnded += () => { for (int r = 0; r < 5; r++) if (at[r] == 0 && Reels.WheelScroll[r].m_bEnd) at[r] = Time.time; };
		return at;
	}

	static float RunUntil(Func<bool> done, float max = 30f)
	{
		float start = Time.time;
		while (!done() && Time.time - start < max) Host.Step();
		return Time.time - start;
	}

	[Fact]
	public void SpinStopsTheReelsOneByOneOnTheServersFaceAndAStopPressStopsThemAtOnce()
	{
		Spin(NO_WIN);
		Assert.Equal(100000 - 15, Money);
		float[] at = StopTimes();
		Assert.False(Reels.WheelScroll[0].m_bEnd);
		RunUntil(() => Active("SlotBar/SpinBtn"));
		Assert.Equal(Names(NO_WIN), Face());
		for (int r = 1; r < 5; r++)
			Assert.InRange(at[r] - at[r - 1], 0.25f, 0.4f);

		// The next spin stopped as soon as the reply is in: every reel stops in the same frame.
		int[] face = NO_WIN.Reverse().ToArray();
		Spin(face);
		RunUntil(() => Reels.WheelScroll[0].m_stu == Laura_WheelScroll.State.SCROLL && Res.SlotBar.m_btnStop.isEnabled);
		at = StopTimes();
		Shell.Execute("click StopBtn");
		Host.Run(0.2f);
		Assert.Equal(Names(face), Face());
		Assert.Single(at.Distinct());
		Assert.True(at[0] > 0);
	}

	[Fact]
	public void ScatterSuspenseRunsFromTheReelAfterTheSecondFreeSymbolToTheThird()
	{
		// Free symbols on reels 0, 1 and 3: reels 2 and 3 hang behind the frames, reel 4 does not.
		int[] face = (int[])NO_WIN.Clone();
		face[0] = 13; face[6] = 13; face[13] = 13;
		Spin(face);
		List<string> frames = Watch(() => string.Join(",", Reels.box.Select(b => b.activeSelf ? "1" : "0")));
		List<string> hand = Watch(() => Clip("orderAudioSource1"));
		List<string> sounds = Watch(() => Clip("soundAudioSource"));
		float[] at = StopTimes();
		RunUntil(() => Reels.getAllReelIsFinishSpin());
		Assert.Equal(new[] { "0,0,0", "1,0,0", "0,1,0", "0,0,0" }, frames);
		Assert.Equal("VOICE_WHEEL_HANDUP", hand.Last());
		Assert.InRange(at[1] - at[0], 0.25f, 0.4f);
		Assert.InRange(at[2] - at[1], 2f, 2.1f);
		Assert.InRange(at[3] - at[2], 3.2f, 3.3f);
		Assert.InRange(at[4] - at[3], 1.5f, 1.6f);
		// Each free symbol's reel sounds the next free-symbol sound of the main game.
		Assert.Equal(new[] { "VOICE_MAINGAME_FREESYMBOL1", "VOICE_MAINGAME_FREESYMBOL2", "VOICE_MAINGAME_FREESYMBOL3" },
			sounds.Where(s => s.Contains("FREESYMBOL")).ToArray());
	}

	[Fact]
	public void TheDinosaurBombsTheBombCellsIntoWildsLeftToRightAndShakesTheReels()
	{
		// Bombs on cell 3 (reel 3) and cell 11 (reel 1); no line wins even with the wilds.
		int[] face = { 2, 3, 4, 0, 5, 6, 7, 8, 9, 10, 11, 0, 12, 2, 3 };
		Spin(face);
		RunUntil(() => Reels.getAllReelIsFinishSpin());
		List<string> wilds = Watch(() => string.Join(",", Enumerable.Range(0, 15).Where(i => Cell(i) == "symbol_1")));
		List<bool> shake = Watch(() => Reels.Shake.ShakeSwitch);
		List<string> bombs = Watch(() => Reels.Animate.Sprite[11].gameObject.activeSelf ? Reels.Animate.Sprite[11].spriteName : "");
		RunUntil(() => Active("SlotBar/SpinBtn"));
		Host.Run(3f);

		Assert.Equal(new[] { "", "11", "3,11" }, wilds);
		Assert.Equal(new[] { false, true, false, true, false }, shake);
		Assert.Contains("bomb_03", bombs);
		Assert.Equal(Vector3.zero, Reels.transform.localPosition, new Near());
		Assert.Equal(new[] { 3, 11 }, Enumerable.Range(0, 15).Where(i => Active("Laura/BombBox/BombBox" + i)));
		Assert.Equal(Vector3.one, Reels.WheelScroll[1].ctrlRealSprite[0].transform.localScale, new Near());
		Assert.Equal(0, Laura_GameData.m_iTotalWin);
		Assert.Equal(100000 - 15, Money);

		// The next spin clears the hit boxes.
		Spin(NO_WIN);
		Assert.DoesNotContain(Enumerable.Range(0, 15), i => Active("Laura/BombBox/BombBox" + i));
	}

	class Near : IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.1f; }
		public int GetHashCode(Vector3 v) { return 0; }
	}

	[Fact]
	public void WinningLinesLightInTurnThenTheFreeSymbolsThenAllWinnersStayLit()
	{
		// Line 2 (top row) wins on cells 0-2, line 3 (bottom row) on cells 10-12; free symbols on reels 2, 3, 4.
		int[] face = { 2, 2, 2, 13, 4, 5, 6, 13, 8, 9, 3, 3, 3, 7, 13 };
		Spin(face);
		List<string> lit = Watch(() => string.Join(",", Enumerable.Range(0, 15).Where(i => Res.SymbolDarkMgr.ctrlReelScript[i].color.r > 0.9f)));
		List<float> times = new List<float>();
		Host.FrameEnded += () => { if (times.Count < lit.Count) times.Add(Time.time); };
		RunUntil(() => Active("SlotBar/WinLabel") && Res.SlotBar.m_lblWin.text != "0");

		string all = string.Join(",", Enumerable.Range(0, 15));
		int from = lit.IndexOf(all) + 1;
		Assert.Equal(new[] { "0,1,2", "10,11,12", "3,7,14", "0,1,2,3,7,10,11,12,14" }, lit.Skip(from).ToArray());
		Assert.InRange(times[from + 1] - times[from], 0.45f, 0.55f);
		Assert.Equal(new[] { "HitWin_Free", "HitWin_Free", "HitWin_Free" }, new[] { 3, 7, 14 }.Select(i => Res.HitBox.boxSprite[i].spriteName));
		Assert.True(new[] { 0, 1, 2, 10, 11, 12 }.All(i => Res.HitBox.boxAnimation[i].enabled && Active("Laura/HitBox/Hit" + i)));
		Assert.Equal(new[] { 2, 3 }, Enumerable.Range(1, 15).Where(k => Active("Laura/LineNumber/Line" + k)));
		// 5 line bets on each line and the free symbols' 2 total bets.
		Assert.Equal("40", Res.SlotBar.m_lblWin.text);
		RunUntil(() => Res.TopBar.m_numMoney.m_label.text == "100025", 3f);
		Assert.Equal(100025, Money);
	}

	[Fact]
	public void WildFreeAndJackpotLoopOnTheWinnersAndTheBombedWildsBlinkX2()
	{
		// A bomb on cell 0 (its wild wins line 12 twice over), free symbols on reels 2-4, jackpot symbols on line 3.
		int[] face = { 0, 2, 13, 2, 13, 2, 2, 2, 13, 3, 14, 14, 14, 5, 6 };
		Spin(face);
		Laura_SymbolAnimation ani = Reels.Animate;
		List<string> jp = Watch(() => ani.Sprite[10].gameObject.activeSelf ? ani.Animation[10].namePrefix : "");
		List<string> x2 = Watch(() => Active("Laura/WildX2/X2_0/On") + "," + Active("Laura/WildX2/X2_0/Off"));
		RunUntil(() => Res.SlotBar.m_lblWin.text != "0");
		Host.Run(1.5f);

		Assert.Equal(750, Laura_GameData.m_winJPValue);
		// Lines 1, 3 and 11 pay 5, line 8 and 12 (through the bombed wild) 10; free symbols 30; the jackpot 750.
		Assert.Equal(815, Laura_GameData.m_iTotalWin);
		Assert.Equal("wild_", ani.Animation[0].namePrefix);
		Assert.True(new[] { 2, 4, 8 }.All(i => ani.Animation[i].namePrefix == "free_" && ani.Sprite[i].gameObject.activeSelf));
		Assert.True(new[] { 0, 2, 4, 8 }.All(i => !Res.SymbolDarkMgr.ctrlReelScript[i].gameObject.activeSelf));
		Assert.Equal(new[] { "Jackpot_S_word_A_", "Jackpot_S_word_B_" }, jp.Where(p => p.StartsWith("Jackpot")).ToArray());
		Assert.False(ani.Sprite[13].gameObject.activeSelf);
		Assert.Equal(new[] { 0 }, Enumerable.Range(0, 15).Where(i => Laura_LineNumberShow.wildx2[i] == 1));
		Assert.True(x2.Count(s => s == "True,False") >= 2 && x2.Count(s => s == "False,True") >= 2);
	}

	[Fact]
	public void ButtonsAndSoundsFollowTheRound()
	{
		Assert.Equal("BGM_MAINGAMEB_BG", Clip("musicAudioSource"));
		List<string> buttons = Watch(() => (Res.SlotBar.m_btnSpin.isEnabled && Active("SlotBar/SpinBtn") ? "spin" : "")
			+ (Res.SlotBar.m_btnStop.isEnabled && Active("SlotBar/StopBtn") ? "stop" : "") + (Res.SlotBar.m_btnPlus.isEnabled ? "+" : ""));
		List<string> order2 = Watch(() => Clip("orderAudioSource2") + GameObject.Find("SoundManager/orderAudioSource2").GetComponent<AudioSource>().isPlaying);
		Spin(NO_WIN);
		RunUntil(() => Active("SlotBar/SpinBtn"));
		Host.Step();
		// (the bar's funds check may enable the Stop button for the frame before the next round)
		Assert.Equal(new[] { "", "stop", "" }, buttons.Take(3));
		Assert.Equal("spin+", buttons.Last());
		Assert.Equal(new[] { "BGM_WHEEL_STARTTrue", "BGM_WHEEL_STARTFalse" }, order2);
		Assert.Equal("VOICE_WHEEL_STOP", Clip("soundAudioSource"));
		Shell.Execute("click InfoBtn");
		Assert.True(Active("Laura/Info"));
		Assert.Equal("VOICE_CLICK_INFO", Clip("soundAudioSource"));
	}

	[Fact]
	public void BetAutoSpinAndLeaveGoThroughTheBars()
	{
		Shell.Execute("click PlusBtn");
		Assert.Equal("VOICE_BET", Clip("soundAudioSource"));
		Spin(NO_WIN);
		Assert.Equal(100000 - 30, Money);
		RunUntil(() => Active("SlotBar/SpinBtn"));

		Shell.Execute("deal " + string.Join(" ", NO_WIN.Concat(NO_WIN)));
		Shell.Execute("click AutoBtn");
		Assert.True(Active("SlotBar/AutoSpinBtn"));
		RunUntil(() => Money == 100000 - 90, 10f);
		Assert.False(Res.SlotBar.m_btnPlus.isEnabled);
		Assert.False(Res.TopBar.m_btnHome.isEnabled);
		Shell.Execute("click AutoSpinBtn");
		RunUntil(() => Res.TopBar.m_btnHome.isEnabled, 10f);
		Host.Run(2f);
		Assert.Equal(100000 - 90, Money);

		Shell.Execute("click HomeBtn");
		Assert.True(Application.quitRequested);
		Assert.Null(ClientNetwork.Instance.Client);
		Assert.False(Laura_GameData.m_bJoinLobbyComplete);
	}

	[Fact]
	public void AutoSpinEndsWhenTheBalanceCannotPayTheBetAndTheBarWaitsForAManualSpin()
	{
		// 45 pays one spin of 30: then auto spin turns off and the 15 left pays only the lower bet.
		Shell.Execute("lobby -99955");
		Shell.Execute("click PlusBtn");
		Shell.Execute("deal " + string.Join(" ", NO_WIN.Concat(NO_WIN)));
		Shell.Execute("click AutoBtn");
		RunUntil(() => !Active("SlotBar/AutoSpinBtn"));
		Host.Run(1f);
		Assert.Equal(15, Money);
		Assert.Equal("SpinBtn_off", GameObject.Find("SlotBar/SpinBtn").GetComponent<UISprite>().spriteName);
		Assert.True(Res.SlotBar.m_btnMinus.isEnabled && Res.SlotBar.m_btnPlus.isEnabled);
		Assert.True(Res.TopBar.m_btnHome.isEnabled && Res.TopBar.m_btnInfo.isEnabled);

		Shell.Execute("click MinusBtn");
		Shell.Execute("click SpinBtn");
		Host.Run(3f);
		Assert.Equal(0, Money);
	}

	[Fact]
	public void FreeGamesSpinByThemselvesAtTheTriggeringBetAndIsFreeGameStartReportsThem()
	{
		int[] trigger = (int[])NO_WIN.Clone();
		trigger[2] = 13; trigger[8] = 13; trigger[14] = 13;
		int[] free = (int[])NO_WIN.Clone();
		free[0] = 13;
		Spin(trigger);
		Shell.Execute("deal " + string.Join(" ", Enumerable.Repeat(free, 5).SelectMany(f => f)));
		List<string> sounds = Watch(() => Clip("soundAudioSource"));
		RunUntil(() => Res.MainGameMgr.isFreeGameStart());
		// The trigger paid its 2 total bets.
		Assert.Equal(100000 - 15 + 30, Money);
		Host.Run(1.5f);
		Assert.Equal("FREE GAMES 5", Res.MainGameMgr.m_lblFreeCount.text);
		Assert.Equal("BGM_FREEGAME_BG", Clip("musicAudioSource"));
		Assert.False(Res.SlotBar.m_btnSpin.isEnabled || Res.SlotBar.m_btnPlus.isEnabled);

		RunUntil(() => !Res.MainGameMgr.isFreeGameStart(), 60f);
		Host.Run(1f);
		// The free games took nothing.
		Assert.Equal(100000 - 15 + 30, Money);
		Assert.Equal(5, sounds.Count(s => s == "VOICE_FREEGAME_FREESYMBOL1"));
		Assert.False(Active("Laura/FreeCount"));
		Assert.Equal("BGM_MAINGAMEB_BG", Clip("musicAudioSource"));
		Assert.True(Res.SlotBar.m_btnSpin.isEnabled);
	}
}
