// The components theme: one of each stand-alone component (an FS reel, the FS big-win number, a symbol effect
// group, a particle effect, the agreement page) set up as its Inspector fields say, and the calls that a game's
// code would make to set them going. The player's inputs are clicks: SpinButton (fake spin), RealSpinButton,
// StopButton (direct stop) and the agreement's Confirm; the other runs play once on their own after load.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	public class ComponentsScene : Scene
	{
		// Invented set-up: sprite names, the reel's number and panel height, and the game's timings.
		const int ReelNumber = 2, ViewHeight = 130;
		const float ResultDelay = 0.5f;     // a spin's result comes this long after it starts, as from a server
		const int AutoStopFrames = 30, RealSpinSpeed = 30;
		static readonly string[] Blur = { "blur_0", "blur_1", "blur_2", "blur_3" };
		static readonly string[] Normal = Enumerable.Range(0, 9).Select(i => "sym_" + i).Concat(new[] { "sym_9_reel" + ReelNumber, "sym_10" }).ToArray();
		static readonly string[] Scroll = Enumerable.Range(0, 9).Select(i => "sym_" + i).Concat(Enumerable.Range(0, 5).Select(r => "sym_9_reel" + r)).Concat(new[] { "sym_10" }).ToArray();
		static readonly string[] Hit = Normal.Select(n => n + "_hit").ToArray();
		static readonly string[] Elements = { "earth", "fire", "water", "wood", "gold" };

		public FS_BaseSingleReelCtrl Reel;
		public FS_BigWinNumberCtrl BigWin;
		public SymbolEffectGroupCtrlVersion00 EffectGroup;
		public ParticleAnimationEffect WinFrame;
		public GameObject AgreementPage;
		UIAtlas m_atlas;
		AudioClip m_stopSound, m_directStopSound;
		readonly List<KeyValuePair<float, Action>> m_timeline = new List<KeyValuePair<float, Action>>();
		int m_dealt, m_lastResult = 1, m_lastState;

		public override void Build()
		{
			m_atlas = new GameObject("ComponentsAtlas").AddComponent<UIAtlas>();
			m_stopSound = new AudioClip { name = "reel_stop" };
			m_directStopSound = new AudioClip { name = "reel_direct_stop" };
			SlotBars.Sound();

			// The reel: 5 cells in a clipped panel of one cell's height, the blur, dark mask, flash and effects.
			GameObject reel = Go("Reel");
			reel.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 100, ViewHeight);
			Reel = reel.AddComponent<FS_BaseSingleReelCtrl>();
			Reel.ctrlReelScript = Enumerable.Range(0, 5).Select(i => Sprite(Go("Cell" + i, reel), m_atlas, Normal[1])).ToArray();
			Reel.ctrlFakeSpinSprite = Sprite(Go("FakeSpin", reel, false), m_atlas, Blur[0]);
			Reel.ctrlDarkMaskSprite = Sprite(Go("DarkMask", reel, false), m_atlas, "dark_mask");
			Reel.ctrlFlashWhiteSprite = Tween<TweenAlpha>(Sprite(Go("FlashWhite", reel, false), m_atlas, "flash_white").gameObject, 0.3f);
			Reel.ctrlSymbolActiveWild = Animated(Go("Wild", reel, false), "wild_", true);
			var effects = Elements.Select(e => Animated(Go(char.ToUpper(e[0]) + e.Substring(1), reel, false), e + "_", true)).ToArray();
			Reel.ctrlSymbolActiveEarth = effects[0]; Reel.ctrlSymbolActiveFire = effects[1]; Reel.ctrlSymbolActiveWater = effects[2];
			Reel.ctrlSymbolActiveWood = effects[3]; Reel.ctrlSymbolActiveGold = effects[4];
			// The sprite-name lists and the reel number, as the game's code hands them in.
			Reel.setFakeSpinSpriteName(Blur);
			Reel.setAllSymbolSpriteName(Normal);
			Reel.setRealSpinSymbolSpriteName(Scroll);
			Reel.setAllHitSymbolSpriteName(Hit);
			Reel.setReelNumber(ReelNumber);
			foreach (string n in Blur.Concat(Scroll).Concat(Hit).Concat(new[] { "dark_mask", "flash_white", "bigwin_mark", "agreement_page", "btn_confirm", "btn_spin", "btn_stop" }))
				Frame(n);

			// The big-win number: the mark and the number label, each with its scale tween.
			GameObject bigWin = Go("BigWin");
			BigWin = bigWin.AddComponent<FS_BigWinNumberCtrl>();
			BigWin.m_WinMark = Sprite(Go("WinMark", bigWin), m_atlas, "bigwin_mark").gameObject;
			BigWin.m_BigNumber = Go("BigNumber", bigWin);
			BigWin.m_LableValue = BigWin.m_BigNumber.AddComponent<UILabel>();
			BigWin.m_WinMark_Scale_Script = Tween<TweenScale>(BigWin.m_WinMark, 0.3f);
			BigWin.m_BigNumber_Scale_Script = Tween<TweenScale>(BigWin.m_BigNumber, 0.3f);
			BigWin.m_WinMark_Scale_Script.from = BigWin.m_BigNumber_Scale_Script.from = new Vector3(0.5f, 0.5f, 1f);

			// The symbol effect group: three one-shot sprite animations.
			GameObject group = Go("SymbolEffects");
			EffectGroup = group.AddComponent<SymbolEffectGroupCtrlVersion00>();
			EffectGroup.goEffectGroupData = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject e = Animated(Go("Effect" + i, group, false), "effect" + i + "_", false).gameObject;
				e.AddComponent<SymbolEffectlVersion00>();
				return e;
			}).ToArray();

			// The particle effect: an animation of 1 s and two particle systems.
			GameObject frame = Go("WinFrame", active: false);
			Animation anim = frame.AddComponent<Animation>();
			anim.clip = new AnimationClip { name = "win_frame", length = 1f };
			WinFrame = frame.AddComponent<ParticleAnimationEffect>();
			WinFrame.EffectAnimation = anim;
			WinFrame.EffectParticleSystemList = new[] { "Sparks", "Stars" }.Select(n => Go(n, frame).AddComponent<ParticleSystem>()).ToArray();

			// The agreement page and its confirm button.
			GameObject page = AgreementPage = Go("AgreementPage");
			Sprite(page, m_atlas, "agreement_page");
			page.AddComponent<AgreementPageControl>();
			GameObject confirm = Go("Confirm", page);
			Sprite(confirm, m_atlas, "btn_confirm");
			confirm.AddComponent<BoxCollider>();
			AgreementConfirmBtn btn = confirm.AddComponent<AgreementConfirmBtn>();
			btn.m_agreementPage = page;
			btn.m_clicked_sound = new AudioClip { name = "click" };

			// The player's buttons, as an FS game's code would answer them.
			Button("SpinButton", "btn_spin", () => Spin(false));
			Button("RealSpinButton", "btn_spin", () => Spin(true));
			Button("StopButton", "btn_stop", () => { Say("Reel: direct stop"); Reel.setFakeSpinDirectStop(); });

			Runs();
			Host.FrameEnded += OnFrame;
		}

		// The runs that play on their own: the reel's effects, the big win, the symbol effects, the particle effect.
		void Runs()
		{
			At(0f, () => Reel.DirectShowNormalSymbol(m_lastResult));
			At(0.5f, () => { Reel.setFlashWhiteSprite(); Say("Reel: flash white"); });
			At(1f, () => { Reel.setSymbolDarkColor(true); Say("Reel: dark on"); });
			At(1.5f, () => { Reel.setSymbolDarkColor(false); Say("Reel: dark off"); });
			At(2f, () => { Reel.setWildSymbolEftShowActive(true); Say("Reel: wild on"); });
			At(2.5f, () => { Reel.setWildSymbolEftShowActive(false); Say("Reel: wild off"); });
			At(3f, () => { Reel.setBonusSymbolEftShowActive(true); Say("Reel: bonus effect finished " + Reel.getBonusSymbolEftFinish()); });
			for (int e = 0; e < Elements.Length; e++)
			{
				int id = e;
				At(3f + 0.4f * e, () => { Reel.setElementSymbolEftShowActive(true, id); Say("Reel: " + Elements[id] + " on"); });
				At(3.2f + 0.4f * e, () => { Reel.setElementSymbolEftShowActive(false, id); Say("Reel: " + Elements[id] + " off"); });
			}
			At(5f, () => { Reel.setNormalSymbolToHitSymbolSpriteName(); Say("Reel: hit " + Centre); });
			At(5.5f, () => { Reel.setHitSymbolToNormalSymbolSpriteName(); Say("Reel: normal " + Centre); });

			At(0.5f, () =>
			{
				BigWin.setBigNumActive(true, 8888, () => { Say("BigWin: callback"); BigWin.setBigNumActive(false); });
				Say("BigWin: showing " + BigWin.m_LableValue.text);
			});
			At(0.5f, () => ShowEffect(1));
			At(1.5f, () => ShowEffect(2));
			At(0.5f, () => { WinFrame.Play(); Say("WinFrame: " + Playing); });
			At(1.5f, () => { WinFrame.Stop(); Say("WinFrame: " + Playing); });
		}

		void ShowEffect(int i)
		{
			EffectGroup.HideAllEffectSprite();
			EffectGroup.setEffectDisplay(i);
			Say("SymbolEffects: effect " + i + " playing " + EffectGroup.goEffectGroupData[i].GetComponent<SymbolEffectlVersion00>().IsPlaying());
		}

		string Centre { get { return Reel.ctrlReelScript[2].spriteName; } }
		string Playing
		{
			get
			{
				return (WinFrame.gameObject.activeSelf ? "shown" : "hidden") + ", animation " + (WinFrame.EffectAnimation.isPlaying ? "playing" : "stopped") +
					(WinFrame.gameObject.activeSelf && WinFrame.EffectParticleSystemList.All(p => p.isPlaying) ? ", particles playing" : "");
			}
		}

		void Spin(bool real)
		{
			if (Reel.getSpinState() != 0) return;     // the spin buttons are off while the reel turns
			if (real) Reel.startRealSpinSpin(0, m_lastResult, RealSpinSpeed);
			else Reel.startFakeSpin(0);
			int result = m_dealt > 0 ? m_dealt : UnityEngine.Random.Range(1, Normal.Length);
			m_dealt = 0;
			Say("Reel: " + (real ? "real" : "fake") + " spin");
			At(Time.time + ResultDelay, () =>
			{
				if (real) Reel.setRealSpinResultSymbol(result, AutoStopFrames);
				else Reel.setFakeSpinResultSymbol(result, AutoStopFrames);
				m_lastResult = result;
				Say("Reel: result " + result);
			});
		}

		// Each frame, as the game's controller: step the reel, play its stop cues, and run what is due.
		void OnFrame()
		{
			Reel.UpdateProcess();
			if (Reel.bIsFakeSpinStopReel()) { Say("Reel: stop cue"); GameEngine.Instance().PlaySound(m_stopSound); }
			if (Reel.bIsFakeSpinDirectStopReel()) { Say("Reel: direct stop cue"); GameEngine.Instance().PlaySound(m_directStopSound); }
			int state = Reel.getSpinState();
			if (state == 0 && m_lastState != 0) Say("Reel: stopped on " + Centre);
			m_lastState = state;
			foreach (var due in m_timeline.Where(a => a.Key <= Time.time + 0.001f).ToList())
			{
				m_timeline.Remove(due);
				due.Value();
			}
		}

		// deal <symbol>: the next spin's result (1-10).
		public override bool Command(string verb, string[] args)
		{
			if (verb != "deal") return false;
			m_dealt = int.Parse(args[0]);
			return true;
		}

		void At(float time, Action act) { m_timeline.Add(new KeyValuePair<float, Action>(time, act)); }
		static void Say(string text) { Console.WriteLine(text); }

		void Frame(string name) { m_atlas.spriteList.Add(new UISpriteData { name = name }); }

		// A sprite animation of 6 frames at 12 fps, looping or once.
		UISpriteAnimation Animated(GameObject go, string prefix, bool loop)
		{
			for (int i = 0; i < 6; i++) Frame(prefix + i);
			Sprite(go, m_atlas, prefix + 0);
			UISpriteAnimation a = go.AddComponent<UISpriteAnimation>();
			a.namePrefix = prefix;
			a.framesPerSecond = 12;
			a.loop = loop;
			return a;
		}

		void Button(string name, string sprite, Action onClick)
		{
			GameObject go = Go(name);
			Sprite(go, m_atlas, sprite);
			go.AddComponent<BoxCollider>();
			UIEventListener.Get(go).onClick = g => onClick();
		}
	}
}
