// The Aladdin scene (game 3207) against its server stand-in: the reels, the winning lines, the banners, the wild
// feature, the feature and the free game, with the shared bars. Buttons to click: SpinBtn, StopBtn, PlusBtn,
// MinusBtn, AutoBtn, AutoSpinBtn, HomeBtn, InfoBtn, InfoPic (closes the info), ConfirmBtn (the message box).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the Aladdin scene in code. Build first fills m_atlas with the genie frames and four
	/// names per symbol, because ShowResult and Cells read it. It then puts Aladdin_GlobalResource
	/// on an "Aladdin" root and adds every manager as a child, each getting its sprites and labels.
	/// Most overlays start hidden. Command adds one console verb that preloads an unfinished free
	/// game on the server.
	/// </summary>
	public class AladdinScene : Scene
	{
		/// <summary>
		/// Symbols are numbered 0 to 10. Each adds four atlas names, so the atlas holds 3 + 11 × 4
		/// = 47 sprites.
		/// </summary>
		const int SYMBOLS = 11;
		/// <summary>
		/// Must be set, as Build does first, before Cells or ShowResult run.
		/// </summary>
		UIAtlas m_atlas;

		public override void Build()
		{
			ClientNetwork.CreateInstance(new AladdinServer());
			SlotBars.Sound();
			SlotBars.MessageBox();
			new GameObject("ScreenSleep").AddComponent<iG_ScreenSleepCtrl>();
			var names = new List<string> { "genie_01", "genie_02", "genie_03" };
			for (int s = 0; s < SYMBOLS; s++)
				names.AddRange(new[] { "symbol_" + s, "ani_" + s + "_01", "ani_" + s + "_02", "ani_" + s + "_03" });
			m_atlas = Atlas("AladdinAtlas", names);

			var res = new GameObject("Aladdin").AddComponent<Aladdin_GlobalResource>();
			Transform root = res.transform;
			res.TopBar = SlotBars.TopBar();
			// The 20 matches the 20 lines and the 20 number marks built below.
			res.SlotBar = SlotBars.SlotBar(20);
			res.SoundMgr = Clips(Add<Laura_SoundMgr>("Sound", root));

			res.ChangeStageMgr = Add<Aladdin_ChangeStage>("Stage", root);
			res.ChangeStageMgr.m_goMainStage = Sprite("MainStage", root, "main_bg").gameObject;
			res.ChangeStageMgr.m_goFreeStage = Sprite("FreeStage", root, "free_bg", false).gameObject;
			res.FGEffect = Add<Aladdin_FGEffect>("FGEffect", root);

			res.SpinReelCtrl = Add<Aladdin_WheelSrcollMgr>("Reels", root);
			// Five reels of three cells each make the 15 cells that Cells and ShowResult's frames
			// follow.
			res.SpinReelCtrl.WheelScroll = Enumerable.Range(0, 5).Select(r =>
			{
				var reel = Add<Aladdin_WheelScroll>("Reel" + r, res.SpinReelCtrl.transform);
				reel.ctrlRealSprite = Enumerable.Range(0, 3).Select(row => Sprite("Cell" + row, reel.transform, "symbol_1")).ToArray();
				return reel;
			}).ToArray();
			res.ShowResultMgr = ShowResult(root);
			res.SymbolAnimationMgr = Add<Aladdin_SymbolAnimation>("SymbolAni", root);
			// The symbol animations loop and the genie animations do not. Both start hidden and on
			// frame "01" of their prefix.
			res.SymbolAnimationMgr.Animation = Cells("SymbolAni", res.SymbolAnimationMgr.transform, "ani_1_", true);
			res.FeatureWildMgr = Add<Aladdin_FeatureWild>("FeatureWild", root);
			res.FeatureWildMgr.Animation = Cells("Genie", res.FeatureWildMgr.transform, "genie_", false);
			res.NumMarkMgr = Add<Aladdin_NumMark>("NumMark", root);
			// Range(1, 20) runs from 1 to 20, giving Mark1 to Mark20 with sprites mark_1 to
			// mark_20.
			res.NumMarkMgr.m_Marks = Enumerable.Range(1, 20).Select(k => Sprite("Mark" + k, res.NumMarkMgr.transform, "mark_" + k)).ToArray();

			res.YouWinHnd = Add<Aladdin_YouWinHnd>("Banners", root);
			res.YouWinHnd.m_goYouWin = Sprite("YouWin", res.YouWinHnd.transform, "you_win", false).gameObject;
			res.YouWinHnd.m_lblYouWin = Label("YouWinLabel", res.YouWinHnd.m_goYouWin.transform);
			res.YouWinHnd.m_goBigWin = Sprite("BigWin", res.YouWinHnd.transform, "big_win", false).gameObject;
			res.YouWinHnd.m_lblBigWin = Label("BigWinLabel", res.YouWinHnd.m_goBigWin.transform);
			res.FeatureMgr = Add<Aladdin_Feature>("Feature", root);
			res.FeatureMgr.m_goFeature = Sprite("Carpet", res.FeatureMgr.transform, "magic_carpet", false).gameObject;
			res.FeatureMgr.m_lblWin = Label("FeatureWin", res.FeatureMgr.m_goFeature.transform);

			res.FreeGameMgr = Add<Aladdin_FreeGame>("FreeGame", root);
			res.FreeGameMgr.m_goFreeGame = Sprite("FreeBoard", res.FreeGameMgr.transform, "free_board", false).gameObject;
			res.FreeGameMgr.m_lblFreeCount = Label("FreeCount", res.FreeGameMgr.m_goFreeGame.transform);
			res.FreeGameMgr.m_lblFreeWin = Label("FreeWin", res.FreeGameMgr.m_goFreeGame.transform);
			res.FGAnimationMgr = Add<Aladdin_FGAnimation>("FGAnimation", root);
			res.FGAnimationMgr.m_goStart = Sprite("FreeStart", res.FGAnimationMgr.transform, "free_start", false).gameObject;
			res.FGAnimationMgr.m_lblStart = Label("FreeStartCount", res.FGAnimationMgr.m_goStart.transform);
			res.FGAnimationMgr.m_goEnd = Sprite("FreeEnd", res.FGAnimationMgr.transform, "free_end", false).gameObject;
			res.FGAnimationMgr.m_lblEnd = Label("FreeEndWin", res.FGAnimationMgr.m_goEnd.transform);
			res.FreeGameAgainMgr = Add<Aladdin_FreeAgainAni>("FreeAgainAni", root);
			res.FreeGameAgainMgr.m_goAgain = Sprite("FreeAgain", res.FreeGameAgainMgr.transform, "free_again", false).gameObject;
			res.FreeGameAgainMgr.m_lblAdded = Label("FreeAgainCount", res.FreeGameAgainMgr.m_goAgain.transform);

			res.MainGameMgr = Add<Aladdin_MainGame>("MainGame", root);
			res.MainGameMgr.m_Info = Sprite("Info", root, "info_page", false).gameObject;
			// The close sprite is a child of the hidden info page and holds a reference to that
			// page.
			var close = Sprite("InfoPic", res.MainGameMgr.m_Info.transform, "info_close").gameObject.AddComponent<Aladdin_InfoBtm>();
			close.m_Info = res.MainGameMgr.m_Info;
		}

		// "unfinished F B W": the server holds a free game left by an earlier session (F games left at line bet B,
		// W won so far), which no click gives; it resumes at the next join (type it first, or before "reconnect").
		public override bool Command(string verb, string[] args)
		{
			// Returns false for any other verb.
			if (verb != "unfinished")
				return false;
			// Every argument must parse as an int, since int.Parse throws otherwise, and three are
			// read. For example, "unfinished 5 10 0" calls Unfinished(5, 10, 0).
			int[] n = args.Select(int.Parse).ToArray();
			((AladdinServer)ClientNetwork.Instance.Server).Unfinished(n[0], n[1], n[2]);
			return true;
		}

		// The 15 winning-cell frames and result symbols, and the 20 lines.
		Aladdin_ShowResultMgr ShowResult(Transform parent)
		{
			var show = Add<Aladdin_ShowResultMgr>("ShowResult", parent);
			Transform go = show.transform;
			show.m_vecEffectFrame = Enumerable.Range(0, 15).Select(i =>
			{
				// Each frame is made inactive with its Animation and win_frame sprite already on
				// it.
				var frame = Add<ParticleAnimationEffect>("Frame" + i, go);
				frame.EffectAnimation = frame.gameObject.AddComponent<Animation>();
				frame.gameObject.AddComponent<UISprite>().spriteName = "win_frame";
				frame.gameObject.SetActive(false);
				return frame;
			}).ToList();
			// One list, shared by all 15 result handlers. For s = 3 the entry names symbol_3 and
			// the prefix ani_3_.
			var info = Enumerable.Range(0, SYMBOLS).Select(s => new iG_UIResultSymbolHnd.resultSymbolInfo { ID = s, isAnimation = true, SpriteName = "symbol_" + s, AnimNamePreFix = "ani_" + s + "_" }).ToList();
			// Passing active = true leaves the result symbols visible. They do not loop.
			show.m_vecResultSymbol = Cells("Result", go, "ani_1_", false, true).Select(ani =>
			{
				var sym = ani.gameObject.AddComponent<iG_UIResultSymbolHnd>();
				sym.m_vecResSymbolInfo = info;
				return sym;
			}).ToList();
			show.m_LineHnd = Add<iG_ShowLineHnd>("Lines", go);
			// Line1 to Line20, all hidden.
			show.m_LineHnd.m_vecGoLine = Enumerable.Range(1, 20).Select(k => Sprite("Line" + k, show.m_LineHnd.transform, "line_" + k, false).gameObject).ToList();
			return show;
		}

		// 15 animated overlays, one a cell, hidden unless asked.
		iG_UISpriteAnimation[] Cells(string name, Transform parent, string prefix, bool loop, bool active = false)
		{
			return Enumerable.Range(0, 15).Select(i =>
			{
				// Each overlay starts on prefix + "01", for example ani_1_01, and plays at 10
				// frames per second.
				var ani = Anim(name + i, parent, m_atlas, prefix + "01", prefix, active);
				ani.m_FPS = 10;
				ani.m_Loop = loop;
				return ani;
			}).ToArray();
		}
	}
}
