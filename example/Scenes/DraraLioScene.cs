// The draralio theme: DraraLio's 5x3 slot, each of its 15 cells a reel of its own, against its server stand-in
// (stubs/Servers/DraraLioServer.cs) on the ClientNetwork stand-in. The scene: the app root with the sounds, the
// 15 cells, the near-win frames, 9 lines with their number bulbs, the win frames and feature-win labels, the JP
// board and JP win, the transition, the info page and the button bar (BtnSpin, BtnStop, BtnBet, BtnInfo; the
// page's BtnClose). Art is placeholder: each atlas holds the sprite names that the code asks for.
using System.Linq;
using System.Reflection;
using DraraLio;
using UnityEngine;

namespace Example
{
	public class DraraLioScene : Scene
	{
		// Frames in each animation's atlas (placeholder art).
		const int Frames = 4;

		public override void Build()
		{
			ClientNetwork.CreateInstance(new DraraLioServer());
			new GameObject("SoundManager").AddComponent<igamingslib.SoundManager>();

			GameObject root = Go("DraraLio");
			MG_GameApp app = root.AddComponent<MG_GameApp>();
			Clips(root.AddComponent<Sound>());

			UIAtlas symbols = Atlas("SymbolAtlas", Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME.Concat(new[] { "flash" })
				.Concat(new[] { "fakeSpin_", "feature1_01_", "feature1_02_", "feature2_1_", "feature2_2_", "free girl", "free man" }.SelectMany(p => Seq(p, Frames))));
			UIAtlas[] bonus = new[] { "BonusGame_", "b1_", "b2_", "b3_" }.Select(p => Atlas(p + "Atlas", Seq(p, Frames))).ToArray();

			// The cells, row by row: cell id = row*5 + column.
			GameObject slots = Go("Slots", root);
			app.m_slotMgt = slots.AddComponent<SlotMgt>();
			SlotCtl[] cells = new SlotCtl[15];
			for (int i = 0; i < 15; i++)
			{
				GameObject cell = Go("Slot" + i, slots);
				cell.transform.localPosition = new Vector3(i % 5 * 150, -i / 5 * 150, 0);
				SlotCtl ctl = cells[i] = cell.AddComponent<SlotCtl>();
				GameObject panel = Go("SpinPanel", cell);
				Set(ctl, "m_spinPanel", panel);
				Set(ctl, "m_slotSymbols", Enumerable.Range(0, 3).Select(k => Sprite(Go("Symbol" + k, panel), symbols, "sym_cherry").gameObject).ToArray());
				Set(ctl, "m_fakeSpinSprite", Sprite(Go("FakeSpin", cell), symbols, "fakeSpin_0"));
				Set(ctl, "m_flashSprite", Sprite(Go("Flash", cell), symbols, "flash"));
				Set(ctl, "m_bonusAnimationSprite", Sprite(Go("Bonus", cell), bonus[0], "BonusGame_0"));
				Set(ctl, "m_bonusAnimationAtlas", bonus);
				foreach (string f in new[] { "Feature1Left", "Feature1Right", "Feature2Left", "Feature2Right", "FreeLeft", "FreeRight" })
					Set(ctl, "m_" + char.ToLower(f[0]) + f.Substring(1) + "AnimationSprite", Sprite(Go(f, cell), symbols, ""));
			}
			Set(app.m_slotMgt, "m_slots", cells);

			// Near-win frames: the pulse sprite, and beside it the play2 animation over an atlas of its own.
			UIAtlas listen = Atlas("ListenAtlas", Seq("listen_", Frames));
			GameObject listenRoot = Go("Listen", root);
			app.m_listenModel = listenRoot.AddComponent<ListenModel>();
			Set(app.m_listenModel, "m_frames", Enumerable.Range(0, 15).Select(i =>
			{
				GameObject go = Go("Listen" + i, listenRoot);
				Sprite(go, listen, "listen_frame");
				ListenFrame frame = go.AddComponent<ListenFrame>();
				Set(frame, "m_play2Sprite", Sprite(Go("Listen" + i + "Play2", listenRoot), listen, "listen_0"));
				return frame;
			}).ToArray());

			// Lines, bulbs (Bulb1-Bulb9), win frames and feature-win labels.
			app.m_lines = Enumerable.Range(0, 9).Select(i =>
			{
				GameObject go = Go("Line" + i, root, false);
				Sprite(go, symbols, "line_" + i);
				return go.AddComponent<LineCtl>();
			}).ToArray();
			UIAtlas bulbs = Atlas("BulbAtlas", Enumerable.Range(1, 9).SelectMany(i => Enumerable.Range(0, 3).Select(k => "number_" + i + "_" + k)));
			app.m_bulbs = Enumerable.Range(1, 9).Select(i =>
			{
				GameObject go = Go("Bulb" + i, root);
				Sprite(go, bulbs, "number_" + i + "_0");
				return go.AddComponent<BulbCtl>();
			}).ToArray();
			UIAtlas frames = Atlas("FrameAtlas", Seq("frame_", Frames));
			app.m_frames = Enumerable.Range(0, 15).Select(i =>
			{
				GameObject go = Go("Frame" + i, root);
				Sprite(go, frames, "frame_0");
				return go.AddComponent<FrameCtl>();
			}).ToArray();
			app.m_featureWinCtl = Enumerable.Range(0, 15).Select(i =>
			{
				GameObject go = Go("FeatureWin" + i, root);
				go.AddComponent<UILabel>();
				return go.AddComponent<FeatureWinCtl>();
			}).ToArray();

			// The JP board and the JP win.
			UIAtlas jp = Atlas("JPAtlas", Seq("jpwin_", Frames).Concat(Seq("jpEffect_", Frames)).Concat(new[] { "jp_board", "jp_win" }));
			GameObject board = Go("JPBoard", root);
			app.m_jpBoard = board.AddComponent<JPBoard>();
			app.m_jpBoard.m_bg = Sprite(Go("Bg", board), jp, "jp_board");
			app.m_jpBoard.m_bgAnimaSrc = Sprite(Go("BgAnima", board, false), jp, "jpwin_0");
			app.m_jpBoard.m_fire = Sprite(Go("Fire", board, false), jp, "jpEffect_0");
			app.m_jpBoard.m_value = Go("Value", board).AddComponent<UILabel>();
			GameObject jpWin = Go("JPWin", root);
			app.m_jpWin = jpWin.AddComponent<JPWin>();
			GameObject jpPanel = Go("Panel", jpWin);
			Set(app.m_jpWin, "m_src", Sprite(jpPanel, jp, "jp_win"));
			Set(app.m_jpWin, "m_win", Go("Win", jpPanel).AddComponent<UILabel>());
			Set(app.m_jpWin, "m_boardWin", Go("BoardWin", jpPanel).AddComponent<UILabel>());
			Set(app.m_jpWin, "m_initHideObjects", new[] { jpPanel });

			// The transition: the curtain, the free-game and bonus titles, the black fade.
			UIAtlas trans = Atlas("TransAtlas", Seq("cloth_", Frames).Concat(new[] { "free_title", "bonus_title", "black" }));
			GameObject transRoot = Go("TransStage", root);
			app.m_transStage = transRoot.AddComponent<TransStage>();
			GameObject cloth = Go("Cloth", transRoot, false);
			Sprite(cloth, trans, "cloth_0");
			MGSpriteAnimationEx clothAnim = cloth.AddComponent<MGSpriteAnimationEx>();
			Set(clothAnim, "m_prefix", "cloth_");
			Set(app.m_transStage, "m_src", transRoot);
			Set(app.m_transStage, "m_clothAnimation", clothAnim);
			Set(app.m_transStage, "m_freeGame", Titles(transRoot, trans, "FreeTitle", "free_title"));
			Set(app.m_transStage, "m_bonusGame", Titles(transRoot, trans, "BonusTitle", "bonus_title"));
			Set(app.m_transStage, "m_blackTrans", Sprite(Go("Black", transRoot, false), trans, "black"));

			// The info page (found by name) and the button bar.
			UIAtlas ui = Atlas("UIAtlas", new[] { "info_page", "btn_close", "btn_spin", "btn_stop", "btn_bet", "btn_info" });
			GameObject info = Go("Panel180_Info", root);
			Sprite(info, ui, "info_page");
			GameObject close = Go("BtnClose", info);
			Sprite(close, ui, "btn_close");
			GameObject bar = Go("BtnBar", root);
			app.btnBarCtl = bar.AddComponent<BtnBarCtl>();
			Set(app.btnBarCtl, "m_infoCloseBtn", close);
			foreach (string b in new[] { "Spin", "Stop", "Bet", "Info" })
			{
				GameObject go = Go("Btn" + b, bar);
				Sprite(go, ui, "btn_" + b.ToLower());
				Set(app.btnBarCtl, "m_" + b.ToLower() + "Btn", go);
			}
			foreach (string l in new[] { "Money", "Bet", "Win", "Free" })
				Set(app.btnBarCtl, "m_" + l.ToLower(), Go(l, bar).AddComponent<UILabel>());
		}

		static GoAdaptorEx[] Titles(GameObject parent, UIAtlas atlas, string name, string sprite)
		{
			return Enumerable.Range(0, 2).Select(i =>
			{
				GameObject go = Go(name + i, parent, false);
				Sprite(go, atlas, sprite);
				return go.AddComponent<GoAdaptorEx>();
			}).ToArray();
		}

		// A private Inspector field, set as the scene file would.
		static void Set(object component, string field, object value)
		{
			component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
		}
	}
}
