/*
 * Checks the shared UI components placed on the example's components scene: a single reel's fake
 * and real spins, its flash and symbol effects, the big-win counter, an effect group, a particle
 * effect and the agreement page. Each test resets the host, resets the agreement page's remembered
 * state, and loads the scene. Most tests then run shell commands and assert on the messages they
 * print. The last two instead call the reel's update frame by frame, without the host's loop.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class ComponentsTests
{
	public ComponentsTests() { Host.Reset(); }

	/// <summary>
	/// Resetting the agreement page first makes each load behave like the very first one.
	/// </summary>
	static ComponentsScene Load() { AgreementPageControl.Reset(); return (ComponentsScene)Shell.Load("components"); }

	// Runs the example's commands and returns what they printed.
	static string Exec(params string[] lines) { return Capture(() => { foreach (string line in lines) Shell.Execute(line); }); }

	/// <summary>
	/// Swaps Console.Out for a buffer while the action runs, and restores it in finally, so a
	/// throwing action cannot leave later output captured.
	/// </summary>
	static string Capture(Action act)
	{
		TextWriter before = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { act(); } finally { Console.SetOut(before); }
		return log.ToString();
	}

	/// <summary>
	/// Cell 2 is the middle of the reel's five cells, indices 0 to 4.
	/// </summary>
	static string Centre(FS_BaseSingleReelCtrl reel) { return reel.ctrlReelScript[2].spriteName; }
	/// <summary>
	/// Throws if the child does not exist.
	/// </summary>
	static bool Shown(Component root, string child) { return root.transform.Find(child).gameObject.activeInHierarchy; }

	[Fact]
	public void FakeSpinStopsOnItsResultAfterTheAutoStopAndADirectStopAtOnceReportedAsOne()
	{
		var reel = Load().Reel;
		// The six-second wait lets the scene's own opening effects finish (they run to about 5.6
		// s) before the reel is spun.
		string log = Exec("wait 6", "deal 7", "click SpinButton", "wait 1.4");
		// While spinning, the centre cell is hidden.
		Assert.False(reel.ctrlReelScript[2].gameObject.activeSelf);
		log += Exec("wait 1");
		Assert.Contains("Reel: stop cue", log);
		Assert.Contains("Reel: stopped on sym_7", log);

		// Stop pressed 0.6 s in lands sym_4 within 0.1 s.
		log = Exec("deal 4", "click SpinButton", "wait 0.6", "click StopButton", "wait 0.1");
		Assert.Equal("sym_4", Centre(reel));
		Assert.True(reel.ctrlReelScript[2].gameObject.activeSelf);
		log += Exec("wait 0.5");
		Assert.Contains("Reel: direct stop cue", log);
		Assert.DoesNotContain("Reel: stop cue", log);
		// Only the direct stop cue is logged, never the normal one, and the spin state is back to
		// 0.
		Assert.Equal(0, reel.getSpinState());
	}

	[Fact]
	public void RealSpinScrollsSettlesOnItsResultAndCuesTheStop()
	{
		var reel = Load().Reel;
		var panel = reel.GetComponent<UIPanel>();
		Exec("wait 6", "deal 5", "click RealSpinButton", "wait 0.3");
		// While scrolling, the panel's clip offset moves away from 0.
		Assert.NotEqual(0f, panel.clipOffset.y);
		string log = Exec("wait 5");
		Assert.Contains("Reel: stop cue", log);
		Assert.Contains("Reel: stopped on sym_5", log);
		// Once settled, the clip offset returns to exactly 0.
		Assert.Equal(0f, panel.clipOffset.y);
	}

	[Fact]
	public void ReelEffectsShowAndClear()
	{
		var reel = Load().Reel;
		Exec("wait 0.6");
		Assert.True(Shown(reel, "FlashWhite"));
		// At 0.6 s the white flash is mid-fade, strictly between transparent and its full alpha.
		Assert.InRange(reel.ctrlFlashWhiteSprite.GetComponent<UISprite>().alpha, 0.01f, 0.79f);
		Exec("wait 0.4");
		Assert.Equal(0f, reel.ctrlFlashWhiteSprite.GetComponent<UISprite>().alpha);
		(float at, string obj, bool cells)[] steps =
		{
			(1.1f, "DarkMask", true), (1.6f, null, true), (2.1f, "Wild", false), (2.6f, null, true),
			(3.1f, "Earth", false), (3.3f, null, true), (4.7f, "Gold", false), (4.9f, null, true),
		};
		// Each step runs the host to an absolute time and checks that only the named effect is
		// shown; null means none is shown, and cells says whether the centre cell is visible.
		foreach (var step in steps)
		{
			// Subtracting Time.time turns the absolute moment into a run length.
			Host.Run(step.at - Time.time);
			string[] effects = { "DarkMask", "Wild", "Earth", "Fire", "Water", "Wood", "Gold" };
			Assert.Equal(effects.Where(e => e == step.obj), effects.Where(e => Shown(reel, e)));
			Assert.Equal(step.cells, Shown(reel, "Cell2"));
		}
		Host.Run(5.1f - Time.time);
		// At 5.1 s the centre shows its hit sprite, and it reverts to the plain sprite half a
		// second later.
		Assert.Equal("sym_1_hit", Centre(reel));
		Host.Run(0.5f);
		Assert.Equal("sym_1", Centre(reel));
	}

	[Fact]
	public void BigWinShowsTheAmountThenCallsBackAfterItsDelay()
	{
		var bigWin = Load().BigWin;
		Exec("wait 0.4");
		// The win mark is not yet shown at 0.4 s but is shown by 1.2 s.
		Assert.False(Shown(bigWin, "WinMark"));
		string log = Exec("wait 0.8");
		Assert.True(Shown(bigWin, "WinMark") && Shown(bigWin, "BigNumber"));
		Assert.Equal("8888", bigWin.m_LableValue.text);
		Assert.DoesNotContain("callback", log);
		bigWin.refreshBigNum(9000);
		Assert.Equal("9000", bigWin.m_LableValue.text);
		// The callback comes 0.2 s after the refresh and hides the number.
		Assert.Contains("BigWin: callback", Exec("wait 0.2"));
		Assert.False(Shown(bigWin, "BigNumber"));
		bigWin.refreshBigNum(1);
		// A refresh to 1 after the callback leaves the label at 9000.
		Assert.Equal("9000", bigWin.m_LableValue.text);
		bigWin.setBigNumActive(true, -5);
		Assert.False(Shown(bigWin, "WinMark"));
	}

	[Fact]
	public void SymbolEffectGroupShowsOneEffectPlaysItAndItHidesWhenDone()
	{
		var group = Load().EffectGroup;
		Exec("wait 0.6");
		// Only one effect is shown at a time: index 1 first, then index 2.
		Assert.Equal(new[] { false, true, false }, group.goEffectGroupData.Select(e => e.activeSelf));
		Exec("wait 1");
		Assert.Equal(new[] { false, false, true }, group.goEffectGroupData.Select(e => e.activeSelf));
		var effect = group.goEffectGroupData[2].GetComponent<SymbolEffectlVersion00>();
		Assert.True(effect.IsPlaying());
		// An effect that is already playing refuses a second start.
		Assert.False(effect.PlayAnimation());
		Exec("wait 0.6");
		Assert.False(group.goEffectGroupData[2].activeSelf);
		// Index 3 is past the three effects, so an error is printed.
		Assert.Contains("nIndex = 3 , Error", Capture(() => group.setEffectDisplay(3)));
	}

	[Fact]
	public void ParticleEffectPlaysItsAnimationAndParticlesAndStops()
	{
		var frame = Load().WinFrame;
		Exec("wait 0.6");
		Assert.True(frame.gameObject.activeSelf && frame.EffectAnimation.isPlaying);
		Assert.All(frame.EffectParticleSystemList, p => Assert.True(p.isPlaying));
		Exec("wait 1");
		// One second later the frame has hidden itself and its animation has stopped.
		Assert.False(frame.gameObject.activeSelf || frame.EffectAnimation.isPlaying);
	}

	[Fact]
	public void AgreementPageShowsOnTheFirstLoadOnlyAndConfirmHidesItWithItsSound()
	{
		var scene = Load();
		Assert.True(scene.AgreementPage.activeSelf);
		Assert.Contains("Sound click", Exec("click Confirm"));
		Assert.False(scene.AgreementPage.activeSelf);
		Assert.Equal("click", GameObject.Find("SoundManager/soundAudioSource").GetComponent<AudioSource>().clip.name);

		Func<bool> reload = () => ((ComponentsScene)Shell.Load("components")).AgreementPage.activeSelf;
		// A second load in the same run keeps the page hidden; Reset shows it again, and Disable
		// hides it even after a reset.
		Assert.False(reload());
		AgreementPageControl.Reset();
		Assert.True(reload());
		AgreementPageControl.Disable();
		Assert.False(reload());
	}

	// The rules, on the scene's reel driven frame by frame as a game's controller does, without the host's loop.
	[Fact]
	public void FakeStopSettlesFromEightToZeroWithDistinctNeighboursAndRejectsEarlyOrBadCalls()
	{
		var reel = Load().Reel;
		var panel = reel.GetComponent<UIPanel>();
		reel.startFakeSpin(2);
		// The centre cell stays visible for two updates and switches to the fake strip on the
		// third.
		reel.UpdateProcess(); reel.UpdateProcess();
		Assert.True(reel.ctrlReelScript[2].gameObject.activeSelf);
		reel.UpdateProcess();
		Assert.True(reel.ctrlFakeSpinSprite.gameObject.activeSelf && !reel.ctrlReelScript[2].gameObject.activeSelf);
		// A direct stop before any result is set is refused with a printed error, as is the result
		// pair (0, 1); (3, 2) is accepted.
		Assert.Contains("setFakeSpinDirectStop Error", Capture(reel.setFakeSpinDirectStop));
		Assert.Contains("setFakeSpinResultSymbol para error", Capture(() => reel.setFakeSpinResultSymbol(0, 1)));
		reel.setFakeSpinResultSymbol(3, 2);
		var offsets = new System.Collections.Generic.List<float>();
		int cues = 0;
		for (int i = 0; i < 30 && reel.getSpinState() != 0; i++)
		{
			int before = reel.getSpinState();
			reel.UpdateProcess();
			if (reel.bIsFakeSpinStopReel()) cues++;
			// Records the clip offset on each frame that starts in state 2 with the centre
			// visible.
			if (before == 2 && reel.ctrlReelScript[2].gameObject.activeSelf) offsets.Add(panel.clipOffset.y);
		}
		// The settle slides 2 units per frame from 8 down to 0, and the stop cue fires exactly
		// once.
		Assert.Equal(new float[] { 8, 6, 4, 2, 0 }, offsets);
		Assert.Equal(1, cues);
		Assert.Equal(0, reel.getSpinState());
		var face = reel.ctrlReelScript.Select(s => s.spriteName).ToList();
		Assert.Equal("sym_3", face[2]);
		// All five cells differ, the centre is sym_3, and sym_0 never appears.
		Assert.Equal(5, face.Distinct().Count());
		Assert.DoesNotContain("sym_0", face);
	}

	[Fact]
	public void RealStopScrollsSymbolsNineAndTenInAsTheirPerReelSpritesAndStopsTwoCellsOn()
	{
		var reel = Load().Reel;
		var panel = reel.GetComponent<UIPanel>();
		foreach (var result in new[] { (9, "sym_9_reel2"), (10, "sym_10") })
		{
			// Five updates of a real spin run before the result is given.
			reel.startRealSpinSpin(0, 1, 30);
			for (int i = 0; i < 5; i++) reel.UpdateProcess();
			reel.setRealSpinResultSymbol(result.Item1, 0);
			string scrolledIn = null;
			int cues = 0;
			for (int i = 0; i < 200 && reel.getSpinState() != 0; i++)
			{
				reel.UpdateProcess();
				// Notes the sprite that sits in the last cell, index 4, when the state first
				// reaches 3.
				if (scrolledIn == null && reel.getSpinState() == 3) scrolledIn = reel.ctrlReelScript[4].spriteName;
				if (reel.bIsFakeSpinStopReel()) cues++;
			}
			// Symbol 9 enters as its reel-specific sprite and 10 as its plain one, and each then
			// settles two cells on, in the centre.
			Assert.Equal(result.Item2, scrolledIn);
			Assert.Equal(result.Item2, Centre(reel));
			Assert.Equal(Vector2.zero, panel.clipOffset);
			// Both the clip offset and the reel's position return to zero.
			Assert.Equal(Vector3.zero, reel.transform.localPosition);
			Assert.Equal(1, cues);
		}
	}
}
