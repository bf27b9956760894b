using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Stu = Pirate_ReelCrl.Status;

// The Pirate theme as the example builds it, against its server stand-in: spins dealt cell by cell (row by row),
// the reels, anticipation, bombs, win lines, the bonus trigger and the slot-bar buttons; then the reel's stop
// distances with the mended fast stop, and the bonus shine on a fast stop.
public class PirateTests : IDisposable
{
	readonly StringWriter m_log = new StringWriter();
	readonly TextWriter m_out = Console.Out;

	public PirateTests()
	{
		Host.Reset();
		ThemeTestHost.UseLocalMode(false);
		Console.SetOut(m_log);
		Shell.Load("pirate");
		Host.Run(0.2f);
	}

	public void Dispose() { Console.SetOut(m_out); }

	static Pirate_ReelCrl Reel(int i) { return Pirate_UIMgr.Instance.m_vecReel[i]; }
	static int Money { get { return ClientNetwork.Instance.Server.m_iMoney; } }
	static bool Active(string path) { return GameObject.Find(path) != null; }
	static bool Enabled(string path) { GameObject go = GameObject.Find(path); return go != null && go.GetComponent<UIButton>().isEnabled; }
	static bool Stopped() { return Enumerable.Range(0, 5).All(i => Reel(i).m_sStu == Stu.NONE); }
	int Count(string line) { return m_log.ToString().Split('\n').Count(l => l.Trim() == line); }

	// The face the reels show, row by row: a reel's rows are its cells 1-3.
	static int[] Face()
	{
		return Enumerable.Range(0, 15).Select(c => int.Parse(Reel(c % 5).m_vecSptReel[c / 5 + 1].spriteName.Substring(7))).ToArray();
	}

	static void Spin(params int[] face)
	{
		Shell.Execute("deal " + string.Join(" ", face));
		Shell.Execute("click SpinBtn");
	}

	static void RunUntil(Func<bool> done, float max = 15f)
	{
		for (int i = 0; i < max * 30 && !done(); i++) Host.Step();
		Assert.True(done());
	}

	static readonly int[] LINE_FACE = { 1, 2, 3, 4, 6, 5, 5, 5, 5, 5, 7, 8, 9, 10, 1 };

	[Fact]
	public void ReelsStopOneByOneOnTheServerFaceAndAStopPressStopsThemAllFast()
	{
		Spin(LINE_FACE);
		Host.Run(1.6f);
		Assert.Equal(Stu.NONE, Reel(0).m_sStu);
		Assert.NotEqual(Stu.NONE, Reel(4).m_sStu);
		RunUntil(Stopped);
		Assert.Equal(LINE_FACE, Face());
		Assert.Equal(100000 - 20, Money);

		Shell.Execute("click TakeBtn");
		Host.Run(0.2f);
		Assert.Equal("100", Pirate_UIMgr.Instance.SlotBar.m_lblWin.text);
		Assert.Equal(100080, Money);

		int[] face = { 2, 3, 4, 6, 7, 8, 9, 10, 1, 2, 3, 4, 6, 7, 8 };
		Spin(face);
		Host.Run(0.1f);
		Shell.Execute("click StopBtn");
		Host.Run(0.8f);
		Assert.True(Stopped());
		Assert.Equal(face, Face());
	}

	// The largest drop of a reel in one frame while it loops (one or two fixed steps, no wrap).
	static float MaxDrop(Pirate_ReelCrl reel, Func<bool> until)
	{
		float max = 0, y = reel.transform.localPosition.y;
		while (!until())
		{
			Host.Step();
			float now = reel.transform.localPosition.y;
			if (reel.m_sStu == Stu.LOOP && now < y) max = Mathf.Max(max, y - now);
			y = now;
		}
		return max;
	}

	[Fact]
	public void AfterTwoBonusSymbolsTheRemainingReelsSpinSlowerWithTheSpecialSound()
	{
		Spin(13, 13, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 1, 2, 3);
		float before = MaxDrop(Reel(4), () => Reel(1).m_sStu == Stu.NONE);
		Assert.False(Active("Reel1/BonusFrame"));
		Assert.True(Active("Reel2/BonusFrame") && Active("Reel3/BonusFrame") && Active("Reel4/BonusFrame"));
		Assert.True(GameObject.Find("SoundManager/orderAudioSource2").GetComponent<AudioSource>().isPlaying);
		float during = MaxDrop(Reel(4), () => Reel(2).m_sStu != Stu.LOOP);
		Assert.Equal(2 * Pirate_UIMgr.Instance.m_fLoopDis, before);
		Assert.Equal(2 * Pirate_UIMgr.Instance.m_fBonusLoopDis, during);
		Assert.Equal(2, Count("Sound SE_SPECIAL_SYMBOL_STOP"));

		RunUntil(Stopped);
		Assert.False(Active("Reel4/BonusFrame"));
		Assert.False(GameObject.Find("SoundManager/orderAudioSource2").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheFinalFaceIsForcedAndEachBombTurnsWildAndPaysAsWild()
	{
		int[] face = { 1, 2, 3, 4, 6, 5, 5, 12, 5, 7, 7, 8, 9, 10, 1 };
		Spin(face);
		RunUntil(Stopped);
		Assert.Equal(face, Face());
		Host.Run(0.4f);
		face[7] = 11;
		Assert.Equal(face, Face());
		Shell.Execute("click TakeBtn");
		Host.Run(0.2f);
		Assert.Equal("20", Pirate_UIMgr.Instance.SlotBar.m_lblWin.text);
	}

	[Fact]
	public void WinLinesShowEachWinningLineThenItsSymbolsWithTheirSounds()
	{
		// Lines 1 (top row) and 5 pay three 7s: cells 0, 1, 2 and 0, 1, 7.
		Spin(7, 7, 7, 1, 2, 4, 3, 7, 5, 6, 8, 9, 10, 1, 2);
		RunUntil(Stopped);
		Host.Run(0.4f);
		Assert.Equal(new[] { 1, 5 }, Enumerable.Range(0, 20).Where(l => Active("Payline/Line" + l)));
		Assert.Equal(Color.gray, GameObject.Find("Payline/LineIcon0").GetComponent<UISprite>().color);
		Assert.Equal(1, Count("Sound SE_WIN_LINE"));

		Host.Run(1.3f);
		Assert.Equal(new[] { 0, 1, 2, 7 }, Enumerable.Range(0, 15).Where(c => Active("Payline/Frame" + c)));
		Assert.Equal("symbol_7", GameObject.Find("Payline/Plate7").GetComponent<UISprite>().spriteName);
		Assert.Equal(1, Count("Sound SE_WIN_SYMBOL_7"));

		// The display goes round again without the sounds.
		Host.Run(3f);
		Assert.Equal(1, Count("Sound SE_WIN_LINE"));
		Shell.Execute("click TakeBtn");
		Host.Run(0.2f);
		Assert.Equal("10", Pirate_UIMgr.Instance.SlotBar.m_lblWin.text);
	}

	[Fact]
	public void ThreeBonusSymbolsPlayTheBonusAnimationThenStartSettlesTheBonus()
	{
		Spin(13, 2, 13, 4, 13, 6, 7, 8, 9, 10, 1, 2, 3, 4, 5);
		RunUntil(Stopped, 20f);
		Assert.True(Active("SlotBar/StartBtn") && !Enabled("SlotBar/StartBtn") && !Active("SlotBar/SpinBtn"));
		Host.Run(2f);
		Assert.Equal(new[] { 0, 2, 4 }, Enumerable.Range(0, 15).Where(c => Active("Payline/BonusAnim" + c)));
		Assert.Equal(1, Count("Sound SE_BONUS_START"));
		RunUntil(() => Enabled("SlotBar/StartBtn"), 4f);
		Shell.Execute("click StartBtn");
		Host.Run(0.2f);
		Assert.Equal(100000 - 20 + 200, Money);
		Assert.True(Active("SlotBar/SpinBtn") && !Active("SlotBar/StartBtn"));
	}

	[Fact]
	public void SlotBarButtonsFollowTheGameState()
	{
		Assert.True(Enabled("SlotBar/SpinBtn") && Enabled("SlotBar/PlusBtn"));
		Assert.False(Active("SlotBar/StartBtn") || Active("SlotBar/TakeBtn") || Active("SlotBar/AutoSpinBtn"));

		Spin(LINE_FACE);
		Host.Run(0.1f);
		Assert.True(Enabled("SlotBar/StopBtn") && !Enabled("SlotBar/PlusBtn"));
		Shell.Execute("click StopBtn");
		Assert.False(Enabled("SlotBar/StopBtn"));
		RunUntil(() => Active("SlotBar/TakeBtn"));
		Assert.True(Enabled("SlotBar/TakeBtn") && !Enabled("SlotBar/StopBtn"));
		Shell.Execute("click TakeBtn");
		Host.Run(0.2f);
		Assert.True(Enabled("SlotBar/SpinBtn") && !Active("SlotBar/TakeBtn"));

		// Auto spin takes a win itself and spins again, bets locked, until the auto-spin button stops it.
		Shell.Execute("deal " + string.Join(" ", LINE_FACE));
		Shell.Execute("click AutoBtn");
		Assert.True(Active("SlotBar/AutoSpinBtn") && !Enabled("SlotBar/PlusBtn"));
		RunUntil(() => Money == 100080 - 20 + 100);
		Assert.False(Active("SlotBar/TakeBtn"));
		Shell.Execute("click AutoSpinBtn");
		RunUntil(() => Enabled("SlotBar/SpinBtn") && Stopped());
		Host.Run(1f);
		Assert.True(Stopped() && Enabled("SlotBar/PlusBtn") && !Active("SlotBar/AutoSpinBtn"));
	}

	// The lowest a reel goes from its stop to its end, and where it ends.
	static float[] StopPath(Pirate_ReelCrl reel)
	{
		float min = float.MaxValue;
		while (reel.m_sStu != Stu.NONE)
		{
			Host.Step();
			if (reel.m_sStu == Stu.STOPPING) min = Mathf.Min(min, reel.transform.localPosition.y);
		}
		return new[] { min, reel.transform.localPosition.y };
	}

	[Fact]
	public void StopsSettleOnTheGridAfterTheStopDistancesAndTheBounceWithAFastStopToo()
	{
		// Normal: the slow-down ends clamped on the grid, the bounce (6, 4 down, 4, 6 up) brings it back.
		Spin(LINE_FACE);
		RunUntil(() => Reel(0).m_sStu == Stu.STOPPING);
		float[] path = StopPath(Reel(0));
		Assert.InRange(path[0], -25f, -10f);
		Assert.Equal(0f, path[1]);
		RunUntil(() => Active("SlotBar/TakeBtn"));
		Shell.Execute("click TakeBtn");
		Host.Run(0.2f);

		// Fast: one step moves by the stop distances but the last, which then settles it (no deep overshoot).
		Spin(LINE_FACE);
		Host.Run(0.1f);
		Shell.Execute("click StopBtn");
		RunUntil(() => Reel(0).m_sStu == Stu.STOPPING);
		path = StopPath(Reel(0));
		Assert.InRange(path[0], -25f, -10f);
		Assert.Equal(0f, path[1]);
	}

	[Fact]
	public void AFastStopShinesBonusSymbolsOnlyWhenTheSpinEntersTheBonus()
	{
		// One bonus symbol: the fast stop cancels its shine and sound.
		Spin(13, 2, 3, 4, 6, 7, 8, 9, 10, 1, 2, 3, 4, 6, 7);
		Host.Run(0.1f);
		Shell.Execute("click StopBtn");
		RunUntil(Stopped);
		Assert.Equal(0, Count("Sound SE_SPECIAL_SYMBOL_STOP"));
		Assert.Equal(5, Count("Sound SE_REEL_STOP"));
		Host.Run(0.5f);

		// Three: each of their reels plays the special stop sound in place of the plain one.
		Spin(13, 2, 13, 4, 13, 6, 7, 8, 9, 10, 1, 2, 3, 4, 5);
		Host.Run(0.1f);
		Shell.Execute("click StopBtn");
		RunUntil(() => Reel(0).m_sStu == Stu.WAIT);
		Assert.True(Active("Reel0/Shine1"));
		RunUntil(Stopped);
		Assert.Equal(3, Count("Sound SE_SPECIAL_SYMBOL_STOP"));
		Assert.Equal(7, Count("Sound SE_REEL_STOP"));
	}
}
