/*
 * Builds small scenes from plain GameObjects and components, advances frames with Host.Step and
 * checks what the sprite animation, the info pager and the result grid show. Child, Atlas and
 * Animated put the pieces together. Frames samples a sprite's name once per step, so every timing
 * assertion assumes 30 steps per second of play. Each test wires its objects between
 * Host.BeginScene and Host.EndScene and acts only after the scene is closed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The shared NGUI helpers: sprite-sequence player, info pager, winning-line cells. Scenes are built as the example
// host builds one, clicks go through the example's click.
public class NguiHelperTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this Host.Reset runs before each one and
	/// objects from one test never reach the next.
	/// </summary>
	public NguiHelperTests() { Host.Reset(); }

	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		// A null parent leaves the object at the root. The names given here are what click paths
		// such as "InfoHnd/Info/Prev" later match.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static UIAtlas Atlas(params string[] names)
	{
		var atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
		// The atlas holds nothing but sprite names, in the order passed. The first test lists them
		// unsorted and adds one without the prefix, so its result shows how frames are filtered
		// and ordered.
		atlas.spriteList = names.Select(n => new UISpriteData { name = n }).ToList();
		return atlas;
	}

	static iG_UISpriteAnimation Animated(GameObject go, UIAtlas atlas, string prefix, bool loop)
	{
		// The UISprite is added before the animation component, so the animation finds a sprite to
		// drive on the same object.
		go.AddComponent<UISprite>().atlas = atlas;
		var ani = go.AddComponent<iG_UISpriteAnimation>();
		ani.m_Prefix = prefix;
		// At 10 FPS against Frames' 30 samples per second, each frame lasts about three samples,
		// so a three-frame run fits well inside one second.
		ani.m_FPS = 10;
		ani.m_Loop = loop;
		return ani;
	}

	// The sprite names shown frame by frame, repeats dropped.
	static List<string> Frames(UISprite sprite, float seconds)
	{
		// Seeded with the current name, so the starting frame is recorded even if it never
		// changes.
		var seen = new List<string> { sprite.spriteName };
		// One step per thirtieth of a second: 1f gives 30 steps.
		for (int i = 0; i < Mathf.RoundToInt(seconds * 30); i++)
		{
			Host.Step();
			// Only a change is recorded, so a name that returns after a different one (a loop
			// wrapping) is still listed again.
			if (seen.Last() != sprite.spriteName) seen.Add(sprite.spriteName);
		}
		return seen;
	}

	[Fact]
	public void SpriteAnimationStepsThroughThePrefixedFramesInNameOrderAndCallsBackAtTheEnd()
	{
		Host.BeginScene();
		var ani = Animated(Child(null, "Fx"), Atlas("fx_03", "other_01", "fx_01", "fx_02"), "fx_", false);
		Host.EndScene();
		int ends = 0;
		// ResetToBeginning comes before Play so that playback starts from the first matching
		// frame.
		ani.ResetToBeginning();
		ani.Play(() => ends++);

		Assert.Equal(new[] { "fx_01", "fx_02", "fx_03" }, Frames(ani.sprite, 1f));
		Assert.Equal(1, ends);
		// A non-looping run fires its callback once at the end and disables the component.
		Assert.False(ani.enabled);
	}

	[Fact]
	public void SpriteAnimationPlaysARangeBackwardAndCallsBackOnEveryLoopPass()
	{
		Host.BeginScene();
		var ani = Animated(Child(null, "Fx"), Atlas("fx_01", "fx_02", "fx_03"), "fx_", false);
		Host.EndScene();
		int ends = 0;
		// Skip(1) drops the starting sample. The asserted names are indices 1 and 0, then a wrap
		// back to 2 and 1, so the range runs backward and restarts at its upper end.
		ani.PlayFromTo(2, 0, true, () => ends++);

		List<string> seen = Frames(ani.sprite, 1f);
		Assert.Equal(new[] { "fx_02", "fx_01", "fx_03", "fx_02" }, seen.Skip(1).Take(4));
		// About 0.3 s per pass gives three or four completed passes in one second, depending on
		// where the last boundary falls.
		Assert.InRange(ends, 3, 4);
		Assert.True(ani.isPlaying);
	}

	[Fact]
	public void InfoPagerPagesForwardAndBackWrappingAtBothEndsAndCloses()
	{
		Host.BeginScene();
		var hnd = Child(null, "InfoHnd").AddComponent<iG_ShowInfoHnd>();
		hnd.m_goInfo = Child(hnd.gameObject, "Info");
		// Info starts inactive, so the visible state after show() is what show() itself sets.
		hnd.m_goInfo.SetActive(false);
		hnd.m_vecGoPage = Enumerable.Range(1, 3).Select(i => Child(hnd.m_goInfo, "Page" + i)).ToList();
		foreach (var (name, call) in new (string, EventDelegate.Callback)[] { ("Next", hnd.onNextPage), ("Prev", hnd.onPrePage), ("Return", hnd.onReturnClick) })
		{
			var btn = Child(hnd.m_goInfo, name);
			btn.AddComponent<BoxCollider>();
			// Each button gets a collider and a UIButton whose onClick calls the matching handler
			// method, so a shell click reaches the pager.
			btn.AddComponent<UIButton>().onClick.Add(new EventDelegate(call));
		}
		Host.EndScene();
		// Asserts that exactly one page is active and returns its index, so a state with two pages
		// open fails here.
		int Shown() { Assert.Single(hnd.m_vecGoPage, p => p.activeSelf); return hnd.m_vecGoPage.FindIndex(p => p.activeSelf); }

		hnd.show();
		Assert.True(hnd.m_goInfo.activeInHierarchy);
		Assert.Equal(0, Shown());
		Example.Shell.Execute("click Next");
		Assert.Equal(1, Shown());
		// The full path and the bare name both find Prev. Two Prev clicks from page 1 go to 0 and
		// then wrap to 2.
		Example.Shell.Execute("click InfoHnd/Info/Prev");
		Example.Shell.Execute("click Prev");
		Assert.Equal(2, Shown());
		Example.Shell.Execute("click Next");
		Assert.Equal(0, Shown());
		Example.Shell.Execute("click Return");
		Assert.False(hnd.m_goInfo.activeInHierarchy);
		// Reopening after Return starts at page 0 again, not at the last page shown.
		hnd.show();
		Assert.Equal(0, Shown());
	}

	// A game's grid holds one line over its three cells, as its init() lays it out.
	class OneLineGrid : iG_ShowResultGridHnd
	{
		/// <summary>
		/// The line's frames and symbols are the very lists the test fills, so those fields must
		/// already be assigned when init runs.
		/// </summary>
		protected override void init()
		{
			m_vecLineGrid = new List<lineGrid> { new lineGrid { m_vecMainFaceIndex = new List<int> { 0, 1, 2 }, m_vecFrame = m_vecEffectFrame, m_vecSymbol = m_vecResultSymbol } };
		}
	}

	[Fact]
	public void ResultGridFramesTheWinningCellsAndShowsTheirSymbolsStillOrAnimated()
	{
		Host.BeginScene();
		var atlas = Atlas("a2_1", "a2_2", "a2_3", "s0", "s1", "s2");
		var grid = Child(null, "Grid").AddComponent<OneLineGrid>();
		grid.m_vecEffectFrame = new List<ParticleAnimationEffect>();
		grid.m_vecResultSymbol = new List<iG_UIResultSymbolHnd>();
		for (int i = 0; i < 3; i++)
		{
			var frame = Child(grid.gameObject, "Frame" + i).AddComponent<ParticleAnimationEffect>();
			frame.EffectAnimation = frame.gameObject.AddComponent<Animation>();
			grid.m_vecEffectFrame.Add(frame);
			var cell = Child(grid.gameObject, "Symbol" + i);
			// The cell animates with an empty prefix and starts disabled, so the symbol handler
			// decides whether it plays.
			Animated(cell, atlas, "", false).enabled = false;
			var symbol = cell.AddComponent<iG_UIResultSymbolHnd>();
			// Listed out of ID order: the symbol is found by its ID.
			symbol.m_vecResSymbolInfo = new List<iG_UIResultSymbolHnd.resultSymbolInfo>
			{
				new iG_UIResultSymbolHnd.resultSymbolInfo { ID = 1, SpriteName = "s1" },
				new iG_UIResultSymbolHnd.resultSymbolInfo { ID = 0, SpriteName = "s0" },
				new iG_UIResultSymbolHnd.resultSymbolInfo { ID = 2, isAnimation = true, SpriteName = "s2", AnimNamePreFix = "a2_" },
			};
			grid.m_vecResultSymbol.Add(symbol);
		}
		Host.EndScene();
		Host.Step();

		// Cells flagged 1, 1, 0 win. Cell 0 shows ID 2 (animated), cell 1 shows ID 1 (still "s1"),
		// and cell 2 stays hidden even though it lists ID 0.
		grid.showLineGrid(0, new List<byte> { 1, 1, 0 }, new List<int> { 2, 1, 0 }, true);
		Assert.Equal(new[] { true, true, false }, grid.m_vecEffectFrame.Select(f => f.gameObject.activeSelf && f.EffectAnimation.isPlaying));
		Assert.Equal(new[] { true, true, false }, grid.m_vecResultSymbol.Select(s => s.gameObject.activeSelf));
		UISprite animated = grid.m_vecResultSymbol[0].GetComponent<UISprite>();
		Assert.Equal("s1", grid.m_vecResultSymbol[1].GetComponent<UISprite>().spriteName);
		// The animated cell runs a2_1 through a2_3 and then settles on its still sprite s2.
		Assert.Equal(new[] { "a2_1", "a2_2", "a2_3", "s2" }, Frames(animated, 1f));

		// clear hides every frame and symbol, whether or not it was lit.
		grid.clear();
		Assert.All(grid.m_vecEffectFrame, f => Assert.False(f.gameObject.activeSelf));
		Assert.All(grid.m_vecResultSymbol, s => Assert.False(s.gameObject.activeSelf));
	}
}
