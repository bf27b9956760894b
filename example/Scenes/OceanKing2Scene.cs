// The OceanKing2 scene as Unity would load it: the UI root and camera, the game's managers, four forts, the target
// list, the stage and the notice, and the prefabs of the pools. The fish groups that ControlManager loads through
// Resources are built here from the line table (src/Resources/StreamingAssets/LineTable) and the groups below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the fish-shooting scene on one "Game" object that holds the managers, and keeps every
	/// prefab and atlas under an inactive holder. FishEditorScene calls Prefabs and UICamera from
	/// here to get the same fish groups and camera.
	/// </summary>
	public class OceanKing2Scene : Scene
	{
		// Group: name, loop count (0: no loop), loop interval, kind, lines
		static readonly (string name, int loop, int interval, DrawGizmos.eFishKind kind, string[] lines)[] Groups =
		{
			("G_Small", 13, 22, DrawGizmos.eFishKind.Normal, new[] { "L_Small_LR", "L_Small_RL" }),
			("G_Mixed", 8, 35, DrawGizmos.eFishKind.Flash_Fish, new[] { "L_Mid_Diag", "L_Fugu", "L_Flash" }),
			("G_Special", 4, 60, DrawGizmos.eFishKind.Wind_Fish, new[] { "L_Wind", "L_Big" }),
			("G_Dragon", 0, 0, DrawGizmos.eFishKind.Normal, new[] { "L_Dragon" }),
			("G_Bomb_Crab", 0, 0, DrawGizmos.eFishKind.Bomb_Crab, new[] { "L_Crab" }),
		};

		// Main group: name, fish count, fish types of the target list, groups with their delays
		static readonly (string name, int fish, int[] kinds, (string group, float delay)[] rows)[] MainGroups =
		{
			("M_Stage_A", 160, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 20, 21, 22, 23 },
				new[] { ("G_Small", 0f), ("G_Mixed", 5f), ("G_Dragon", 30f), ("G_Special", 60f), ("G_Dragon", 262f) }),
			("M_Stage_B", 150, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 20, 21, 22, 23 },
				new[] { ("G_Mixed", 0f), ("G_Special", 10f), ("G_Small", 20f), ("G_Dragon", 100f), ("G_Dragon", 262f) }),
			("M_Stage_C", 140, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 20, 21, 22, 23 },
				new[] { ("G_Special", 0f), ("G_Small", 3f), ("G_Mixed", 15f), ("G_Dragon", 262f) }),
			("M_Bomb_Crab", 1, new[] { 24 }, new[] { ("G_Bomb_Crab", 0f) }),
		};

		/// <summary>
		/// Fish types run from 0 to 24, and the pool's prefab list is indexed by type, so type 24
		/// (Crab) is the last entry. M_Bomb_Crab's target list holds only that type.
		/// </summary>
		const int FishTypes = 25;
		/// <summary>
		/// The fugu gets OK2_fishFuguHnd in FishPrefab, while every other type except the crab gets
		/// the plain OK2_fishHnd.
		/// </summary>
		const int Fugu = 10;
		const int Crab = 24;
		/// <summary>
		/// Eight dragons with ids 124 through 131; both their object names and their atlas names
		/// carry the id.
		/// </summary>
		const int DragonFirst = 124, Dragons = 8;

		/// <summary>
		/// Set by Prefabs. The three-argument Atlas overload parents every atlas here, so Prefabs
		/// has to run before any such Atlas call if the atlases are to sit in the inactive holder.
		/// </summary>
		static Transform s_prefabs;

		public override void Build()
		{
			// Comes first because it sets s_prefabs, which later Atlas calls need. It also
			// registers the fish groups before the ControlManager is added further down.
			Transform prefabs = Prefabs();
			Transform cam = UICamera();
			// These four containers are created under the camera and handed to the pool manager,
			// which holds the fish, bullets, scores and coins.
			Transform fishCntr = Obj("Fish", cam).transform, bulletCntr = Obj("Bullets", cam).transform;
			Transform scoreCntr = Obj("Scores", cam).transform, coinCntr = Obj("Coins", cam).transform;

			GameObject game = new GameObject("Game");
			var res = game.AddComponent<OK2_GlobalResource>();
			game.AddComponent<OK2_MainGame>();
			game.AddComponent<iG_ShakeEffect>();
			// The touch manager gets the camera that UICamera created, so it matches the UI root's
			// pixel scaling.
			game.AddComponent<OK2_TouchMgr>().m_Camera = cam.GetComponent<Camera>();
			res.PathMgr = game.AddComponent<ControlManager>();
			res.SndMgr = Clips(game.AddComponent<OK2_SoundMgr>());
			res.WinShowCtrl = game.AddComponent<OK2_winShowCtrl>();

			// The stage: background, foreground wave and logo
			var stage = game.AddComponent<OK2_ChgStgMgr>();
			res.ChgStgMgr = stage;
			stage.m_sptBg = Obj("BG", cam).AddComponent<UITexture>();
			// Six blank 1136 by 640 textures, named bg_0 to bg_5, for the stage to switch between.
			stage.m_arrBgImg = Enumerable.Range(0, 6).Select(i => (Texture)new Texture2D(1136, 640) { name = "bg_" + i }).ToArray();
			Transform fg = Obj("Fg", cam).transform;
			// The foreground wave loops over a 4-frame atlas at 8 fps.
			stage.m_aniFg = Anim(Obj("Wave", fg), Atlas("wave", "wave_", 4), 8, true);
			stage.m_sptLogo = Obj("Logo", fg).AddComponent<UITexture>();

			// The pools' prefabs
			var pool = game.AddComponent<OK2_PoolMgr>();
			pool.m_tfFishCntr = fishCntr; pool.m_tfBulletCntr = bulletCntr; pool.m_tfScoreCntr = scoreCntr; pool.m_tfCoinCntr = coinCntr;
			// Each entry's index is its fish type: t = 10 gives the fugu prefab and t = 24 the
			// crab.
			pool.m_vecFishPrefab = Enumerable.Range(0, FishTypes).Select(t => FishPrefab(prefabs, t).transform).ToList();
			// No default counts are given for fish; the single bullet prefab gets a default count
			// of 5.
			pool.m_vecFishDefNum = new List<int>();
			pool.m_vecBulletPrefab = new List<Transform> { BulletPrefab(prefabs) };
			pool.m_vecBulletDefNum = new List<int> { 5 };
			pool.m_ScorePrefab = ScorePrefab(prefabs);
			pool.m_CoinPrefab = Sprite(Obj("Coin", prefabs), "coin").gameObject.AddComponent<OK2_winCoinHnd>().transform;
			pool.m_CoinEfftPrefab = Sprite(Obj("CoinEfft", prefabs), "coin_efft").transform;
			pool.m_HeadPrefab = HeadPrefab(prefabs);

			// The dragons, one of each type, shown while their line runs
			var fishMgr = game.AddComponent<OK2_AllFishMgr>();
			res.AllFishMgr = fishMgr;
			Transform dragonCntr = Obj("Dragons", cam).transform;
			// Each dragon starts inactive (see Dragon), and the list holds them in id order from
			// 124 to 131.
			fishMgr.m_vecDragon = Enumerable.Range(DragonFirst, Dragons).Select(id => Dragon(dragonCntr, id)).ToList();

			// Four forts, two at the bottom and two at the top, and their award banners
			var fortMgr = game.AddComponent<OK2_FortMgr>();
			res.FortMgr = fortMgr;
			GameObject banner = BannerPrefab(prefabs);
			// Four fonts created under the inactive holder; the line below gives the same array to
			// the score prefab.
			UIFont[] fonts = Enumerable.Range(0, 4).Select(i => Obj("font_" + i, prefabs).AddComponent<UIFont>()).ToArray();
			pool.m_ScorePrefab.GetComponent<OK2_winScoreHnd>().m_arFont = fonts;
			// Seats 0 and 1 sit at the bottom (y = -300) and seats 2 and 3 at the top. Fort uses
			// the seat index to put each award banner on the screen side of its fort.
			Vector3[] seats = { new Vector3(-300, -300), new Vector3(300, -300), new Vector3(300, 300), new Vector3(-300, 300) };
			fortMgr.m_vecFort = Enumerable.Range(0, 4).Select(i => Fort(cam, i, seats[i], banner)).ToList();
			fortMgr.m_btnTagt = Button(Obj("TagtBtn", cam, new Vector3(-520, -280)), "btn_target");

			// The target list lays out its buttons in a vertical grid, 50 units per row, from a
			// button prefab kept in the inactive holder.
			var list = Obj("TagtList", cam, new Vector3(-520, 200)).AddComponent<OK2_TargetedListCtrl>();
			fortMgr.m_TagtListCtrl = list;
			list.m_goAllCntr = Obj("All", list.transform);
			list.m_gridTagtCntr = Obj("Grid", list.m_goAllCntr.transform).AddComponent<UIGrid>();
			list.m_gridTagtCntr.arrangement = UIGrid.Arrangement.Vertical;
			list.m_gridTagtCntr.cellHeight = 50;
			GameObject tagtBtn = Button(Obj("FishBtn", prefabs), "FishBtn_nor_0");
			var btnHnd = tagtBtn.AddComponent<OK2_TargetedBtnHnd>();
			btnHnd.m_btn = tagtBtn.GetComponent<UIButton>();
			// The odds label starts empty.
			btnHnd.m_txtOdds = Label(tagtBtn.transform, "Odds", "");
			list.m_goTagtBtnPrefab = tagtBtn;

			// The notice over a dimmed game
			res.m_bk = Sprite(Obj("Bk", cam), "bk_dim").gameObject;
			var announce = Obj("Announce", cam).AddComponent<OK2_AnnounceCtrl>();
			res.AnnounceCtrl = announce;
			announce.m_go = Obj("Notice", announce.transform);
			// The notice's only text; announce.m_go is the part that the announce controller owns.
			Label(announce.m_go.transform, "Text", "Fish responsibly: each shot costs its bet.");
			announce.m_btnAgree = Button(Obj("Agree", announce.m_go.transform), "btn_agree").GetComponent<UIButton>();
		}

		/// <summary>
		/// touch x y: a touch at screen pixel (x, y) from the bottom left (1280 x 720, the play field's middle is
		/// 640 360); the local fort fires at it.
		/// </summary>
		public override bool Command(string verb, string[] args)
		{
			// Any other verb returns false, so the command is left unhandled.
			if (verb != "touch")
				return false;
			// The invariant culture makes "640.5" parse the same in every locale. The z coordinate
			// is 0.
			Input.mousePosition = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture));
			// The press goes through one Host.Step and the release through another, so the button
			// is seen down in one frame and up in the next: one tap and one shot.
			Input.SetMouseButton(0, true);
			Host.Step();
			Input.SetMouseButton(0, false);
			Host.Step();
			return true;
		}

		// An inactive holder: prefabs and atlases, kept out of the running scene
		internal static Transform Prefabs()
		{
			// The holder is deactivated before anything is parented to it, so the prefabs and
			// group templates built under it stay inactive.
			GameObject holder = new GameObject("Prefabs");
			holder.SetActive(false);
			s_prefabs = holder.transform;
			// The fish groups are built here so that any scene that takes the prefabs also has the
			// Resources entries that ControlManager loads.
			RegisterFishGroups(holder.transform);
			return holder.transform;
		}

		// UI Root (scaled so that one UI unit is one screen pixel) / Camera / MainGroup, as ControlManager finds them
		internal static Transform UICamera()
		{
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			// Paired with the camera's orthographic size of 1, which spans 2 world units
			// vertically. At a height of 720 the scale is 2/720, so 720 UI units fill the view and
			// one unit is one pixel.
			root.transform.localScale = Vector3.one * (2f / Screen.height);
			GameObject cam = Obj("Camera", root.transform);
			cam.AddComponent<Camera>().orthographicSize = 1f;
			// The MainGroup object sits under the camera, where ControlManager looks for it.
			Obj("MainGroup", cam.transform);
			return cam.transform;
		}

		/// <summary>
		/// The lines, groups and main groups that ControlManager loads as Resources "Prefab/name": each line a
		/// LineControl tagged EditorOnly with its nodes, the first holding its DrawGizmos.
		/// </summary>
		static void RegisterFishGroups(Transform prefabs)
		{
			// Lines are keyed by the part of ID before its first comma; Line reads the number
			// after that comma as the line ID. If two rows share a name, the later row wins.
			var lines = new Dictionary<string, XmlNode>();
			var table = new XmlDocument();
			table.LoadXml(((TextAsset)Resources.Load("StreamingAssets/LineTable")).text);
			foreach (XmlNode serial in table.DocumentElement.ChildNodes)
				lines[serial["ID"].InnerText.Split(',')[0]] = serial;

			var groups = new Dictionary<string, GameObject>();
			foreach (var g in Groups)
			{
				GameObject group = Obj(g.name, prefabs);
				var def = group.AddComponent<GroupDefine>();
				// A loop count of 0 turns looping off, as with G_Dragon and G_Bomb_Crab.
				def.m_Loop = g.loop > 0;
				def.m_LoopCount = g.loop;
				def.m_LoopIntervalTime = g.interval;
				def.m_Kind = g.kind;
				foreach (string name in g.lines)
					def.m_GroupFishCount += Line(group.transform, name, lines[name]).m_FishID.Length;
				groups[g.name] = group;
				// Registered under "Prefab/" plus the group name, the path the summary above gives
				// for ControlManager.
				Resources.Register("Prefab/" + g.name, group);
			}
			foreach (var m in MainGroups)
			{
				GameObject main = Obj(m.name, prefabs);
				var def = main.AddComponent<MainGroupDefine>();
				def.FishCount = m.fish;
				def.FishKind = m.kinds.ToList();
				foreach (var row in m.rows)
				{
					def.GroupDelayTime.Add(new MainGroupDefine.sGroupDelay { GroupName = row.group, GroupDelayTime = row.delay });
					// Every row gets its own copy, so M_Stage_A's two G_Dragon rows become two
					// separate children.
					GameObject copy = (GameObject)UnityEngine.Object.Instantiate(groups[row.group]);
					// Instantiate appends "(Clone)" to the name; renaming the copy to the group
					// name keeps it matching its GroupDelayTime entry.
					copy.name = row.group;
					copy.transform.parent = main.transform;
				}
				Resources.Register("Prefab/" + m.name, main);
			}
		}

		static DrawGizmos Line(Transform group, string name, XmlNode row)
		{
			GameObject line = Obj(name, group);
			line.AddComponent<LineControl>();
			// Each line object is tagged EditorOnly.
			line.tag = "EditorOnly";
			line.transform.localPosition = Vec(row["BaseLinePos"].InnerText);
			XmlNodeList nodes = row["NodeList"].ChildNodes;
			for (int i = 0; i < nodes.Count; i++)
				Obj("Node" + i, line.transform, Vec(nodes[i].InnerText));
			// The DrawGizmos data goes on Node0, so a NodeList with no nodes makes Find return
			// null and this line throws.
			var gizmos = line.transform.Find("Node0").gameObject.AddComponent<DrawGizmos>();
			gizmos.m_LineID = int.Parse(row["ID"].InnerText.Split(',')[1]);
			gizmos.m_FishID = row["Fish"].InnerText.Split(',').Select(int.Parse).ToArray();
			gizmos.m_FishKind = (DrawGizmos.eFishKind)int.Parse(row["FishKind"].InnerText);
			gizmos.m_DelayTime = float.Parse(row["DelayTime"].InnerText);
			gizmos.m_BaseSpeed = float.Parse(row["BaseSpeed"].InnerText);
			gizmos.m_fInterval = float.Parse(row["Interval"].InnerText);
			gizmos.m_SpeedKind = (DrawGizmos.eSpeedKind)int.Parse(row["SpeedKind"].InnerText);
			// Each key reads "a,b,c,d,e" and becomes Keyframe(time d, value e, in tangent a, out
			// tangent b), with c as its tangent mode.
			gizmos.m_FishMoveSpeed = new AnimationCurve(row["SpeedCruve"].ChildNodes.Cast<XmlNode>().Select(k =>
			{
				float[] v = k.InnerText.Split(',').Select(float.Parse).ToArray();
				return new Keyframe(v[3], v[4], v[0], v[1]) { tangentMode = (int)v[2] };
			}).ToArray());
			return gizmos;
		}

		static Vector3 Vec(string text)
		{
			// The text needs at least three comma-separated numbers; any beyond the third are
			// ignored.
			float[] v = text.Split(',').Select(float.Parse).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}

		// A fish: its sprite animated from the swim, get and grow atlases; the fugu and the bomb crab have their own
		static GameObject FishPrefab(Transform prefabs, int type)
		{
			GameObject go = Obj("fish_" + type, prefabs);
			// The crab is checked before the fugu, and both get subclasses of OK2_fishHnd, so the
			// field accepts either one.
			OK2_fishHnd fish = type == Crab ? go.AddComponent<OK2_fishBombHnd>() : type == Fugu ? go.AddComponent<OK2_fishFuguHnd>() : go.AddComponent<OK2_fishHnd>();
			fish.m_atlas_swim = Atlas("fish_" + type + "_swim", "fish_" + type + "_swim_", 4);
			fish.m_atlas_get = Atlas("fish_" + type + "_get", "fish_" + type + "_get_", 4);
			fish.m_atlas_toBig = Atlas("fish_" + type + "_big", "fish_" + type + "_big_", 4);
			// The fish starts on its swim atlas, looping at 12 fps.
			fish.m_AniScript = Anim(go, fish.m_atlas_swim, 12, true);
			if (type == Crab)
				BombCrab(go, (OK2_fishBombHnd)fish);
			return go;
		}

		static void BombCrab(GameObject go, OK2_fishBombHnd crab)
		{
			// Five bomb spots: the centre and the four corners at ±300, ±150.
			crab.m_vecBombPos = new List<Vector3> { Vector3.zero, new Vector3(-300, 150), new Vector3(300, 150), new Vector3(-300, -150), new Vector3(300, -150) };
			crab.m_twFishPos = Tween<TweenPosition>(go, 1f);
			GameObject rotate = Obj("Rotate", go.transform);
			rotate.SetActive(false);
			Sprite(rotate, "crab_rotate");
			// The rotate child starts inactive and loops a full 360° turn every second once it is
			// shown.
			crab.m_twBombRotate = Tween<TweenRotation>(rotate, 1f);
			crab.m_twBombRotate.to = new Vector3(0, 0, 360);
			crab.m_twBombRotate.style = UITweener.Style.Loop;
			GameObject circle = Obj("Circle", go.transform);
			Sprite(circle, "bomb_circle");
			Tween<TweenScale>(circle, 0.3f).from = Vector3.one * 0.5f;
			crab.m_BombCircle = circle.AddComponent<OK2_bombCircle>();
			crab.m_BombCircle.m_tfbombRotate = rotate.transform;
			crab.m_BombCircle.DEF_RANGE_OF_BOMB_SIT = new Vector3(0, 60);
			GameObject bomb = Obj("Bomb", go.transform);
			crab.m_twBombCirclePos = Tween<TweenPosition>(bomb, 0.8f);
			crab.m_twBombCircleScale = Tween<TweenScale>(bomb, 0.8f);
			crab.m_twBombCircleScale.from = Vector3.one * 2f;
			// The range sprite is disabled from the start, so it only appears when something turns
			// it on.
			crab.m_sptRange = Sprite(Obj("Range", bomb.transform), "bullet_bomb_area_00");
			crab.m_sptRange.enabled = false;
			crab.m_txtBombNum = Label(rotate.transform, "Num", "1");
			crab.m_aniEfft = Anim(Obj("Efft", go.transform), Atlas("bomb_efft", "bomb_efft_", 6), 12, false);
		}

		static OK2_dragonHnd Dragon(Transform cntr, int id)
		{
			GameObject go = Obj("Dragon" + id, cntr);
			go.SetActive(false);
			var dragon = go.AddComponent<OK2_dragonHnd>();
			// Two 10-frame atlases for each dragon, named after its id with _a and _b.
			dragon.m_vecAtlas = new List<UIAtlas> { Atlas("dragon_" + id + "_a", "dragon_" + id + "_0", 10), Atlas("dragon_" + id + "_b", "dragon_" + id + "_1", 10) };
			// Starts on the first atlas at 1 fps, playing once.
			Anim(go, dragon.m_vecAtlas[0], 1, false);
			return dragon;
		}

		static Transform BulletPrefab(Transform prefabs)
		{
			GameObject go = Obj("bullet", prefabs);
			Sprite(go, "bullet_0");
			go.AddComponent<OK2_bulletHnd>();
			return go.transform;
		}

		static Transform ScorePrefab(Transform prefabs)
		{
			GameObject go = Obj("Score", prefabs);
			var score = go.AddComponent<OK2_winScoreHnd>();
			score.m_txtScore = go.AddComponent<UILabel>();
			score.m_fontBigOdds = go.AddComponent<UIFont>();
			// A 0.3 s scale-in from half size, with a separate 2 s position tween beside it.
			Tween<TweenScale>(go, 0.3f).from = Vector3.one * 0.5f;
			Tween<TweenPosition>(go, 2f);
			return go.transform;
		}

		// The dragon's win head: effect, head scaling in, then a glow pulsing
		static Transform HeadPrefab(Transform prefabs)
		{
			GameObject go = Obj("Head", prefabs);
			var head = go.AddComponent<OK2_winHeadHnd>();
			GameObject face = Obj("Face", go.transform);
			Sprite(face, "head_dragon");
			head.m_twScaleHead = Tween<TweenScale>(face, 0.3f);
			// The head scales in from nothing while the glow, a child of the face, pulses between
			// its start scale and 1.2 in a ping-pong.
			head.m_twScaleHead.from = Vector3.zero;
			GameObject glow = Obj("Glow", face.transform);
			Sprite(glow, "head_glow");
			head.m_twScaleLoop = Tween<TweenScale>(glow, 0.5f);
			head.m_twScaleLoop.style = UITweener.Style.PingPong;
			head.m_twScaleLoop.to = Vector3.one * 1.2f;
			head.m_aniEfft = Anim(Obj("Efft", go.transform), Atlas("head_efft", "head_efft_", 6), 6, false);
			return go.transform;
		}

		// An award banner: the odds on its background and one title per award type
		static GameObject BannerPrefab(Transform prefabs)
		{
			GameObject go = Obj("AwardMsg", prefabs);
			Sprite(go, "award_odds_bg");
			Tween<TweenScale>(go, 0.3f).from = Vector3.one * 0.5f;
			var msg = go.AddComponent<OK2_AwardMsgHnd>();
			msg.m_txtOdds = Label(go.transform, "Odds", "");
			// Each award type gets its own child named after the enum value, carrying its sprite
			// and whether it shows odds.
			OK2_AwardMsgHnd.AwardMsg Title(OK2_AwardMsgCtrl.AwardMsgType type, bool showOdds)
			{
				GameObject title = Obj(type.ToString(), go.transform);
				Sprite(title, "award_" + type);
				return new OK2_AwardMsgHnd.AwardMsg { go = title, type = type, showOdds = showOdds };
			}
			msg.m_amDrill = Title(OK2_AwardMsgCtrl.AwardMsgType.Drill, true);
			msg.m_amElec = Title(OK2_AwardMsgCtrl.AwardMsgType.Elec, true);
			msg.m_amBomb = Title(OK2_AwardMsgCtrl.AwardMsgType.Bomb, true);
			msg.m_amLighting = Title(OK2_AwardMsgCtrl.AwardMsgType.Lightning, true);
			msg.m_amWind = Title(OK2_AwardMsgCtrl.AwardMsgType.Wind, true);
			msg.m_amWhaleKing = Title(OK2_AwardMsgCtrl.AwardMsgType.WaleKing, true);
			// The dragon is the only title that shows no odds.
			msg.m_amDragon = Title(OK2_AwardMsgCtrl.AwardMsgType.Dragon, false);
			return go;
		}

		static OK2_fortHnd Fort(Transform cam, int seat, Vector3 pos, GameObject banner)
		{
			GameObject go = Obj("Fort" + seat, cam, pos);
			// Each fort starts inactive.
			go.SetActive(false);
			var fort = go.AddComponent<OK2_fortHnd>();
			fort.m_txtName = Label(go.transform, "Name", "");
			fort.m_txtCredit = Label(go.transform, "Credit", "");
			fort.m_txtBet = Label(go.transform, "Bet", "");
			fort.m_tfBarrel = Sprite(Obj("Barrel", go.transform), "barrel_" + seat).transform;
			fort.m_btnBet = Button(Obj("BtnBet", go.transform), "btn_bet");
			// Bottom seats put the banner 120 above the fort and top seats 220 below it, so it
			// faces the middle of the screen.
			var award = Obj("Award", go.transform, new Vector3(0, seat < 2 ? 120 : -220)).AddComponent<OK2_AwardMsgCtrl>();
			award.m_goAwardPrefab = banner;
			GameObject win = Obj("AwardWin", award.transform);
			win.SetActive(false);
			award.m_awardWinHnd = win.AddComponent<OK2_AwardWinHnd>();
			// The title and fish sprites start with empty sprite names.
			award.m_awardWinHnd.m_sptTitle = Sprite(Obj("Title", win.transform), "");
			award.m_awardWinHnd.m_sptFish = Sprite(Obj("Fish", win.transform), "");
			award.m_awardWinHnd.m_txtWin = Label(win.transform, "Win", "");
			fort.AwardMsgCtrl = award;
			return fort;
		}

		/// <summary>
		/// Wraps Go with a local position, which defaults to the parent's origin.
		/// </summary>
		internal static GameObject Obj(string name, Transform parent, Vector3 pos = default(Vector3))
		{
			GameObject go = Go(name, parent);
			go.transform.localPosition = pos;
			return go;
		}

		static UISprite Sprite(GameObject go, string spriteName)
		{
			UISprite sprite = go.AddComponent<UISprite>();
			sprite.spriteName = spriteName;
			return sprite;
		}

		static UILabel Label(Transform parent, string name, string text)
		{
			UILabel label = Obj(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static GameObject Button(GameObject go, string spriteName)
		{
			Sprite(go, spriteName);
			go.AddComponent<UIButton>().normalSprite = spriteName;
			return go;
		}

		// An atlas of frames prefix0, prefix1, ...
		static UIAtlas Atlas(string name, string prefix, int frames) { return Atlas(name, Seq(prefix, frames), s_prefabs); }

		static iG_UISpriteAnimation Anim(GameObject go, UIAtlas atlas, int fps, bool loop)
		{
			// A sprite already on the object is reused, and a new one is added only when none
			// exists.
			UISprite sprite = go.GetComponent<UISprite>() ?? go.AddComponent<UISprite>();
			sprite.atlas = atlas;
			// Shows the first frame at once, so the atlas needs at least one sprite or this
			// indexing throws.
			sprite.spriteName = atlas.spriteList[0].name;
			var ani = go.AddComponent<iG_UISpriteAnimation>();
			ani.m_FPS = fps;
			ani.m_Loop = loop;
			return ani;
		}
	}
}
