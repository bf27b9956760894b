// The AmazonStar theme's scene: the game manager and its wheels, scatter wheels, sun overlay, transition banner,
// big win and the Sun Temple's three levels, with the shared bars, all joined to the game-3204 server stand-in.
// Atlases hold the frames that AmazonStar_Define's sequences name (blank art).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AmazonStar;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the AmazonStar scene in code and keeps Manager and Server public. Build creates the
	/// server and the network instance, then a root holding the game manager and the global
	/// resource, whose atlases are built from AmazonStar_Define's sequences. Build then calls the
	/// helpers for the wheels, scatter wheels, banner, big win and Sun Temple. Each helper reads
	/// Manager and leaves its group inactive once its children exist. The order matters:
	/// ScatterWheels finds the object that Wheels made by name, and SunTemple reads a bonus atlas
	/// through Manager.GlobalResource. Small helpers at the end add sprites, tweens, animations and
	/// frame names.
	/// </summary>
	public class AmazonStarScene : Scene
	{
		public AmazonStar_GameManager Manager;
		public AmazonStarServer Server;

		public override void Build()
		{
			// The same server object that is kept in Server is handed to the network instance.
			Server = new AmazonStarServer();
			ClientNetwork.CreateInstance(Server);
			new GameObject("ScreenSleepCtrl").AddComponent<iG_ScreenSleepCtrl>();
			SlotBars.Sound();
			SlotBars.MessageBox();

			GameObject root = Go("AmazonStar");
			// The local Add<T>(GameObject) overload puts the component on an existing object.
			Manager = Add<AmazonStar_GameManager>(Go("GameManager", root));
			AmazonStar_GlobalResource res = Add<AmazonStar_GlobalResource>(Go("GlobalResource", root));
			Manager.GlobalResource = res;
			res.TopBar = SlotBars.TopBar();
			res.SlotBar = SlotBars.SlotBar(AmazonStarServer.LINES);
			res.SoundManager = Sounds(Go("SoundMgr", root));
			// The atlas count comes from the enum's max value, one atlas per index below it.
			res.m_atlasOfSymbol = Atlases(root, "SymbolAtlas", AmazonStar_Define.SlotGame_SymbolAnime, (int)AmazonStar_Define.SlotGameAtlasIndex.DEFAULT_MAX);
			res.m_atlasOfBounsGame = Atlases(root, "BonusAtlas", AmazonStar_Define.BounsGame_SymbolAnime, (int)AmazonStar_Define.BounsGameAtlasIndex.BOUNS_GAME_ATLAS_MAX);
			// Added to bonus atlas 0 on top of the frames its sequences give.
			res.m_atlasOfBounsGame[0].spriteList.Add(new UISpriteData { name = "TotemBroke" });
			// "circle_" and the other prefixes end in no digit, so Frames gives three-digit
			// numbers: circle_000 to circle_007. Distinct drops any repeats.
			UIAtlas effects = Atlas("EffectAtlas", new[] { "circle_", "gate01_", "gate02_", "bigSun_" }.SelectMany(p => Frames(p, 0, 7)).Distinct(), root.transform);

			GameObject main = Go("MainGame", root);
			Manager.m_mainGameRoot = main;
			Manager.m_MainGameBG = Sprite("MainGameBG", main, "MainGameBG").gameObject;
			Manager.m_FreeGameBG = Sprite("FreeGameBG", main, "FreeGameBG").gameObject;
			Manager.m_tweenAlphaOfFreeGameBG = Tween<TweenAlpha>(Manager.m_FreeGameBG, 0.5f);
			Manager.m_NumberOfFreeGame = Label("FreeGameCount", Manager.m_FreeGameBG);
			// Counts fade from 0 to 1 in half a second.
			Manager.m_tweenAlphaOfNumberOfFreeGame = Fade(Manager.m_NumberOfFreeGame.gameObject, 0.5f, 0f, 1f);
			// Hidden only after its label and tweens are in place.
			Manager.m_FreeGameBG.SetActive(false);
			Manager.wheelsControl = Wheels(main, effects);
			// ScatterWheels looks up "Wheels" under main, so it must run after Wheels.
			Manager.scatterWheelsControl = ScatterWheels(main, effects);

			Manager.transformEffectControl = Banner(root, res);
			Manager.m_BigWinControl = BigWin(root, res);
			Manager.m_InfoPage = Sprite("InfoPage", root, "InfoPage").gameObject;
			Manager.m_InfoPage.SetActive(false);
			// The mask fades the other way, from 1 to 0.
			Manager.m_blackMask = Fade(Sprite("BlackMask", root, "BlackMask").gameObject, 0.5f, 1f, 0f);
			// Runs last, after res and the bonus atlases are set, since it reads bonus atlas 2.
			Manager.bounsManager = SunTemple(root, effects);
		}

		// The seven wheels (0-5 around, 6 the centre), their lines, circle effects, line particle and sun overlay.
		AmazonStar_WheelsControl Wheels(GameObject main, UIAtlas effects)
		{
			GameObject go = Go("Wheels", main);
			AmazonStar_WheelsControl wheels = Add<AmazonStar_WheelsControl>(go);
			wheels.m_GameManager = Manager;
			wheels.m_wheels = new GameObject[7];
			wheels.m_SymbolEffectGameObj = new GameObject[7];
			for (int i = 0; i < 7; i++)
			{
				AmazonStar_SymbolControl symbol = Animated<AmazonStar_SymbolControl>("Wheel" + i, go);
				symbol.wheelsControl = wheels;
				// Only wheel 6, the centre one, is marked last.
				symbol.isLastWheel = i == 6;
				// Run times grow by 2 per wheel: wheel 0 gets 4 and wheel 6 gets 16.
				symbol.m_iRunTimeBeforeStop = 4 + 2 * i;
				// The background starts with no sprite name and hidden.
				symbol.m_spriteOfBG = Sprite("Wheel" + i + "BG", go, "");
				symbol.m_spriteOfBG.gameObject.SetActive(false);
				wheels.m_wheels[i] = symbol.gameObject;
				wheels.m_SymbolEffectGameObj[i] = Effect("Circle" + i, go, effects, "circle_");
			}
			// Range(1, 9) runs from 1 to 9, giving Line1 to Line9 with sprites line1 to line9, all
			// then hidden.
			wheels.m_Line = Enumerable.Range(1, 9).Select(n => Sprite("Line" + n, go, "line" + n).gameObject).ToArray();
			foreach (GameObject line in wheels.m_Line) line.SetActive(false);
			wheels.m_gLineEffPartice = Go("LineParticle", go);
			Tween<TweenPosition>(wheels.m_gLineEffPartice, 0.25f);
			wheels.m_ParticleSystem = Add<ParticleSystem>(Go("Particle", wheels.m_gLineEffPartice));
			wheels.m_ParticleSystemWhite = Add<ParticleSystem>(Go("ParticleWhite", wheels.m_gLineEffPartice));
			wheels.m_gLineEffPartice.SetActive(false);

			AmazonStar_SunSymbolAnimeControl sun = Animated<AmazonStar_SunSymbolAnimeControl>("SunOverlay", go);
			sun.wheelsControl = wheels;
			sun.m_bgOfWild = Sprite("WildBG", go, "wildBG").gameObject;
			sun.m_bgOfWild.SetActive(false);
			// Take(6) gives color tweens only to the six outer wheels, leaving the centre out, and
			// each fades toward gray.
			sun.m_WheelsTweenColor = wheels.m_wheels.Take(6).Select(w => Tween<TweenColor>(w, 0.5f)).ToArray();
			foreach (TweenColor tc in sun.m_WheelsTweenColor) tc.to = Color.gray;
			sun.gameObject.SetActive(false);
			wheels.m_SunSymbolAnimeControl = sun;
			return wheels;
		}

		// The three scatter wheels that slide in over the main wheels.
		AmazonStar_ScatterWheelsControl ScatterWheels(GameObject main, UIAtlas effects)
		{
			AmazonStar_ScatterWheelsControl scatter = Add<AmazonStar_ScatterWheelsControl>(Go("Scatter", main));
			scatter.m_GameManager = Manager;
			scatter.m_delayOfScatterIn = 0.5f;
			// Find depends on the name "Wheels" given in Wheels; if the object is not found the
			// call fails. The tween moves the main wheels to y = -60.
			scatter.m_tweenPosOfAllMainGame = Tween<TweenPosition>(main.transform.Find("Wheels").gameObject, 0.5f);
			scatter.m_tweenPosOfAllMainGame.to = new Vector3(0, -60, 0);
			scatter.m_Group = Go("ScatterGroup", scatter.gameObject);
			GameObject wheelsGo = Go("ScatterWheels", scatter.m_Group);
			scatter.m_whellsTweenPosition = Tween<TweenPosition>(wheelsGo, 0.5f);
			scatter.m_wheelsTweenScale = Tween<TweenScale>(wheelsGo, 0.5f);
			scatter.m_wheels = new GameObject[3];
			scatter.m_SymbolEffectGameObj = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				AmazonStar_ScatterSymbolControl symbol = Animated<AmazonStar_ScatterSymbolControl>("ScatterWheel" + i, wheelsGo);
				symbol.wheelsControl = scatter;
				symbol.isLastWheel = i == 2;
				// Scatter run times grow by 3: 4, 7 and 10.
				symbol.m_iRunTimeBeforeStop = 4 + 3 * i;
				scatter.m_wheels[i] = symbol.gameObject;
				scatter.m_SymbolEffectGameObj[i] = Effect("ScatterGlow" + i, wheelsGo, effects, "circle_");
			}
			scatter.m_Group.SetActive(false);
			return scatter;
		}

		// The "Free Games" / "Bonus" banner in two parts.
		AmazonStar_TransformEffectControl Banner(GameObject root, AmazonStar_GlobalResource res)
		{
			AmazonStar_TransformEffectControl banner = Add<AmazonStar_TransformEffectControl>(Go("TransformEffect", root));
			banner.m_GameManager = Manager;
			banner.m_GlobalResource = res;
			banner.delayTimeForIn = 0.5f;
			banner.m_Group = Go("Banner", banner.gameObject);
			banner.m_tpUpPart = Tween<TweenPosition>(Go("UpPart", banner.m_Group), 0.5f);
			banner.m_tpDownPart = Tween<TweenPosition>(Go("DownPart", banner.m_Group), 0.5f);
			banner.m_FreeUpPart = Sprite("FreeGamesUp", banner.m_tpUpPart.gameObject, "FreeGamesUp").gameObject;
			banner.m_BounsUpPart = Sprite("BonusUp", banner.m_tpUpPart.gameObject, "BonusUp").gameObject;
			banner.m_FreeDownPart = Sprite("FreeGamesDown", banner.m_tpDownPart.gameObject, "FreeGamesDown").gameObject;
			banner.m_BounsDownPart = Sprite("BonusDown", banner.m_tpDownPart.gameObject, "BonusDown").gameObject;
			// All four parts start hidden, and the group, with its mask, is hidden below.
			foreach (GameObject part in new[] { banner.m_FreeUpPart, banner.m_BounsUpPart, banner.m_FreeDownPart, banner.m_BounsDownPart }) part.SetActive(false);
			banner.m_colliderOfMask = Add<BoxCollider2D>(Go("BannerMask", banner.m_Group));
			// The mask's collider starts disabled.
			banner.m_colliderOfMask.enabled = false;
			banner.m_Group.SetActive(false);
			return banner;
		}

		AmazonStar_BigWinControl BigWin(GameObject root, AmazonStar_GlobalResource res)
		{
			AmazonStar_BigWinControl bigWin = Add<AmazonStar_BigWinControl>(Go("BigWin", root));
			bigWin.m_GlobalResource = res;
			bigWin.m_Group = Go("BigWinGroup", bigWin.gameObject);
			bigWin.m_YouWin = Sprite("YouWin", bigWin.m_Group, "YouWin").gameObject;
			bigWin.m_BigWin = Sprite("BigWinBanner", bigWin.m_Group, "BigWin").gameObject;
			bigWin.m_MegaWin = Sprite("MegaWin", bigWin.m_Group, "MegaWin").gameObject;
			bigWin.m_labelOfWin = Label("BigWinNumber", bigWin.m_Group);
			bigWin.m_Group.SetActive(false);
			return bigWin;
		}

		// The Sun Temple: level 1's four totems, level 2's four statues, level 3's two statues and gold reward.
		AmazonStar_BounsManager SunTemple(GameObject root, UIAtlas effects)
		{
			GameObject go = Go("SunTemple", root);
			AmazonStar_BounsManager temple = Add<AmazonStar_BounsManager>(go);
			temple.m_GameManager = Manager;
			temple.m_gObjLabelOfThisWin = Label("ThisWin", go).gameObject;
			Fade(temple.m_gObjLabelOfThisWin, 0.5f, 0f, 1f);
			// The win label's position tween heads to y = -300, alongside the fade set just above.
			Tween<TweenPosition>(temple.m_gObjLabelOfThisWin, 0.5f).to = new Vector3(0, -300, 0);

			AmazonStar_Bouns01_GameControl lv1 = Level<AmazonStar_Bouns01_GameControl>("Level1", temple);
			lv1.m_bouns01_TotamControls = new AmazonStar_Bouns01_TotamControl[4];
			lv1.m_KeyObj = new GameObject[4];
			lv1.m_RubyObj = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// Totem i, key i and ruby i share an index. Pick wires the totem's click to
				// OnSymbolClick(i).
				AmazonStar_Bouns01_TotamControl totem = Pick<AmazonStar_Bouns01_TotamControl>("Totem" + i, lv1, i);
				totem.m_bouns01_GameControl = lv1;
				lv1.m_bouns01_TotamControls[i] = totem;
				lv1.m_KeyObj[i] = Hidden("Sprite_Key" + i, lv1.gameObject, "key");
				lv1.m_RubyObj[i] = Hidden("Ruby" + i, lv1.gameObject, "ruby");
			}
			lv1.m_GateAnime = Gate(lv1.gameObject, effects, "gate01_");

			AmazonStar_Bouns02_GameControl lv2 = Level<AmazonStar_Bouns02_GameControl>("Level2", temple);
			lv2.m_bouns02_StatueControls = new AmazonStar_Bouns02_StatueControl[4];
			for (int i = 0; i < 4; i++)
			{
				AmazonStar_Bouns02_StatueControl statue = Pick<AmazonStar_Bouns02_StatueControl>("Statue" + i, lv2, i);
				statue.m_bouns02_GameControl = lv2;
				// Finds the UIButton that Pick added to the statue.
				statue.m_Button = statue.GetComponent<UIButton>();
				lv2.m_bouns02_StatueControls[i] = statue;
			}
			lv2.m_KeyObj = Hidden("Key2", lv2.gameObject, "key");
			lv2.m_GateAnime = Gate(lv2.gameObject, effects, "gate02_");

			AmazonStar_Bouns03_GameControl lv3 = Level<AmazonStar_Bouns03_GameControl>("Level3", temple);
			lv3.m_bouns03_StatueControls = new AmazonStar_Bouns03_StatueControl[2];
			for (int i = 0; i < 2; i++)
			{
				AmazonStar_Bouns03_StatueControl statue = Pick<AmazonStar_Bouns03_StatueControl>("GoldStatue" + i, lv3, i);
				statue.m_bouns03_GameControl = lv3;
				statue.m_Button = statue.GetComponent<UIButton>();
				lv3.m_bouns03_StatueControls[i] = statue;
			}
			lv3.m_KeyObj = Hidden("Key3", lv3.gameObject, "key");
			AmazonStar_Bouns03_RewardEffectControl reward = Add<AmazonStar_Bouns03_RewardEffectControl>(Go("Reward", lv3.gameObject));
			reward.m_bouns03_GameControl = lv3;
			lv3.m_bouns03_RewardEffectControl = reward;
			// bigSun_000 is the first frame that Frames("bigSun_", 0, 7) put into the effects
			// atlas.
			reward.m_bigSun = Hidden("BigSun", reward.gameObject, "bigSun_000");
			Animator(reward.m_bigSun, effects, "bigSun_", false);
			reward.m_smallSun = Enumerable.Range(0, 3).Select(i => Hidden("SmallSun" + i, reward.gameObject, "smallSun")).ToArray();
			reward.m_goldFlow = Sprite("GoldFlow", reward.gameObject, "").gameObject;
			// The gold flow plays from bonus atlas 2, not from the effects atlas.
			Animator(reward.m_goldFlow, Manager.GlobalResource.m_atlasOfBounsGame[2], "GoldFlow_", false);
			reward.m_goldMountain = Sprite("GoldMountain", reward.gameObject, "goldMountain").gameObject;
			// The mountain's tween starts from y = -400.
			Tween<TweenPosition>(reward.m_goldMountain, 1f).from = new Vector3(0, -400, 0);

			// The levels are stored in order 1, 2, 3, at indices 0 to 2.
			temple.m_bounsLvControl = new AmazonStar_Bouns_GameControlTemplate[] { lv1, lv2, lv3 };
			// The whole temple starts hidden, and each level is hidden as well.
			go.SetActive(false);
			return temple;
		}

		/// <summary>
		/// Each level gets its own UIPanel and a half-second alpha tween, then starts inactive.
		/// </summary>
		T Level<T>(string name, AmazonStar_BounsManager temple) where T : AmazonStar_Bouns_GameControlTemplate
		{
			GameObject go = Go(name, temple.gameObject);
			Add<UIPanel>(go);
			Tween<TweenAlpha>(go, 0.5f);
			T level = Add<T>(go);
			level.m_bounsManager = temple;
			go.SetActive(false);
			return level;
		}

		// A pickable symbol: its button calls the level's OnSymbolClick with its index, as the scene's NGUI event.
		T Pick<T>(string name, AmazonStar_Bouns_GameControlTemplate level, int index) where T : AmazonStar_Bouns_SymbolControlTemplate
		{
			T symbol = Animated<T>(name, level.gameObject);
			symbol.m_spriteAnimeTool = symbol.GetComponent<AmazonStar_UISpriteAnimation>();
			// index is a parameter of this call, so each lambda keeps its own value. A lambda
			// inside the caller's for loop that used i directly would share one variable across
			// the loop.
			EventDelegate.Add(Add<UIButton>(symbol.gameObject).onClick, () => level.OnSymbolClick(index));
			return symbol;
		}

		AmazonStar_UISpriteAnimation Gate(GameObject level, UIAtlas effects, string prefix)
		{
			// The gate starts on frame 000 of its prefix, for example gate01_000.
			GameObject go = Sprite("Gate", level, prefix + "000").gameObject;
			return Animator(go, effects, prefix, false);
		}

		AmazonStar_UISpriteAnimation Animator(GameObject go, UIAtlas atlas, string prefix, bool loop)
		{
			// Swaps the atlas of the sprite already on go, so the object must already carry a
			// UISprite.
			go.GetComponent<UISprite>().atlas = atlas;
			AmazonStar_UISpriteAnimation anime = Add<AmazonStar_UISpriteAnimation>(go);
			anime.m_Prefix = prefix;
			anime.m_Loop = loop;
			return anime;
		}

		// A sprite that fades in from nothing.
		GameObject Hidden(string name, GameObject parent, string sprite)
		{
			UISprite sp = Sprite(name, parent, sprite);
			// Alpha starts at 0 so the sprite is invisible until the fade from 0 to 1 plays.
			sp.alpha = 0f;
			Fade(sp.gameObject, 0.5f, 0f, 1f);
			return sp.gameObject;
		}

		// A circle or glow effect played by the shared sprite animation.
		GameObject Effect(string name, GameObject parent, UIAtlas atlas, string prefix)
		{
			// Uses Scene's shared Anim, starting on frame 000 and inactive.
			return Anim(name, parent.transform, atlas, prefix + "000", prefix, false).gameObject;
		}

		// An object with a sprite, the theme's sprite animation and the given control on it.
		T Animated<T>(string name, GameObject parent) where T : MonoBehaviour
		{
			UISprite sp = Sprite(name, parent, "");
			// The sprite animation is added before T, so Pick can find it with GetComponent.
			Add<AmazonStar_UISpriteAnimation>(sp.gameObject);
			return Add<T>(sp.gameObject);
		}

		// Every AudioClip slot of the sound manager gets a silent clip named after it (arrays: three).
		static AmazonStar_SoundMgr Sounds(GameObject go)
		{
			AmazonStar_SoundMgr sounds = Add<AmazonStar_SoundMgr>(go);
			foreach (FieldInfo f in typeof(AmazonStar_SoundMgr).GetFields())
			{
				// Plain clip fields get one named clip. Clip arrays get three clips named after
				// the field plus 0, 1 and 2.
				if (f.FieldType == typeof(AudioClip))
					f.SetValue(sounds, new AudioClip { name = f.Name });
				else if (f.FieldType == typeof(AudioClip[]))
					f.SetValue(sounds, Enumerable.Range(0, 3).Select(i => new AudioClip { name = f.Name + i }).ToArray());
			}
			return sounds;
		}

		// One atlas per index, holding the frames of each sequence that uses it.
		static UIAtlas[] Atlases(GameObject root, string name, AmazonStar_AnimeInfo[] animes, int count)
		{
			// For each index, the atlas takes the sequences whose atlas index matches. Frames
			// always start at 0, and Math.Max takes the larger bound, so bounds 3 and 9 give
			// frames 0 to 9. An index with no sequences gets an empty atlas.
			return Enumerable.Range(0, count).Select(i => Atlas(name + i,
				animes.Where(a => a.m_indexOfAtlasOfAnime == i).SelectMany(a => Frames(a.m_strOfAnimePrefix, 0, Math.Max(a.m_intOfMinOfAnimeFrame, a.m_intOfMaxOfAnimeFrame))).Distinct(), root.transform)).ToArray();
		}

		// Frame names: the prefix and the frame number, three digits in all with the prefix's own trailing digits.
		static IEnumerable<string> Frames(string prefix, int first, int last)
		{
			// Digits make up three together with the prefix's trailing digits, but never fewer
			// than one. "gate01_" ends in "_", so it gets 3 digits and gate01_005; "x1" gets 2,
			// giving x105; "x12" gets 1, giving x125.
			int digits = Math.Max(1, 3 - (prefix.Length - prefix.TrimEnd("0123456789".ToCharArray()).Length));
			return Enumerable.Range(first, last - first + 1).Select(n => prefix + n.ToString(new string('0', digits)));
		}

		/// <summary>
		/// An overload of Scene.Add that adds to an existing object instead of making a new one.
		/// </summary>
		static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

		static TweenAlpha Fade(GameObject go, float duration, float from, float to)
		{
			TweenAlpha tween = Tween<TweenAlpha>(go, duration);
			tween.from = from;
			tween.to = to;
			return tween;
		}
	}
}
