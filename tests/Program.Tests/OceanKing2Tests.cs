/*
 * Drives the OceanKing2 theme end to end through the Example shell. Shell.Load builds a scene, Run
 * feeds it text commands one per line (wait, click, touch, save), and assertions read UI labels,
 * the game data singletons and the local server's private fields through reflection. Most tests
 * call Start, which loads the theme and agrees to its notice. Since the server instance outlives
 * each test, Load resets its credit and first script. The fish editor tests load a separate scene
 * and query its ControlManager directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

// The OceanKing2 theme as the example runs it (local server, touches, clicks), and the fish editor.
public class OceanKing2Tests
{
	/// <summary>
	/// Flags for reading and writing the server's and handlers' private instance fields.
	/// </summary>
	const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

	public OceanKing2Tests()
	{
		Host.Reset();
		ThemeTestHost.UseLocalMode(true);
		// Seeding UnityEngine.Random makes runs that draw from it repeat from test to test.
		Random.InitState(5);
	}

	// The theme loaded; the local server, which lives for the process, as new: credit 100000 and script 1 at 0.
	static void Load()
	{
		Shell.Load("oceanking2");
		var server = OK2_LocalSever.Instance;
		typeof(OK2_LocalSever).GetField("m_iCurCredit", Private).SetValue(server, 100000);
		var scripts = (List<iG06_MainScriptInfo>)typeof(OK2_LocalSever).GetField("m_vecMainScript", Private).GetValue(server);
		// Replacing entry 0 leaves the frame at its default, so every run starts script 1 from the
		// beginning.
		scripts[0] = new iG06_MainScriptInfo { m_iMainScriptID = 1 };
	}

	static OK2_GlobalResource GR { get { return OK2_GlobalResource.Instance; } }
	static OK2_GameData Data { get { return OK2_GameData.Instance; } }

	static void Run(string lines)
	{
		// Each line is one shell command, run in order, so a "wait" holds back the lines after it.
		foreach (string line in lines.Split('\n'))
			Shell.Execute(line);
	}

	// The theme loaded and its notice agreed: the game info has come and main script 1 runs.
	static void Start()
	{
		Load();
		Run("wait 0.2\nclick Agree\nwait 0.2");
	}

	/// <summary>
	/// Paths are relative to "UI Root/Camera/"; a path that matches nothing throws when
	/// GetComponent is called on null.
	/// </summary>
	static string Label(string path) { return GameObject.Find("UI Root/Camera/" + path).GetComponent<UILabel>().text; }

	static int ServerCredit() { return (int)typeof(OK2_LocalSever).GetField("m_iCurCredit", Private).GetValue(OK2_LocalSever.Instance); }

	static List<ControlManager.sFishStatus> Fish()
	{
		// The fish array is terminated by the first entry with SerialID -1; entries past it are
		// ignored.
		return Data.m_arrFishInfo.TakeWhile(f => f.SerialID != -1).ToList();
	}

	// A blast from my fort on the fish of this type now in the scene.
	static ControlManager.sFishStatus Blast(int type)
	{
		// First throws when no fish of this type is in the scene, so callers wait until one has
		// spawned.
		ControlManager.sFishStatus fish = Fish().First(f => f.ID == type);
		OK2_Join_Send.Instance.Send_Blast(0, 999, 0, GR.AllFishMgr.makeBlastInfo(new List<ControlManager.sFishStatus> { fish }));
		return fish;
	}

	// The components of T on active objects, enabled or not.
	static T[] Live<T>() { return Object.FindObjectsOfType<Transform>().Select(t => t.GetComponent<T>()).Where(c => c != null).ToArray(); }

	/// <summary>
	/// A tolerance of 0.01 absorbs float drift in positions reached by tweens.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

	[Fact]
	public void TheJoinShowsTheNoticeWhoseAgreeBringsTheGameInfoWithSeatCreditAndBet()
	{
		Load();
		Run("wait 0.2");
		Assert.Equal(1, iG_RatioCtrl.Instance.Ratio);
		// After the join, the notice and its background cover the stage while fort 0 stays hidden.
		Assert.True(GR.AnnounceCtrl.m_go.activeSelf && GR.m_bk.activeSelf);
		Assert.False(GR.FortMgr.m_vecFort[0].gameObject.activeSelf);

		Run("click Agree");
		Assert.False(GR.AnnounceCtrl.m_go.activeSelf || GR.m_bk.activeSelf);
		Run("wait 0.2");
		Assert.Equal(1234, Data.m_iRoomID);
		Assert.Same(GR.FortMgr.m_vecFort[0], GR.FortMgr.myFort);
		Assert.Equal(("tester_0", "100000", "25"), (Label("Fort0/Name"), Label("Fort0/Credit"), Label("Fort0/Bet")));
		Assert.Equal("tester_3", Label("Fort3/Name"));
		Assert.False(GR.FortMgr.m_vecFort[3].m_btnBet.activeSelf);
		// The bet range begins 25, 50, 100, so two clicks step 25 → 50 → 100.
		Run("click Fort0/BtnBet\nclick Fort0/BtnBet");
		Assert.Equal("100", Label("Fort0/Bet"));
	}

	[Fact]
	public void TheBreakCoversTheStageAndClearsTheFishThenTheNextScriptChangesTheBackground()
	{
		Start();
		// 5.2 s matches the first script update, which brings the bomb crab into the scene.
		Run("wait 5.2");
		Assert.Contains(GR.AllFishMgr.m_vecInSceneFish, f => f is OK2_fishBombHnd);
		GameObject wave = GR.ChgStgMgr.m_aniFg.gameObject;
		Assert.False(wave.activeSelf);

		OK2_LocalSever.Instance.skipThisStg();
		Run("wait 0.2");
		Assert.Equal(0, Data.m_vecMainScript[0].m_iMainScriptID);
		Assert.True(wave.activeSelf);
		// The break's wave shows at once, but the fish are cleared only within the next 2 s.
		Assert.NotEmpty(GR.AllFishMgr.m_vecInSceneFish);
		Run("wait 2");
		Assert.Empty(GR.AllFishMgr.m_vecInSceneFish);

		Run("wait 13");
		iG06_MainScriptInfo next = Data.m_vecMainScript[0];
		Assert.Equal(2, next.m_iMainScriptID);
		// The background texture is the entry picked by the new script's scene ID.
		Assert.Same(GR.ChgStgMgr.m_arrBgImg[next.m_iMainScriptSceneID], GR.ChgStgMgr.m_sptBg.mainTexture);
		Run("wait 2.1");
		Assert.False(wave.activeSelf);
		Assert.NotEmpty(GR.AllFishMgr.m_vecInSceneFish);
	}

	[Fact]
	public void FishSwimTheirLinesAndLeaveIntoThePoolWhichSpawnsThemAgain()
	{
		Start();
		Run("wait 1");
		OK2_fishHnd fish = GR.AllFishMgr.m_vecInSceneFish[0];
		int serial = fish.m_fishInfo.SerialID;
		Vector3 pos = fish.transform.localPosition;
		Run("wait 0.5");
		// The handle's position follows the data entry for its serial ID exactly.
		Assert.Equal(Fish().Single(f => f.SerialID == serial).Position, fish.transform.localPosition);
		Assert.NotEqual(pos, fish.transform.localPosition);

		// Up to 900 steps (30 s) until the data slot stops pointing at this handle, meaning the
		// fish has left.
		for (int i = 0; i < 30 * 30 && Data.m_arrFishHnd[serial] == fish; i++)
			Host.Step();
		Assert.False(fish.gameObject.activeSelf);
		Assert.DoesNotContain(Fish(), f => f.SerialID == serial);
		// Up to 1800 steps (60 s) for the same handle to return from the pool under a new serial
		// ID.
		for (int i = 0; i < 30 * 60 && !fish.gameObject.activeSelf; i++)
			Host.Step();
		Assert.NotEqual(serial, fish.m_fishInfo.SerialID);
		Assert.Same(fish, Data.m_arrFishHnd[fish.m_fishInfo.SerialID]);
	}

	[Fact]
	public void ATouchAimsTheFortAndFiresTheShotTakesTheBetAndTheBulletFlies()
	{
		Start();
		Run("touch 1200 60");
		// The touch turns the barrel at once; the shot's charge and bullet follow within the next
		// 0.1 s.
		Assert.Equal(270f, GR.FortMgr.myFort.m_tfBarrel.localEulerAngles.z, 0);
		Run("wait 0.1");
		// 100000 minus the default bet of 25.
		Assert.Equal("99975", Label("Fort0/Credit"));
		OK2_bulletHnd bullet = Live<OK2_bulletHnd>().Single();
		float x = bullet.transform.localPosition.x;
		Host.Step();
		// The bullet moves 30 units along x each step.
		Assert.Equal(x + 30f, bullet.transform.localPosition.x, 1);
	}

	[Fact]
	public void ABulletReachingAFishBlastsItAndTheServerKillsItForItsWinWithScoreAndCoins()
	{
		Start();
		Run("wait 3");
		// Aimed where the fish will be as the bullet comes: 0.6 s on
		Vector3 at = Fish()[0].Position + (Fish()[0].NextPosition - Fish()[0].Position) * 6;
		// NextPosition lies 0.1 s ahead (13 units at 130 per second in the editor test), so ×6
		// aims 0.6 s ahead. Adding 640 and 360 turns local coordinates into touch coordinates.
		Run("touch " + (at.x + 640) + " " + (at.y + 360));
		// Up to 60 steps waiting for a win score, then one more so the kill and the credit update
		// land.
		for (int i = 0; i < 60 && Live<OK2_winScoreHnd>().Length == 0; i++)
			Host.Step();
		Host.Step();
		OK2_fishHnd dead = Data.m_arrFishHnd.First(h => h != null && !h.isLife);
		Assert.DoesNotContain(Fish(), f => f.SerialID == dead.m_fishInfo.SerialID);
		Assert.Equal("100", Live<OK2_winScoreHnd>()[0].m_txtScore.text);
		Assert.NotEmpty(Live<OK2_winCoinHnd>());
		Assert.Equal(ServerCredit().ToString(), Label("Fort0/Credit"));
		// The credit has paid one 25 shot and gained at least the 100 win.
		Assert.True(ServerCredit() >= 100000 - 25 + 100);
		Run("wait 1");
		Assert.False(dead.gameObject.activeSelf);
		// One second after dying, the fish is hidden and its data slot is empty.
		Assert.Null(Data.m_arrFishHnd[dead.m_fishInfo.SerialID]);
	}

	[Fact]
	public void TheBombCrabBombsItsSpotsOneShotEachAndItsBannerShowsTheWholeWin()
	{
		Start();
		Run("wait 6");
		int credit = GR.FortMgr.myFort.Credit;
		// Type 24 is the bomb crab. Blasting it leaves it on stage, no longer alive, to run its
		// bombing.
		Blast(24);
		Run("wait 0.2");
		var crab = (OK2_fishBombHnd)GR.AllFishMgr.m_vecInSceneFish.Single(f => f is OK2_fishBombHnd);
		Assert.False(crab.isLife);
		OK2_AwardMsgCtrl award = GR.FortMgr.myFort.AwardMsgCtrl;
		Assert.Equal("award_Bomb", award.GetComponentInChildren<OK2_AwardMsgHnd>().nowAwardMsg.go.GetComponent<UISprite>().spriteName);
		Run("wait 2.5");
		Near(Vector3.zero, crab.transform.localPosition);
		Assert.Equal(1, crab.BombTimes);
		Run("wait 2.5");
		// 2.5 s after the first bomb, the bomb circle is at (-300, 150).
		Near(new Vector3(-300, 150), crab.m_twBombCirclePos.transform.localPosition);

		Run("wait 14");
		Assert.Equal(5, crab.BombTimes);
		Assert.False(crab.gameObject.activeSelf);
		// The banner's win equals everything credited to the fort since the blast, covering all
		// five bombs.
		Assert.Equal((GR.FortMgr.myFort.Credit - credit).ToString(), award.m_awardWinHnd.m_txtWin.text);
		Assert.True(GR.FortMgr.myFort.Credit - credit > 100);
	}

	[Fact]
	public void TheDragonShakesThenItsHeadRollsTheWinToTheFortUnderADragonBanner()
	{
		Start();
		Run("wait 31");
		// The dragon list is indexed by fish type minus 124, so type 125 is entry 1.
		OK2_dragonHnd dragon = GR.AllFishMgr.m_vecDragon[125 - 124];
		Assert.True(dragon.gameObject.activeSelf);
		Blast(125);
		Run("wait 0.2");
		Assert.True(dragon.isDieShowing);
		Run("wait 1");
		OK2_winHeadHnd head = Live<OK2_winHeadHnd>().Single();
		Assert.True(head.m_aniEfft.gameObject.activeSelf);
		Run("wait 1.5");
		OK2_winScoreHnd score = Live<OK2_winScoreHnd>().Single();
		// Halfway through, the score is still counting up, so its value lies between 1 and 99.
		Assert.InRange(int.Parse(score.m_txtScore.text), 1, 99);
		OK2_fortHnd fort = GR.FortMgr.myFort;
		int msg = fort.m_arrMsgInx[(int)OK2_AwardMsgCtrl.AwardMsgType.Dragon];
		Assert.True(fort.AwardMsgCtrl.isMsgShow(msg));
		Assert.False(dragon.gameObject.activeSelf);

		Run("wait 2");
		Assert.Equal("100", score.m_txtScore.text);
		Near(fort.transform.localPosition, head.transform.localPosition);
		Run("wait 3.5");
		Assert.False(head.gameObject.activeSelf);
		// -1 in the message index slot means no dragon banner is open.
		Assert.Equal(-1, fort.m_arrMsgInx[(int)OK2_AwardMsgCtrl.AwardMsgType.Dragon]);
		Assert.NotEmpty(Live<OK2_winCoinHnd>());
	}

	[Fact]
	public void TheFuguShowsItsBigFaceAndAFlashFishKillOpensALightningBanner()
	{
		Start();
		Run("wait 7.2");
		UISprite fugu = GR.AllFishMgr.m_vecInSceneFish.Single(f => f is OK2_fishFuguHnd).m_AniScript.sprite;
		var clips = new HashSet<string>();
		for (int i = 0; i < 30 * 4; i++, Host.Step())
			clips.Add(fugu.spriteName.Split('_')[2]);
		Assert.Equal(new[] { "big", "get", "swim" }, clips.OrderBy(c => c));

		Run("wait 2");
		ControlManager.sFishStatus flash = Fish().First(f => f.FishKind == (int)DrawGizmos.eFishKind.Flash_Fish);
		OK2_Join_Send.Instance.Send_Blast(0, 999, 0, GR.AllFishMgr.makeBlastInfo(new List<ControlManager.sFishStatus> { flash }));
		Run("wait 0.2");
		OK2_AwardMsgCtrl award = GR.FortMgr.myFort.AwardMsgCtrl;
		OK2_AwardMsgHnd banner = award.GetComponentInChildren<OK2_AwardMsgHnd>();
		Assert.Equal(OK2_AwardMsgCtrl.AwardMsgType.Lightning, banner.nowAwardMsg.type);
		// The Lightning banner shows odds 10, and the win panel shows a win of 100 with the
		// lightning title and the Fish_11 sprite.
		Assert.Equal("10", banner.m_txtOdds.text);
		Assert.Equal(("100", "AwardWin_Lightning", "Fish_11"), (award.m_awardWinHnd.m_txtWin.text, award.m_awardWinHnd.m_sptTitle.spriteName, award.m_awardWinHnd.m_sptFish.spriteName));
		Run("wait 5.5");
		// After 5.5 s the banner handler is gone from the award control.
		Assert.Null(award.GetComponentInChildren<OK2_AwardMsgHnd>());
	}

	[Fact]
	public void TheTargetListOffersTheMainGroupKindsWithTheirOddsAndTheClickedOneIsLockedOn()
	{
		Start();
		Run("wait 9.5\nclick TagtBtn");
		OK2_TargetedBtnHnd[] buttons = GR.FortMgr.m_TagtListCtrl.GetComponentsInChildren<OK2_TargetedBtnHnd>();
		// The third button has ID -131415 right after opening and 24 once 0.1 s has passed.
		Assert.Equal(new[] { 27, 28, -131415, 23, 22, 21, 20, 12, 11, 10 }, buttons.Select(b => b.m_iBtnID));
		// Fish 27 shows no odds, and 23 shows a range.
		Assert.Equal(("", "100~500", "20", "18"), (Label("TagtList/All/Grid/FishBtn_27/Odds"), Label("TagtList/All/Grid/FishBtn_23/Odds"),
			Label("TagtList/All/Grid/FishBtn_12/Odds"), Label("TagtList/All/Grid/FishBtn_11/Odds")));
		Run("wait 0.1");
		Assert.Equal(24, buttons[2].m_iBtnID);
		// After that 0.1 s, type 10's button uses its normal sprite and type 20's its disabled
		// one.
		Assert.Equal(("FishBtn_nor_10", "FishBtn_disable_20"), (buttons[9].m_btn.normalSprite, buttons[6].m_btn.normalSprite));

		Run("click FishBtn_10");
		Assert.False(GR.FortMgr.m_TagtListCtrl.m_goAllCntr.activeSelf);
		Assert.Equal(10, Data.m_cSetLastFishID);
		Run("touch 640 360\nwait 0.1");
		iG06_BulletInfo shot = (iG06_BulletInfo)typeof(OK2_bulletHnd).GetField("m_bulletInfo", Private).GetValue(Live<OK2_bulletHnd>().Single());
		// The target ID recorded on the bullet belongs to a fish of type 10, the locked-on kind.
		Assert.Equal(10, Fish().Single(f => f.SerialID == shot.m_iFishSerialID).ID);
		Assert.Equal(10, shot.m_cSetLastFishID);

		// Raising the max bet to 2000 widens 23's range to 100~800, while 12's fixed odds stay at
		// 20.
		Data.m_sThemeSetting.m_iMaxBet = 2000;
		Run("click TagtBtn");
		Assert.Equal(("100~800", "20"), (Label("TagtList/All/Grid/FishBtn_23/Odds"), Label("TagtList/All/Grid/FishBtn_12/Odds")));
	}

	[Fact]
	public void TheFishEditorLoadsTheTablesAndItsSaveWritesThemBackWithTheServerTables()
	{
		Shell.Load("fisheditor");
		Run("wait 0.1");
		ControlManager editor = Object.FindObjectOfType<ControlManager>();
		Assert.Equal(25, editor.mMainGroupNameList.Count);
		Assert.Equal(new[] { 1, 2, 3, 4, 196 }, editor.mGroupNameList.Select(g => g.nID));
		Assert.Equal("M_Stage_A", editor.m_MainGroup.name);
		editor.LoadMainGroup();
		// Loading the main groups a second time leaves 25 entries, not 50.
		Assert.Equal(25, editor.mMainGroupNameList.Count);

		Run("save");
		string dir = Path.Combine(Application.dataPath, "06_OceanKing2", "Resources", "StreamingAssets");
		foreach (string table in new[] { "MainGroupTable", "GroupTable", "LineTable" })
			Assert.Equal(((TextAsset)Resources.Load("StreamingAssets/" + table)).text, File.ReadAllText(Path.Combine(dir, table + ".xml")));
		string special = File.ReadAllText(Path.Combine(dir, "ServerSpecialTable.xml"));
		Assert.Contains("<Data>M_Bomb_Crab</Data>", special);
		// The bomb crab goes to the special server table and not to the group table.
		Assert.DoesNotContain("M_Bomb_Crab", File.ReadAllText(Path.Combine(dir, "ServerGroupTable.xml")));
		Assert.Contains("<LineID>8</LineID>", File.ReadAllText(Path.Combine(dir, "ServerLineTable.xml")));
		// The project directory the save wrote to is removed so later tests start without it.
		Directory.Delete(FishEditorScene.ProjectDir, true);
	}

	[Fact]
	public void TheScheduleGivesEachLinesFishTheirPlaceOverTimeUntilTheyDie()
	{
		Shell.Load("fisheditor");
		Run("wait 0.1");
		ControlManager path = Object.FindObjectOfType<ControlManager>();
		var fish = new ControlManager.sFishStatus[1];
		// Passed by ref so GetFish can return a different array. Its last entry carries SerialID
		// -1, the end marker that Fish() stops at.
		path.GetFish(ref fish, 0f);
		Assert.Equal(new Vector3(-700, 150), fish[0].Position);
		Assert.Equal(-1, fish[fish.Length - 1].SerialID);

		// 1 s in, the first fish of L_Small_LR has swum 130 along its first leg; the next one is 1.2 s behind
		path.GetFish(ref fish, 1f);
		int first = fish[0].SerialID;
		Vector3 leg = new Vector3(700, -60).normalized;
		Near(new Vector3(-700, 150) + leg * 130, fish[0].Position);
		Near(fish[0].Position + leg * 13, fish[0].NextPosition);
		Assert.Single(fish.TakeWhile(f => f.SerialID != -1), f => f.LineID == 0);

		// L_Mid_Diag eases along its curve: a quarter of its swim time covers 0.15625 of the path
		path.GetFish(ref fish, 5f + new Vector3(1400, 660).magnitude / 110 / 4);
		ControlManager.sFishStatus diag = fish.First(f => f.LineID == 2);
		Near(new Vector3(-700, -330) + new Vector3(1400, 660) * 0.15625f, diag.Position);

		// The looped group comes again 22 s later with new serial IDs
		path.GetFish(ref fish, 23f);
		Assert.Contains(fish, f => f.LineID == 0 && f.SerialID > first && f.Position.x < -500);
		Assert.Equal(30f, path.GetAppearTime(path.LineListScript.First(l => l.m_LineID == 7).GroupOrder, 7));

		Assert.True(path.SetFishDeath(first));
		path.GetFish(ref fish, 1f);
		Assert.DoesNotContain(fish, f => f.SerialID == first);
		ControlManager.DataIndex index = path.GetDataIndex(first + 1);
		Assert.Equal((0, 1), (index.nLine, index.nIndex));
	}

	[Fact]
	public void TheEditorsOddsTotalsCountEachFishOnceAndTheFirstGroupIsFoundWithoutError()
	{
		Shell.Load("fisheditor");
		Run("wait 0.1");
		ControlManager path = Object.FindObjectOfType<ControlManager>();
		Assert.True(path.LineListScript.Count > 1);
		// Two fish, IDs 0 and 16, replace the editor's data, so the totals below come from these
		// two alone.
		path.m_Data = new List<DrawGizmos.sFishData> { new DrawGizmos.sFishData { ID = 0 }, new DrawGizmos.sFishData { ID = 16 } };
		path.GetFishSmallOdds(0);
		path.GetFishBigOdds(0);
		// The private totals after one small-odds and one big-odds pass; both are asserted
		// together.
		Assert.Equal((17, 42), ((int)typeof(ControlManager).GetField("TotalSmallOdds", Private).GetValue(path),
			(int)typeof(ControlManager).GetField("TotalBigOdds", Private).GetValue(path)));

		var log = new StringWriter();
		TextWriter stdout = System.Console.Out;
		// Console output is captured to check that group 1 is looked up without the error message
		// being printed.
		System.Console.SetOut(log);
		int count = path.GetGroupFishCount(1);
		System.Console.SetOut(stdout);
		Assert.Equal(11, count);
		Assert.DoesNotContain("get GroupName err!", log.ToString());
	}

	[Fact]
	public void ABannerPlaysItsTitleOnceAndAReplacedBannerGoes()
	{
		Start();
		OK2_AwardMsgCtrl award = GR.FortMgr.myFort.AwardMsgCtrl;
		award.newAwardMsg(OK2_AwardMsgCtrl.AwardMsgType.Bomb, 10, true);
		// Only the bomb banner, passed true, starts its title sound, and exactly one source plays
		// it.
		Assert.Single(GR.SndMgr.GetComponents<AudioSource>(), s => s.isPlaying && s.clip == GR.SndMgr.SE_BOMB_TITLE);

		int first = award.newAwardMsg(OK2_AwardMsgCtrl.AwardMsgType.Lightning, 20, false);
		// A second Lightning banner with the same odds returns the first one's index.
		Assert.Equal(first, award.newAwardMsg(OK2_AwardMsgCtrl.AwardMsgType.Lightning, 20, false));
		Host.Step();
		// After one step the award holds two banners, bomb and lightning, so the replaced
		// Lightning banner is gone.
		Assert.Equal(2, award.GetComponentsInChildren<OK2_AwardMsgHnd>().Length);
	}

	[Fact]
	public void ClearingADyingDragonStopsItsDeath()
	{
		Start();
		OK2_dragonHnd dragon = GR.AllFishMgr.m_vecDragon[0];
		dragon.gameObject.SetActive(true);
		int heads = 0;
		dragon.showShakeDie(head => heads++, null);
		// Clearing mid-death stops the shake, so the head callback never fires within the next 2
		// s.
		dragon.clear();
		Run("wait 2");
		Assert.Equal(0, heads);
		Assert.False(dragon.isDieShowing);
	}

	[Fact]
	public void ADragonTimedJustBeforeItsAppearanceShowsItsFirstFrame()
	{
		Start();
		OK2_dragonHnd dragon = GR.AllFishMgr.m_vecDragon[0];
		dragon.gameObject.SetActive(true);
		UISprite sprite = dragon.GetComponent<iG_UISpriteAnimation>().sprite;
		// Both calls place the dragon at its first frame, whether the time given equals 30 s or
		// falls 1.5 s before it.
		dragon.setShowByTime(30f, 30f);
		string first = sprite.spriteName;
		dragon.setShowByTime(30f, 28.5f);
		Assert.Equal(first, sprite.spriteName);
	}

	[Fact]
	public void TheFishOfALoopedGroupBlastWithTheirGroupsTableID()
	{
		Start();
		Run("wait 8");
		ControlManager.sFishStatus small = Fish().First(f => f.LineID == 0), diag = Fish().First(f => f.LineID == 2);
		iG06_BlastInfo blast = GR.AllFishMgr.makeBlastInfo(new List<ControlManager.sFishStatus> { small, diag });
		// The small line's fish report group 1 and the diagonal's report group 2.
		Assert.Equal(new[] { 1, 2 }, blast.m_vecHitFishInfo.Select(h => h.m_iGroupIndexID));
	}

	[Fact]
	public void ASkipDuringTheBreakLeavesASingleSwitchToTheScriptAfter()
	{
		Start();
		Run("wait 5.2");
		OK2_LocalSever.Instance.skipThisStg();
		Run("wait 5");
		// A second skip within the break starts the 15 s break again, in place of the first one's
		OK2_LocalSever.Instance.skipThisStg();
		Run("wait 11");
		// 16 s after the first skip, and 11 s after the second, the break still runs.
		Assert.Equal(0, Data.m_vecMainScript[0].m_iMainScriptID);
		Run("wait 4.2");
		// 15.2 s after the second skip, script 3 starts.
		Assert.Equal(3, Data.m_vecMainScript[0].m_iMainScriptID);
	}

	[Fact]
	public void AShotTheCreditCannotPayIsRefusedWithNoMoneyAndFiresNoBullet()
	{
		Start();
		// 20 is less than the default bet of 25, so the next shot cannot be paid.
		typeof(OK2_LocalSever).GetField("m_iCurCredit", Private).SetValue(OK2_LocalSever.Instance, 20);
		var log = new StringWriter();
		TextWriter stdout = System.Console.Out;
		System.Console.SetOut(log);
		Run("touch 1200 60\nwait 0.2");
		System.Console.SetOut(stdout);
		Assert.Contains("Recv_CHARGE_FAILED result = " + (int)OK2_Protocol.EM_BET_ERROR.BET_RESULT_NOMONEY, log.ToString());
		// The refused shot leaves the server credit unchanged, and no bullet is spawned.
		Assert.Equal(20, ServerCredit());
		Assert.Empty(Live<OK2_bulletHnd>());
	}
}
