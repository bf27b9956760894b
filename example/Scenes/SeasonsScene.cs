// The seasons theme: SeasonsGreetings' 5x3 slot, each of its 15 cells spinning on its own (columns 0, 2 and 4
// with the fake spin, 1 and 3 with the real, scrolling one), against its server stand-in
// (stubs/Servers/SeasonsGreetingsServer.cs) on the ClientNetwork stand-in. The scene: the app root with the
// sounds, the cells, the near-win rings (Panel150_ListenFrame/f0-f4, one a column), 9 lines with their number
// bulbs (Bulb1-Bulb9, Left and Right), a win frame on each cell, the help page (Panel180_Info with CloseBtn),
// and the shared bars. Art is placeholder: each atlas holds the sprite names that the code asks for.
using System.Linq;
using SeasonsGreetings;
using UnityEngine;

namespace Example
{
	public class SeasonsScene : Scene
	{
		const int Frames = 4;
		const float Cell = 150;

		public override void Build()
		{
			ClientNetwork.CreateInstance(new SeasonsGreetingsServer());
			SlotBars.Sound();

			GameObject root = Go("SeasonsGreetings");
			SG_GameApp app = root.AddComponent<SG_GameApp>();
			Clips(root.AddComponent<Sound>());

			string[] symbolNames = Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME;
			UIAtlas symbols = Atlas("SymbolAtlas", symbolNames.Concat(symbolNames.SelectMany(s => Seq(s + "_", Frames))).Concat(Seq("fakeSpin_", Frames)).Concat(new[] { "dark" }));

			// The cells, row by row: cell = row * 5 + column; the middle of three symbols shows.
			GameObject slots = Go("Slots", root);
			app.m_slots = Enumerable.Range(0, 15).Select(i =>
			{
				GameObject cell = Go("Slot" + i, slots);
				cell.transform.localPosition = new Vector3(i % 5 * Cell, -i / 5 * Cell, 0);
				SlotCtl ctl = cell.AddComponent<SlotCtl>();
				ctl.m_beRealSpin = i % 5 % 2 == 1;
				ctl.m_spinPanel = Go("SpinPanel", cell);
				ctl.m_slotSymbols = Enumerable.Range(0, 3).Select(k =>
				{
					GameObject symbol = Sprite(Go("Symbol" + k, ctl.m_spinPanel), symbols, symbolNames[0]).gameObject;
					symbol.transform.localPosition = new Vector3(0, (1 - k) * Cell, 0);
					return symbol;
				}).ToArray();
				if (!ctl.m_beRealSpin) ctl.m_fakeSpin = Sprite(Go("FakeSpin", cell), symbols, "fakeSpin_0").gameObject;
				ctl.m_dark = Sprite(Go("Dark", cell), symbols, "dark").gameObject;
				ctl.m_effect = Sprite(Go("Effect", cell), symbols, symbolNames[0] + "_0").gameObject;
				return ctl;
			}).ToArray();

			// The near-win rings, found by name, one over each column.
			UIAtlas ui = Atlas("UIAtlas", new[] { "ring", "info_page", "btn_close" }
				.Concat(Enumerable.Range(1, 9).Select(i => "line_" + i))
				.Concat(Enumerable.Range(1, 9).SelectMany(i => Enumerable.Range(0, 3).Select(k => "number_" + i + "_" + k))));
			GameObject rings = Go("Panel150_ListenFrame", root);
			for (int c = 0; c < 5; c++)
				Sprite(Go("f" + c, rings), ui, "ring").transform.localPosition = new Vector3(c * Cell, -Cell, 0);

			// Lines, bulbs and win frames.
			GameObject lines = Go("Lines", root);
			app.m_lines = Enumerable.Range(1, 9).Select(i => Sprite(Go("Line" + i, lines), ui, "line_" + i).gameObject.AddComponent<LineCtrl>()).ToArray();
			GameObject bulbs = Go("Bulbs", root);
			app.m_bulbs = Enumerable.Range(1, 9).Select(i =>
			{
				GameObject bulb = Go("Bulb" + i, bulbs);
				Sprite(Go("Left", bulb), ui, "number_" + i + "_0");
				Sprite(Go("Right", bulb), ui, "number_" + i + "_0");
				return bulb.AddComponent<BulbCtl>();
			}).ToArray();
			UIAtlas frames = Atlas("FrameAtlas", Seq("frame_", Frames));
			GameObject frameRoot = Go("Frames", root);
			app.m_frames = Enumerable.Range(0, 15).Select(i => Sprite(Go("Frame" + i, frameRoot), frames, "frame_0").gameObject.AddComponent<FrameCtl>()).ToArray();

			// The help page, found by name, and the bars.
			GameObject info = Sprite(Go("Panel180_Info", root), ui, "info_page").gameObject;
			app.m_infoCloseBtn = Sprite(Go("CloseBtn", info), ui, "btn_close").gameObject;
			app.btnBarCtl = root.AddComponent<BtnBarCtl>();
			app.btnBarCtl.m_topBar = SlotBars.TopBar();
			app.btnBarCtl.m_slotBar = SlotBars.SlotBar(SG_GameApp.LINE_COUNT);
			app.btnBarCtl.m_win = app.btnBarCtl.m_slotBar.m_lblWin.gameObject.AddComponent<IG_NumberAnimation>();
		}

	}
}
