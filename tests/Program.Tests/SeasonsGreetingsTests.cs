using System;
using System.Collections.Generic;
using System.Linq;
using SeasonsGreetings;
using UnityEngine;
using Xunit;
using SpinCtl = DraraLio.SpinCtl;
using TweenLine = DraraLio.TweenLine;

// The seasons theme as the example runs it, against its server stand-in: spinning and stopping, the win lines,
// the near-win rings, the free-game highlight and the help page; then the stop order with the hand-up, and the
// mended slips of RealSpinCtl.
public class SeasonsGreetingsTests
{
	const int STOPED = SpinCtl.STATE_STOPED;
	const string NoWin = "0 1 2 3 4 3 4 5 6 0 5 6 0 1 2";
	// Line 1 (the middle row) four 3s: 20 line bets; line 2 (the top row) three 0s: 5.
	const string TwoLines = "0 0 0 1 2 3 3 3 3 4 5 6 1 2 4";
	// The free-game symbol in columns 0-2 of the middle row: no line, prize type 4.
	const string Free = "0 1 2 3 4 8 8 8 6 0 5 6 0 1 2";

	readonly SG_GameApp app;
	readonly List<string> m_sounds = new List<string>();

	public SeasonsGreetingsTests()
	{
		DraraLio.Call.instance.RemoveAll();
		Example.Shell.Load("seasons");
		app = SG_GameApp.instance;
		Host.Run(0.2f);
	}

	static void Run(params string[] lines) { foreach (string line in lines) Example.Shell.Execute(line); }
	// The active object under the theme's root.
	static GameObject Go(string path) { return GameObject.Find("SeasonsGreetings/" + path); }
	static string Sprite(string path) { return Go(path).GetComponent<UISprite>().spriteName; }
	static string Money() { return GameObject.Find("TopBar/MoneyLabel").GetComponent<UILabel>().text; }
	static string Clip(string source) { AudioClip c = GameObject.Find("SoundManager/" + source).GetComponent<AudioSource>().clip; return c == null ? null : c.name; }
	static int[] Ints(string face) { return face.Split(' ').Select(int.Parse).ToArray(); }
	static IEnumerable<int> Shown(string prefix, int count) { return Enumerable.Range(0, count).Where(i => Go(prefix + i) != null); }
	static IEnumerable<int> Dark() { return Enumerable.Range(0, 15).Where(i => Go("Slots/Slot" + i + "/Dark") != null); }
	bool Stoped(int cell) { return app.m_slots[cell].spinCtl.state == STOPED; }
	int[] Face() { return Enumerable.Range(0, 15).Select(i => Array.IndexOf(Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME, Sprite("Slots/Slot" + i + "/SpinPanel/Symbol1"))).ToArray(); }

	// Deals the face and spins, then steps until every cell has stopped; returns when each column stopped
	// (seconds after the click) and notes each new sound.
	float[] Spin(string face)
	{
		Run("deal " + face, "click SpinBtn");
		float[] at = new float[5];
		for (int frame = 1; at.Contains(0) && frame < 300; frame++)
		{
			Host.Step();
			for (int c = 0; c < 5; c++)
				if (at[c] == 0 && Stoped(c) && Stoped(c + 5) && Stoped(c + 10)) at[c] = frame / 30f;
			if (Clip("soundAudioSource") != m_sounds.LastOrDefault()) m_sounds.Add(Clip("soundAudioSource"));
		}
		return at;
	}

	[Fact]
	public void SpinTurnsEveryCellAndStopsItOnTheServersFace()
	{
		Assert.IsType<FakeSpinCtl>(app.m_slots[0].spinCtl);
		Assert.IsType<RealSpinCtl>(app.m_slots[1].spinCtl);
		Run("deal " + NoWin, "click SpinBtn", "wait 0.5");
		Assert.All(app.m_slots, c => Assert.True(c.spinCtl.isRolling));
		// The fake cell shows its blur, the real one scrolls its three symbols.
		Assert.True(Go("Slots/Slot0/FakeSpin") != null && Go("Slots/Slot0/SpinPanel/Symbol1") == null);
		Assert.Equal(3, Shown("Slots/Slot1/SpinPanel/Symbol", 3).Count());
		Assert.Equal("99991", Money());
		Run("wait 3");
		Assert.Equal(Ints(NoWin), Face());
		Assert.NotNull(GameObject.Find("SlotBar/SpinBtn"));
	}

	[Fact]
	public void StopStopsEveryCellAtOnceEvenWhenPressedBeforeTheResult()
	{
		// The next frame, well before the columns' own stops.
		Run("deal " + NoWin, "click SpinBtn", "wait 0.5", "click StopBtn", "wait 0.03");
		Assert.All(Enumerable.Range(0, 15), i => Assert.True(Stoped(i)));
		Assert.Equal(Ints(NoWin), Face());
		// Pressed at once, the stop waits for the result and for the real cells' spin-up.
		Run("wait 1", "deal " + TwoLines, "click SpinBtn", "click StopBtn", "wait 0.5");
		Assert.All(Enumerable.Range(0, 15), i => Assert.True(Stoped(i)));
		Assert.Equal(Ints(TwoLines), Face());
	}

	[Fact]
	public void WinLinesLightOneByOneAndTheirWinReachesTheBar()
	{
		Spin(TwoLines);
		// Line 1 first: its line and bulb lit, the others dark; of its cells only the four that win are lit.
		Assert.Equal(new[] { 1 }, Shown("Lines/Line", 10));
		Assert.Equal(new[] { "number_1_2", "number_2_1" }, new[] { Sprite("Bulbs/Bulb1/Left"), Sprite("Bulbs/Bulb2/Right") });
		Assert.Equal(Enumerable.Range(0, 15).Except(new[] { 5, 6, 7, 8 }), Dark());
		Assert.Equal(20, app.btnBarCtl.m_win.TargetNumber);
		Run("wait 1.1");
		Assert.Equal(new[] { 2 }, Shown("Lines/Line", 10));
		Assert.Equal(Enumerable.Range(3, 12), Dark());
		Assert.Equal(25, app.btnBarCtl.m_win.TargetNumber);
		// Then all together: the bulbs flash, frames on the winning cells, the win sound (25 of a bet of 9).
		Run("wait 1.1");
		int[] winning = { 0, 1, 2, 5, 6, 7, 8 };
		Assert.Equal(winning, Shown("Frames/Frame", 15));
		Assert.Equal(Enumerable.Range(0, 15).Except(winning), Dark());
		Assert.Equal("SD_23SSmall", Clip("musicAudioSource"));
		Assert.Equal("25", GameObject.Find("SlotBar/WinLabel").GetComponent<UILabel>().text);
		string bulb = Sprite("Bulbs/Bulb1/Left");
		Run("wait 1");
		Assert.NotEqual(bulb, Sprite("Bulbs/Bulb1/Left"));
		Assert.Equal("100016", Money());
		// A spin without a win leaves it all clear.
		Spin(NoWin);
		Run("wait 0.1");
		Assert.All(Enumerable.Range(1, 9), i => Assert.Equal("number_" + i + "_0", Sprite("Bulbs/Bulb" + i + "/Left")));
		Assert.Empty(Shown("Lines/Line", 10).Concat(Shown("Frames/Frame", 15)).Concat(Dark()));
	}

	[Fact]
	public void ABulbDestroyedWhileFlashingTakesItsFlashTimerAlong()
	{
		Spin(TwoLines);
		Run("wait 2.5");
		UISprite left = Go("Bulbs/Bulb1/Left").GetComponent<UISprite>();
		UnityEngine.Object.Destroy(Go("Bulbs/Bulb1"));
		Run("wait 0.1");
		string frame = left.spriteName;
		Run("wait 1");
		Assert.Equal(frame, left.spriteName);
	}

	[Fact]
	public void NearWinRingsLightColumnByColumnWithRisingSounds()
	{
		Spin(Free);
		Assert.Equal(new[] { 0, 1, 2 }, Shown("Panel150_ListenFrame/f", 5));
		Assert.Equal(new[] { "SD_b1", "SD_b2", "SD_b3" }, m_sounds.Where(s => s != null && s.StartsWith("SD_b")));
		Assert.Equal(ListenModel.STATE_LISTEN_SUCCESSED, app.m_listenModel.state);
		Run("wait 1", "click SpinBtn");
		Assert.Empty(Shown("Panel150_ListenFrame/f", 5));
	}

	[Fact]
	public void TheFreeGamePrizeLightsItsSymbols()
	{
		Spin(Free);
		Assert.Equal(4, app.m_cmdMainSpinAck.m_prizeType);
		Assert.Equal(Enumerable.Range(0, 15).Except(new[] { 5, 6, 7 }), Dark());
		Assert.True(app.m_slots[5].bePlayingEffect);
		Assert.StartsWith("symbol_free_", Sprite("Slots/Slot6/Effect"));
		Assert.Equal("SD_22Win", m_sounds.Last());
		Assert.Equal("99991", Money());
	}

	[Fact]
	public void HelpPageSlidesInAndHides()
	{
		Run("click InfoBtn", "wait 0.4");
		GameObject page = Go("Panel180_Info");
		Assert.InRange(page.transform.localPosition.x, -1199, -1);
		Assert.Equal("SD_31Select", Clip("soundAudioSource"));
		Run("wait 0.5");
		Assert.Equal(0, page.transform.localPosition.x);
		Assert.Equal(1, page.GetComponent<UISprite>().alpha);
		Run("click CloseBtn");
		Assert.False(page.activeSelf);
	}

	[Fact]
	public void ColumnsStopLeftToRightAndHangOnAfterTwoFreeGameColumns()
	{
		float[] plain = Spin(NoWin);
		Assert.All(Enumerable.Range(0, 4), c => Assert.InRange(plain[c + 1] - plain[c], 0.3f, 0.4f));
		Run("wait 1");
		// Columns 0 and 1 hold the free-game symbol: column 2 and those after it hang on a second more.
		float[] free = Spin(Free);
		Assert.InRange(free[1] - free[0], 0.3f, 0.4f);
		Assert.All(Enumerable.Range(1, 3), c => Assert.InRange(free[c + 1] - free[c], 1.3f, 1.4f));
	}

	// A real reel over the strip 0, 1, 2 with three slots, at speed: each Update moves it one cell.
	static RealSpinCtl RealReel(GameObject[] slots)
	{
		GameObject panel = new GameObject("Panel");
		for (int k = 0; k < 3; k++)
		{
			slots[k] = new GameObject("Slot" + k);
			slots[k].transform.parent = panel.transform;
			slots[k].AddComponent<UISprite>();
		}
		RealSpinCtl reel = new RealSpinCtl(panel, slots, new[] { 1 }, new[] { 0, 1, 2 }, Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME, 100, -100, 150);
		TweenLine spinUp = new TweenLine(false), stop = new TweenLine(false);
		spinUp.PushEnd();
		stop.PushEnd();
		reel.SetSpinTweenLine(spinUp, new[] { stop });
		reel.velocity = 150;
		reel.Spin();
		reel.Update(0);
		return reel;
	}

	[Fact]
	public void TheRealReelShowsItsStripInOrderAcrossTheEnd()
	{
		GameObject[] slots = new GameObject[3];
		RealSpinCtl reel = RealReel(slots);
		string[] names = Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME;
		for (int step = 0; step < 3; step++, reel.Update(0))
		{
			int top = Array.IndexOf(names, slots[0].GetComponent<UISprite>().spriteName);
			Assert.Equal(new[] { names[(top + 1) % 3], names[(top + 2) % 3] }, new[] { slots[1], slots[2] }.Select(s => s.GetComponent<UISprite>().spriteName));
		}
	}

	[Fact]
	public void AHandUpEndedByADirectStopStaysStopped()
	{
		RealSpinCtl reel = RealReel(new GameObject[3]);
		int finished = 0;
		reel.HandUp(100, new[] { 2, 0, 1 }, () => finished++);
		reel.DirectStop();
		reel.Update(0.2f);
		Assert.Equal(STOPED, reel.state);
		Assert.False(reel.isRolling);
		Assert.Equal(1, finished);
	}
}
