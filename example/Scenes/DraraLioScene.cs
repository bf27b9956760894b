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

			GameObject root = Make("DraraLio", null);
			MG_GameApp app = root.AddComponent<MG_GameApp>();
			Sound sound = root.AddComponent<Sound>();
			foreach (FieldInfo f in typeof(Sound).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
				f.SetValue(sound, new AudioClip { name = f.Name });

			UIAtlas symbols = Atlas("SymbolAtlas", Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME.Concat(new[] { "flash" })
				.Concat(new[] { "fakeSpin_", "feature1_01_", "feature1_02_", "feature2_1_", "feature2_2_", "free girl", "free man" }.SelectMany(Seq)));
			UIAtlas[] bonus = new[] { "BonusGame_", "b1_", "b2_", "b3_" }.Select(p => Atlas(p + "Atlas", Seq(p))).ToArray();

			// The cells, row by row: cell id = row*5 + column.
			GameObject slots = Make("Slots", root);
			app.m_slotMgt = slots.AddComponent<SlotMgt>();
			SlotCtl[] cells = new SlotCtl[15];
			for (int i = 0; i < 15; i++)
			{
				GameObject cell = Make("Slot" + i, slots);
				cell.transform.localPosition = new Vector3(i % 5 * 150, -i / 5 * 150, 0);
				SlotCtl ctl = cells[i] = cell.AddComponent<SlotCtl>();
				GameObject panel = Make("SpinPanel", cell);
				Set(ctl, "m_spinPanel", panel);
				Set(ctl, "m_slotSymbols", Enumerable.Range(0, 3).Select(k => Sprite(Make("Symbol" + k, panel), symbols, "sym_cherry").gameObject).ToArray());
				Set(ctl, "m_fakeSpinSprite", Sprite(Make("FakeSpin", cell), symbols, "fakeSpin_0"));
				Set(ctl, "m_flashSprite", Sprite(Make("Flash", cell), symbols, "flash"));
				Set(ctl, "m_bonusAnimationSprite", Sprite(Make("Bonus", cell), bonus[0], "BonusGame_0"));
				Set(ctl, "m_bonusAnimationAtlas", bonus);
				foreach (string f in new[] { "Feature1Left", "Feature1Right", "Feature2Left", "Feature2Right", "FreeLeft", "FreeRight" })
					Set(ctl, "m_" + char.ToLower(f[0]) + f.Substring(1) + "AnimationSprite", Sprite(Make(f, cell), symbols, ""));
			}
			Set(app.m_slotMgt, "m_slots", cells);

			// Near-win frames: the pulse sprite, and beside it the play2 animation over an atlas of its own.
			UIAtlas listen = Atlas("ListenAtlas", Seq("listen_"));
			GameObject listenRoot = Make("Listen", root);
			app.m_listenModel = listenRoot.AddComponent<ListenModel>();
			Set(app.m_listenModel, "m_frames", Enumerable.Range(0, 15).Select(i =>
			{
				GameObject go = Make("Listen" + i, listenRoot);
				Sprite(go, listen, "listen_frame");
				ListenFrame frame = go.AddComponent<ListenFrame>();
				Set(frame, "m_play2Sprite", Sprite(Make("Listen" + i + "Play2", listenRoot), listen, "listen_0"));
				return frame;
			}).ToArray());

			// Lines, bulbs (Bulb1-Bulb9), win frames and feature-win labels.
			app.m_lines = Enumerable.Range(0, 9).Select(i =>
			{
				GameObject go = Make("Line" + i, root, false);
				Sprite(go, symbols, "line_" + i);
				return go.AddComponent<LineCtl>();
			}).ToArray();
			UIAtlas bulbs = Atlas("BulbAtlas", Enumerable.Range(1, 9).SelectMany(i => Enumerable.Range(0, 3).Select(k => "number_" + i + "_" + k)));
			app.m_bulbs = Enumerable.Range(1, 9).Select(i =>
			{
				GameObject go = Make("Bulb" + i, root);
				Sprite(go, bulbs, "number_" + i + "_0");
				return go.AddComponent<BulbCtl>();
			}).ToArray();
			UIAtlas frames = Atlas("FrameAtlas", Seq("frame_"));
			app.m_frames = Enumerable.Range(0, 15).Select(i =>
			{
				GameObject go = Make("Frame" + i, root);
				Sprite(go, frames, "frame_0");
				return go.AddComponent<FrameCtl>();
			}).ToArray();
			app.m_featureWinCtl = Enumerable.Range(0, 15).Select(i =>
			{
				GameObject go = Make("FeatureWin" + i, root);
				go.AddComponent<UILabel>();
				return go.AddComponent<FeatureWinCtl>();
			}).ToArray();

			// The JP board and the JP win.
			UIAtlas jp = Atlas("JPAtlas", Seq("jpwin_").Concat(Seq("jpEffect_")).Concat(new[] { "jp_board", "jp_win" }));
			GameObject board = Make("JPBoard", root);
			app.m_jpBoard = board.AddComponent<JPBoard>();
			app.m_jpBoard.m_bg = Sprite(Make("Bg", board), jp, "jp_board");
			app.m_jpBoard.m_bgAnimaSrc = Sprite(Make("BgAnima", board, false), jp, "jpwin_0");
			app.m_jpBoard.m_fire = Sprite(Make("Fire", board, false), jp, "jpEffect_0");
			app.m_jpBoard.m_value = Make("Value", board).AddComponent<UILabel>();
			GameObject jpWin = Make("JPWin", root);
			app.m_jpWin = jpWin.AddComponent<JPWin>();
			GameObject jpPanel = Make("Panel", jpWin);
			Set(app.m_jpWin, "m_src", Sprite(jpPanel, jp, "jp_win"));
			Set(app.m_jpWin, "m_win", Make("Win", jpPanel).AddComponent<UILabel>());
			Set(app.m_jpWin, "m_boardWin", Make("BoardWin", jpPanel).AddComponent<UILabel>());
			Set(app.m_jpWin, "m_initHideObjects", new[] { jpPanel });

			// The transition: the curtain, the free-game and bonus titles, the black fade.
			UIAtlas trans = Atlas("TransAtlas", Seq("cloth_").Concat(new[] { "free_title", "bonus_title", "black" }));
			GameObject transRoot = Make("TransStage", root);
			app.m_transStage = transRoot.AddComponent<TransStage>();
			GameObject cloth = Make("Cloth", transRoot, false);
			Sprite(cloth, trans, "cloth_0");
			MGSpriteAnimationEx clothAnim = cloth.AddComponent<MGSpriteAnimationEx>();
			Set(clothAnim, "m_prefix", "cloth_");
			Set(app.m_transStage, "m_src", transRoot);
			Set(app.m_transStage, "m_clothAnimation", clothAnim);
			Set(app.m_transStage, "m_freeGame", Titles(transRoot, trans, "FreeTitle", "free_title"));
			Set(app.m_transStage, "m_bonusGame", Titles(transRoot, trans, "BonusTitle", "bonus_title"));
			Set(app.m_transStage, "m_blackTrans", Sprite(Make("Black", transRoot, false), trans, "black"));

			// The info page (found by name) and the button bar.
			UIAtlas ui = Atlas("UIAtlas", new[] { "info_page", "btn_close", "btn_spin", "btn_stop", "btn_bet", "btn_info" });
			GameObject info = Make("Panel180_Info", root);
			Sprite(info, ui, "info_page");
			GameObject close = Make("BtnClose", info);
			Sprite(close, ui, "btn_close");
			GameObject bar = Make("BtnBar", root);
			app.btnBarCtl = bar.AddComponent<BtnBarCtl>();
			Set(app.btnBarCtl, "m_infoCloseBtn", close);
			foreach (string b in new[] { "Spin", "Stop", "Bet", "Info" })
			{
				GameObject go = Make("Btn" + b, bar);
				Sprite(go, ui, "btn_" + b.ToLower());
				Set(app.btnBarCtl, "m_" + b.ToLower() + "Btn", go);
			}
			foreach (string l in new[] { "Money", "Bet", "Win", "Free" })
				Set(app.btnBarCtl, "m_" + l.ToLower(), Make(l, bar).AddComponent<UILabel>());
		}

		static GameObject Make(string name, GameObject parent, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.SetActive(active);
			return go;
		}

		static UISprite Sprite(GameObject go, UIAtlas atlas, string name)
		{
			UISprite sp = go.AddComponent<UISprite>();
			sp.atlas = atlas;
			sp.spriteName = name;
			return sp;
		}

		static UIAtlas Atlas(string name, System.Collections.Generic.IEnumerable<string> sprites)
		{
			UIAtlas atlas = new GameObject(name).AddComponent<UIAtlas>();
			atlas.spriteList.AddRange(sprites.Select(s => new UISpriteData { name = s }));
			return atlas;
		}

		static System.Collections.Generic.IEnumerable<string> Seq(string prefix)
		{
			return Enumerable.Range(0, Frames).Select(i => prefix + i);
		}

		static GoAdaptorEx[] Titles(GameObject parent, UIAtlas atlas, string name, string sprite)
		{
			return Enumerable.Range(0, 2).Select(i =>
			{
				GameObject go = Make(name + i, parent, false);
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
