// The Laura scene (game 3215) against its server stand-in: five reels with a strip each, the suspense frames, the
// dinosaur's bombs and screen shake, the line highlight, the hit boxes, the line numbers, the wild, free and
// jackpot animations and the x2 marks, with the shared bars. Buttons to click: SpinBtn, StopBtn, PlusBtn, MinusBtn,
// AutoBtn, AutoSpinBtn, HomeBtn, InfoBtn. Cells are named by their index, row by row (Cell7: middle row, reel 3).
using System.Linq;
using UnityEngine;

namespace Example
{
	public class LauraScene : Scene
	{
		public override void Build()
		{
			ClientNetwork.CreateInstance(new LauraServer());
			SlotBars.Sound();

			var res = new GameObject("Laura").AddComponent<Laura_GlobalResource>();
			Transform root = res.transform;
			res.TopBar = SlotBars.TopBar();
			res.SlotBar = SlotBars.SlotBar(LauraServer.LINE_NUM);
			res.SndMgr = Clips(Add<Laura_SoundMgr>("Sound", root));

			var reels = Add<Laura_WheelScrollMgr>("Reels", root);
			res.SpinReelCtrl = reels;
			reels.Shake = reels.gameObject.AddComponent<Laura_Shake>();
			reels.WheelScroll = Enumerable.Range(0, 5).Select(r =>
			{
				var reel = Add<Laura_WheelScroll>("Reel" + r, reels.transform);
				// Slot 0 is the bottom row.
				reel.ctrlRealSprite = Enumerable.Range(0, 3).Select(s => Sprite("Cell" + ((2 - s) * 5 + r), reel.transform, "symbol_2")).ToArray();
				Transform fake = Go("Fake", reel.transform).transform;
				reel.ctrlFakeSprite = Enumerable.Range(0, 4).Select(s => Sprite("Fake" + s, fake, "symbol_2")).ToArray();
				fake.gameObject.SetActive(false);
				return reel;
			}).ToArray();
			reels.box = Enumerable.Range(2, 3).Select(r => Sprite("Suspense" + r, reels.transform, "suspense_frame", false).gameObject).ToArray();
			UISprite[] cells = Enumerable.Range(0, 15).Select(i => reels.WheelScroll[i % 5].ctrlRealSprite[2 - i / 5]).ToArray();

			// The overlays start on the bomb atlas, whose frames all belong to the bomb (an empty prefix).
			UIAtlas bomb = Atlas("BombAtlas", Frames("bomb_", 6));
			reels.Animate = Add<Laura_SymbolAnimation>("SymbolAni", root);
			reels.Animate.Atlas = new[] { Atlas("SymbolAtlas", Frames("wild_", 4).Concat(Frames("free_0", 4)).ToArray()), bomb,
				Atlas("JackpotAtlas", Frames("Jackpot_S_word_A_", 8).Concat(Frames("Jackpot_S_word_B_", 4)).ToArray()) };
			reels.Animate.Animation = Cells("Ani", reels.Animate.transform, bomb, "", 16, false);
			reels.Animate.Sprite = reels.Animate.Animation.Select(a => a.GetComponent<UISprite>()).ToArray();
			reels.BombBox = Add<Laura_BombHitBox>("BombBox", root);
			foreach (int i in Enumerable.Range(0, 15)) Sprite("BombBox" + i, reels.BombBox.transform, "bomb_box", false);

			res.SymbolDarkMgr = Add<Laura_SetSymbolDark>("SymbolDark", root);
			res.SymbolDarkMgr.ctrlReelScript = cells;
			res.HitBox = Add<Laura_HitBoxShow>("HitBox", root);
			res.HitBox.boxAnimation = Cells("Hit", res.HitBox.transform, Atlas("HitAtlas", Frames("HitWin_Line_", 3).Concat(new[] { "HitWin_Free" }).ToArray()), "HitWin_Line_", 8, true);
			res.HitBox.boxSprite = res.HitBox.boxAnimation.Select(a => a.GetComponent<UISprite>()).ToArray();
			res.LineNumberMgr = Add<Laura_LineNumberShow>("LineNumber", root);
			foreach (int k in Enumerable.Range(1, 15)) Sprite("Line" + k, res.LineNumberMgr.transform, "line_" + k, false);
			res.WildX2Mgr = Add<Laura_WildX2>("WildX2", root);
			res.WildX2Mgr.X2 = Enumerable.Range(0, 15).Select(i =>
			{
				GameObject x2 = Go("X2_" + i, res.WildX2Mgr.transform);
				Sprite("On", x2.transform, "x2_on", false);
				Sprite("Off", x2.transform, "x2_off", false);
				return x2;
			}).ToArray();

			res.MainGameMgr = Add<Laura_MainGame>("MainGame", root);
			res.MainGameMgr.m_Info = Sprite("Info", root, "info_page", false).gameObject;
			res.MainGameMgr.m_lblFreeCount = Add<UILabel>("FreeCount", root);
		}

		static string[] Frames(string prefix, int n)
		{
			return Enumerable.Range(1, n).Select(k => prefix + k.ToString("00")).ToArray();
		}

		// 15 animated overlays, one a cell, hidden until shown.
		static iG_UISpriteAnimation[] Cells(string name, Transform parent, UIAtlas atlas, string prefix, int fps, bool loop)
		{
			return Enumerable.Range(0, 15).Select(i =>
			{
				var ani = Anim(name + i, parent, atlas, "", prefix, false);
				ani.m_FPS = fps;
				ani.m_Loop = loop;
				return ani;
			}).ToArray();
		}
	}
}
