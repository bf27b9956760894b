// The African Wildlife scene (game 3210) against its server stand-in: the main game (reels, lines, win panel,
// info pages), the bonus map and the Spin4Rich jackpot, with the shared bars. Buttons to click: SpinBtn, StopBtn,
// PlusBtn, MinusBtn, AutoBtn, AutoSpinBtn, HomeBtn, InfoBtn, Info (the open page), InfoPrev, InfoNext, ConfirmBtn,
// BonusStartBtn, Tree0-Tree13, BonusTakeBtn, JpSpinBtn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the African Wildlife scene's object tree in code and wires each part into the
	/// component that runs it. Build sets up the network instance, the shared sound and message
	/// box, the screen-sleep control and the jackpot, then the top and slot bars, and moves the
	/// slot bar under MainPanel, where the wheel, result display and win banner also hang. Each
	/// private method builds one subtree and returns its main component, which Build stores on
	/// Africa_GlobalResource. Africa_MainGame is added last, with the panel and the slot bar's
	/// line-bet label. Bonus builds the largest subtree, and Spot, Number, Button and Clip are its
	/// small parts.
	/// </summary>
	public class AfricaScene : Scene
	{
		public override void Build()
		{
			ClientNetwork.CreateInstance(new AfricaServer());
			SlotBars.Sound();
			SlotBars.MessageBox();
			new GameObject("ScreenSleep").AddComponent<iG_ScreenSleepCtrl>();
			BuildJackpot();
			IG_TopBar topBar = SlotBars.TopBar();
			// The 50 passed here matches the 50 line sprites, line_0 to line_49, that ShowResult
			// makes.
			IG_SlotBar slotBar = SlotBars.SlotBar(50);
			GameObject panel = Go("MainPanel");
			// Setting transform.parent moves the bar, which SlotBars made elsewhere, under the
			// main panel beside the reels.
			slotBar.transform.parent = panel.transform;

			// Each helper call below builds its whole subtree before its result is stored here, so
			// every reference is already filled once assigned.
			var res = new GameObject("GlobalResource").AddComponent<Africa_GlobalResource>();
			res.TopBar = topBar;
			res.SlotBar = slotBar;
			res.m_MainSndMgr = MainSound();
			res.m_WheelMgr = Wheel(panel.transform);
			res.m_ShowResultMgr = ShowResult(panel.transform);
			res.YouWinHnd = YouWin("YouWin", panel.transform);
			res.InfoHnd = Info();
			res.m_BonusCtrl = Bonus(topBar);

			// Added after GlobalResource has all its references set.
			var main = new GameObject("MainGame").AddComponent<Africa_MainGame>();
			main.m_goMainPnlObj = panel;
			main.m_lPlayLabel = slotBar.m_lblLineBet;
		}

		/// <summary>
		/// The four jackpot labels JP0-JP3 and the four lock sprites JpLock0-JpLock3 pair by index.
		/// The spin button, wheel and win label go under JpGame, apart from the board.
		/// </summary>
		void BuildJackpot()
		{
			var s4r = new GameObject("S4R").AddComponent<S4R_JpGameCtrl>();
			s4r.m_JpBoardMgr = Add<S4R_JpBoardMgr>("JpBoard", s4r.transform);
			// ToList runs the Select at once, so all four labels exist before the lock sprites are
			// made.
			s4r.m_JpBoardMgr.m_vecTxtJp = Enumerable.Range(0, 4).Select(i => Label("JP" + i, s4r.m_JpBoardMgr.transform)).ToList();
			s4r.m_JpBoardMgr.m_vecGoLock = Enumerable.Range(0, 4).Select(i => Sprite("JpLock" + i, s4r.m_JpBoardMgr.transform, "jp_lock").gameObject).ToList();
			s4r.m_goJpGame = Go("JpGame", s4r.transform);
			s4r.m_btnSpin = Button("JpSpinBtn", s4r.m_goJpGame.transform);
			s4r.m_sptWheel = Sprite("JpWheel", s4r.m_goJpGame.transform, "S4R_JP_0");
			s4r.m_txtWin = Label("JpWin", s4r.m_goJpGame.transform);
		}

		/// <summary>
		/// Clips fills only the fields typed AudioClip, so BONUS_FREE_BG, which holds an
		/// AudioSource, is built by hand with its own named clip.
		/// </summary>
		Africa_MainSoundmgr MainSound()
		{
			var snd = new GameObject("MainSound").AddComponent<Africa_MainSoundmgr>();
			Clips(snd);
			snd.BONUS_FREE_BG = Add<AudioSource>("BONUS_FREE_BG", snd.transform);
			snd.BONUS_FREE_BG.clip = Clip("BONUS_FREE_BG");
			return snd;
		}

		/// <summary>
		/// Five reels of three cells each make 15 cells, the count that ShowResult's 15 win frames
		/// and 15 bonus animations follow.
		/// </summary>
		WheelMgr Wheel(Transform parent)
		{
			var wheel = Add<WheelMgr>("Wheel", parent);
			wheel.m_GridHnd = new List<WheelGridHnd>();
			for (int i = 0; i < 5; i++)
			{
				var reel = Add<WheelGridHnd>("Reel" + i, wheel.transform);
				reel.m_vecSptReel = Enumerable.Range(0, 3).Select(r => Sprite("Cell" + r, reel.transform, "symbol_000")).ToList();
				// Select's index k names the overlays WildAni0 to WildAni4, and the last three of
				// them share the wild_cell sprite. All five start hidden.
				reel.m_WildAni = new[] { "wild_arrow", "wild_column", "wild_cell", "wild_cell", "wild_cell" }
					.Select((sp, k) => Sprite("WildAni" + k, reel.transform, sp, false).gameObject).ToList();
				reel.m_goBigFrame = Sprite("BigFrame", reel.transform, "big_frame", false).gameObject;
				wheel.m_GridHnd.Add(reel);
			}
			return wheel;
		}

		/// <summary>
		/// The line and frame panels start inactive, and so do the sprites inside them.
		/// </summary>
		Africa_ShowResultMgr ShowResult(Transform parent)
		{
			var show = Add<Africa_ShowResultMgr>("ShowResult", parent);
			show.m_vecWinLineList = new List<int>();
			show.m_GoLinePanel = Go("LinePanel", show.transform, false);
			show.m_vecGoLine = Enumerable.Range(0, 50).Select(i => Sprite("Line" + i, show.m_GoLinePanel.transform, "line_" + i, false).gameObject).ToList();
			show.m_GoWinFramePanel = Go("WinFramePanel", show.transform, false);
			show.m_vecGoWinFrame = Enumerable.Range(0, 15).Select(i => Sprite("WinFrame" + i, show.m_GoWinFramePanel.transform, "win_frame", false).gameObject).ToList();
			show.m_goBonusAniPanel = Go("BonusAniPanel", show.transform, false);
			// The "00" format pads to two digits, so the atlas holds bonus_ani_00 to bonus_ani_32;
			// for example, i = 5 gives "bonus_ani_05". The atlas is made without a parent, at the
			// scene root.
			UIAtlas atlas = Atlas("BonusAniAtlas", Enumerable.Range(0, 33).Select(i => "bonus_ani_" + i.ToString("00")));
			show.m_vecGoBonusAni = Enumerable.Range(0, 15).Select(i =>
			{
				UISprite spt = Sprite("BonusAni" + i, show.m_goBonusAniPanel.transform, "bonus_ani_00", false);
				spt.atlas = atlas;
				// Each bonus animation plays once, since m_Loop is false, and it uses the atlas
				// set just above.
				spt.gameObject.AddComponent<iG_UISpriteAnimation>().m_Loop = false;
				return spt.gameObject;
			}).ToList();
			return show;
		}

		/// <summary>
		/// Called twice, for the main game ("YouWin") and for the bonus ("BonusYouWin"). The name
		/// prefixes the panel and the number label, so "BonusYouWinPanel" stays distinct from
		/// "YouWinPanel".
		/// </summary>
		Africa_YouWinHnd YouWin(string name, Transform parent)
		{
			var win = Add<Africa_YouWinHnd>(name, parent);
			win.m_goPanel = Go(name + "Panel", win.transform);
			win.m_goYouWin = Sprite("YouWinTitle", win.m_goPanel.transform, "you_win").gameObject;
			win.m_goBigWin = Sprite("BigWinTitle", win.m_goPanel.transform, "big_win").gameObject;
			win.m_goMegaWin = Sprite("MegaWinTitle", win.m_goPanel.transform, "mega_win").gameObject;
			win.m_numAniWin = Number(name + "Label", win.m_goPanel.transform);
			return win;
		}

		// The page handler sits on the panel itself, closed at first; a press on the panel closes it.
		iG_ShowInfoHnd Info()
		{
			// Made inactive at the scene root. The BoxCollider gives NGUI something to hit when
			// the panel is pressed.
			GameObject go = Go("Info", active: false);
			go.AddComponent<BoxCollider>();
			var info = go.AddComponent<iG_ShowInfoHnd>();
			info.m_goInfo = go;
			// Only page 0 starts active, because i == 0 is passed as the active flag.
			info.m_vecGoPage = Enumerable.Range(0, 3).Select(i => Sprite("InfoPage" + i, go.transform, "info_page_" + i, i == 0).gameObject).ToList();
			// The prev and next buttons are children of the panel, so they show and hide with it.
			EventDelegate.Add(Button("InfoPrev", go.transform).onClick, info.onPrePage);
			EventDelegate.Add(Button("InfoNext", go.transform).onClick, info.onNextPage);
			return info;
		}

		Africa_BonusCtrl Bonus(IG_TopBar topBar)
		{
			var ctrl = new GameObject("BonusCtrl").AddComponent<Africa_BonusCtrl>();
			ctrl.m_topBar = topBar;
			// The cast picks the Transform overload of Sprite; a bare null would match both the
			// Transform and the GameObject versions.
			ctrl.m_tweenBK = Tween<TweenAlpha>(Sprite("BonusBK", (Transform)null, "black").gameObject);
			Transform all = (ctrl.m_goBonusAll = Go("BonusAll")).transform;
			ctrl.m_SndMgr = Add<Africa_BonusSoundMgr>("BonusSound", all);
			// 21 sources, BonusSnd0 to BonusSnd20, whose clips are named bonus_0 to bonus_20.
			ctrl.m_SndMgr.m_vecSnd = Enumerable.Range(0, 21).Select(i =>
			{
				var src = Add<AudioSource>("BonusSnd" + i, ctrl.m_SndMgr.transform);
				src.clip = Clip("bonus_" + i);
				return src;
			}).ToList();
			ctrl.m_goFullMap = Enumerable.Range(0, 5).Select(i => Sprite("FullMap" + i, all, "full_map_" + i).gameObject).ToList();
			// The fake maps are empty objects that hold only a TweenPosition, and the list keeps
			// their GameObjects.
			ctrl.m_goFakeFullMap = Enumerable.Range(0, 5).Select(i => Tween<TweenPosition>(Go("FakeMap" + i, all)).gameObject).ToList();
			ctrl.m_twBonusStart = Tween<TweenAlpha>(Sprite("BonusStart", all, "bonus_start").gameObject);
			// The 11 leaves are kept as their tween components, not as GameObjects.
			ctrl.m_twpLeaf = Enumerable.Range(0, 11).Select(i => Tween<TweenPosition>(Go("Leaf" + i, all))).ToList();

			ctrl.m_botbarHnd = Add<Africa_BonusBotBar>("BonusBotBar", all);
			ctrl.m_botbarHnd.m_txtBet = Label("BonusBet", ctrl.m_botbarHnd.transform);
			ctrl.m_botbarHnd.m_txtTotalBet = Label("BonusTotalBet", ctrl.m_botbarHnd.transform);
			ctrl.m_botbarHnd.m_numaniWin = Number("BonusWin", ctrl.m_botbarHnd.transform);
			GameObject btns = Go("BonusBtns", all);
			ctrl.m_btnStart = Button("BonusStartBtn", btns.transform);
			ctrl.m_btnTake = Button("BonusTakeBtn", btns.transform);
			ctrl.m_youWinHnd = YouWin("BonusYouWin", all);

			// The same two font objects go to the photo odds and to all five stages; fontB also
			// fills the stages' "Y" font field.
			UIFont fontB = Add<UIFont>("FontB", all), fontO = Add<UIFont>("FontO", all);
			var photo = ctrl.m_photoOddsHnd = Add<Africa_BonusPhotoOddsHnd>("PhotoOdds", all);
			photo.m_SndMgr = ctrl.m_SndMgr;
			photo.m_fontPhotoOddsB = fontB;
			photo.m_fontPhotoOddsO = fontO;
			photo.m_lPhotoOdds = Enumerable.Range(0, 5).Select(i => Label("PhotoOdds" + i, photo.transform)).ToList();
			photo.m_vecGoPhotoFrame = Enumerable.Range(0, 5).Select(i => Sprite("PhotoFrame" + i, photo.transform, "photo_frame", false).gameObject).ToList();
			photo.m_vecPhotoShine = Enumerable.Range(0, 5).Select(i => Sprite("PhotoShine" + i, photo.transform, "photo_shine_0", false)).ToList();

			// 14 spots, so the clickable trees and rocks run from Tree0 to Tree13.
			ctrl.m_vecMapHnd = Enumerable.Range(0, 14).Select(i => Spot(i, all, ctrl.m_SndMgr)).ToList();

			ctrl.m_stgAllHnd = Add<Africa_BonusStageAllHnd>("Stages", all);
			ctrl.m_stgAllHnd.m_vecStageHnd = Enumerable.Range(0, 5).Select(i =>
			{
				var stage = Add<Africa_BonusStageHnd>("Stage" + i, ctrl.m_stgAllHnd.transform);
				stage.m_sptCar = Sprite("StageCar", stage.transform, "STAGE_CAR_2");
				// The car's tween is not stored, so it can only be reached through the car's
				// GameObject.
				Tween<TweenPosition>(stage.m_sptCar.gameObject);
				// The stage titles run from Stage_N_LV1 to Stage_N_LV5, because the index is
				// shifted by one.
				stage.m_sptStage = Sprite("StageTitle", stage.transform, "Stage_N_LV" + (i + 1));
				stage.m_txtOdds = Label("StageOdds", stage.transform);
				stage.m_goCarHeadLight = Sprite("HeadLight", stage.transform, "head_light", false).gameObject;
				stage.m_goStageOnFrame = Sprite("OnFrame", stage.transform, "stage_frame", false).gameObject;
				stage.m_fontStageOddsY = fontB;
				stage.m_fontStageOddsO = fontO;
				return stage;
			}).ToList();

			ctrl.m_timesHnd = Add<Africa_BonusTimesAllHnd>("Times", all);
			ctrl.m_timesHnd.m_vecTimesHnd = Enumerable.Range(0, 5).Select(i =>
			{
				UISprite spt = Sprite("Try" + i, ctrl.m_timesHnd.transform, "try");
				Tween<TweenScale>(spt.gameObject);
				Tween<TweenAlpha>(spt.gameObject);
				// Africa_BonusTimesHnd is added after both tweens, on the same object.
				return spt.gameObject.AddComponent<Africa_BonusTimesHnd>();
			}).ToList();
			return ctrl;
		}

		// One map spot; its tree or rock is "Tree<i>".
		Africa_BonusMapHnd Spot(int i, Transform parent, Africa_BonusSoundMgr snd)
		{
			var spot = Add<Africa_BonusMapHnd>("Spot" + i, parent);
			spot.m_SndMgr = snd;
			spot.m_vecStagePos = new List<Vector3>();
			spot.m_vecPhotoPos = new List<Vector3>();
			UISprite shine = Sprite("Shine", spot.transform, "shine");
			spot.m_aniSymbolShine = shine.gameObject.AddComponent<iG_UISpriteAnimation>();
			spot.m_tpShineMove = Tween<TweenPosition>(shine.gameObject);
			// Even indices get a tree and odd ones a rock: Tree0 is a tree, Tree1 is a rock.
			spot.m_goMapTreeRock = Sprite("Tree" + i, spot.transform, i % 2 == 0 ? "tree" : "rock").gameObject;
			Tween<TweenScale>(spot.m_goMapTreeRock);
			Tween<TweenAlpha>(spot.m_goMapTreeRock);
			// The 2D collider makes the tree or rock the object that receives the click.
			spot.m_goMapTreeRock.AddComponent<BoxCollider2D>();
			// Tween returns the tween, so .gameObject goes back to the object being stored.
			spot.m_goAnimalSymbol = Tween<TweenScale>(Sprite("Animal", spot.transform, "SelectSymbol_0_0").gameObject).gameObject;
			spot.m_goOddsLabel = Tween<TweenScale>(Label("Odds", spot.transform).gameObject).gameObject;
			spot.m_goCarSymbol = Tween<TweenScale>(Sprite("Car", spot.transform, "car").gameObject).gameObject;
			// The next-stage sprite, light and odds label are children of the car symbol, so the
			// car's TweenScale scales them too.
			spot.m_goCarNextStage = Sprite("CarNext", spot.m_goCarSymbol.transform, "next_stage").gameObject;
			spot.m_goCarLight = Sprite("CarLight", spot.m_goCarSymbol.transform, "car_light").gameObject;
			spot.m_goCarOddsLabel = Label("CarOdds", spot.m_goCarSymbol.transform).gameObject;
			return spot;
		}

		// building blocks

		static IG_NumberAnimation Number(string name, Transform parent)
		{
			// The label and its IG_NumberAnimation share one GameObject, and m_label points back
			// to that label.
			UILabel label = Label(name, parent);
			var num = label.gameObject.AddComponent<IG_NumberAnimation>();
			num.m_label = label;
			return num;
		}

		/// <summary>
		/// The button's sprite is named after the button itself, and its disabled sprite adds
		/// "_off"; for example, BonusStartBtn uses BonusStartBtn_off. The BoxCollider is what NGUI
		/// hits for clicks.
		/// </summary>
		static UIButton Button(string name, Transform parent)
		{
			UISprite spt = Sprite(name, parent, name);
			spt.gameObject.AddComponent<BoxCollider>();
			var btn = spt.gameObject.AddComponent<UIButton>();
			btn.normalSprite = name;
			btn.disabledSprite = name + "_off";
			return btn;
		}

		/// <summary>
		/// A clip that carries only a name.
		/// </summary>
		static AudioClip Clip(string name)
		{
			return new AudioClip { name = name };
		}
	}
}
