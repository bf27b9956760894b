// The Pirate scene (game 3120) against its server stand-in: five reels of four cells (the top one is the filler
// above the face), their bonus shines and anticipation frames, the 20 win lines with their icons, the win frames,
// plates and wild/bonus animations of the 15 cells, with the shared bars. Buttons to click: SpinBtn, StopBtn,
// StartBtn, TakeBtn, PlusBtn, MinusBtn, AutoBtn, AutoSpinBtn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	public class PirateScene : Scene
	{
		public override void Build()
		{
			ClientNetwork.CreateInstance(new PirateServer());
			SlotBars.Sound();
			SlotBars.MessageBox();
			var ui = new GameObject("UIMgr").AddComponent<Pirate_UIMgr>();
			ui.TopBar = SlotBars.TopBar();
			ui.SlotBar = SlotBars.SlotBar(20);
			ui.SndMgr = Sound();
			ui.m_vecReel = Enumerable.Range(0, 5).Select(Reel).ToList();
			ui.m_payline = Payline();
		}

		static Pirate_SoundMgr Sound()
		{
			var snd = Clips(new GameObject("PirateSound").AddComponent<Pirate_SoundMgr>());
			snd.SE_WIN_SYMBOL = Enumerable.Range(0, 14).Select(i => new AudioClip { name = "SE_WIN_SYMBOL_" + i }).ToArray();
			return snd;
		}

		static Pirate_ReelCrl Reel(int i)
		{
			var reel = new GameObject("Reel" + i).AddComponent<Pirate_ReelCrl>();
			reel.transform.localPosition = new Vector3(i * 150, 0, 0);
			reel.m_vecSptReel = Enumerable.Range(0, 4).Select(r => Sprite("Cell" + r, reel.transform, "symbol_1")).ToList();
			reel.m_vecTweenAlpha = Enumerable.Range(1, 3).Select(r => Sprite("Shine" + r, reel.transform, "bonus_shine").gameObject.AddComponent<TweenAlpha>()).ToList();
			reel.m_bonusFrames = Sprite("BonusFrame", reel.transform, "bonus_frame").gameObject;
			return reel;
		}

		static Pirate_PaylineCrl Payline()
		{
			var pay = new GameObject("Payline").AddComponent<Pirate_PaylineCrl>();
			Transform t = pay.transform;
			var atlas = Atlas("PirateAtlas", new[] { "wild_ani_", "bonus_ani_" }.SelectMany(p => Seq(p, 6)));
			pay.m_lines = Cells(20, i => Sprite("Line" + i, t, "line_" + i).gameObject);
			pay.m_icon_normal = Cells(20, i => Sprite("LineIcon" + i, t, "line_icon_" + i));
			pay.m_icon_win = Cells(20, i => Sprite("LineIconWin" + i, t, "line_icon_win_" + i).gameObject);
			pay.m_frames = Cells(15, i => Sprite("Frame" + i, t, "win_frame").gameObject);
			pay.m_plates = Cells(15, i => Sprite("Plate" + i, t, "symbol_1"));
			pay.m_wildAnim = Cells(15, i => Anim("WildAnim" + i, t, atlas, "wild_ani_0", "wild_ani_"));
			pay.m_bonusAnim = Cells(15, i => Anim("BonusAnim" + i, t, atlas, "bonus_ani_0", "bonus_ani_"));
			return pay;
		}

		static List<T> Cells<T>(int n, System.Func<int, T> make) { return Enumerable.Range(0, n).Select(make).ToList(); }
	}
}
