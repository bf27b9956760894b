/*
 * Drives the fish of the running main script from ControlManager's path data: playScript sets the
 * script clock, each Update pulls the frame's fish statuses, spawns, moves and retires handles,
 * and dragons (ID 124 and up) go to a separate dictionary of scene objects. Blast results from the
 * server come in through onBlast, which kills fish, shows wins and credits the fort. A dead bomb
 * crab starts a chain of crab shots and blasts that runs through the server's SHOOT_ACK and
 * BLAST_ACK. Only one crab chain can run at a time, since its state lives in shared fields.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fish of the running main script: each frame it asks PathMgr for the fish and their positions, spawns the
/// new ones through OK2_PoolMgr, moves the living ones and despawns those whose line has ended. It also plays
/// the deaths that a blast result brings: score and coins, award banners, the dragon's head and the bomb crab's
/// explosions.
/// </summary>
public class OK2_AllFishMgr : MonoBehaviour
{
	/// <summary>
	/// Signature of the callback given to the dragon's showShakeDie; _onDragonHead matches it.
	/// </summary>
	public delegate void cbFuncHead(OK2_winHeadHnd head);

	// The dragon of type DEF_DRAGON_ID + i
	public List<OK2_dragonHnd> m_vecDragon;
	/// <summary>
	/// Handles spawned by Update, kept so that the handles missing from a frame can be found and
	/// cleared.
	/// </summary>
	[HideInInspector]
	public List<OK2_fishHnd> m_vecInSceneFish = new List<OK2_fishHnd>();

	/// <summary>
	/// Public because OK2_Join_Recv compares a SHOOT_ACK bullet's property with it to route crab
	/// shots here.
	/// </summary>
	public readonly sbyte DEF_BULLET_CRAB = 1;
	private readonly int DEF_DRAGON_ID = 124;
	private readonly int DEF_CRAB_ID = 24;
	/// <summary>
	/// Player state in a blast result that makes a dying bomb fish start the crab chain.
	/// </summary>
	private readonly int DEF_STATE_CRAB = 10;
	/// <summary>
	/// Distance from the bomb's landing point within which fish are put into the crab's blast
	/// request.
	/// </summary>
	private readonly float DEF_BOMB_RANGE = 200f;

	private OK2_GameData GameData;
	private bool m_bPlay;
	private float m_fScriptStart;
	/// <summary>
	/// Keys "subID@timeMs" of the sub scripts already scheduled; stop clears it.
	/// </summary>
	private HashSet<string> m_setSub = new HashSet<string>();
	/// <summary>
	/// Serial IDs reported in the current frame; rebuilt on each Update.
	/// </summary>
	private HashSet<int> m_setSeen = new HashSet<int>();
	/// <summary>
	/// Active dragons by serial ID.
	/// </summary>
	private Dictionary<int, OK2_dragonHnd> m_dicDragon = new Dictionary<int, OK2_dragonHnd>();

	/// <summary>
	/// The crab whose chain is running, or null; the next four fields belong to the same chain.
	/// </summary>
	private OK2_fishBombHnd m_crab;
	private OK2_fortHnd m_crabFort;
	private int m_iCrabWin;
	private int m_iCrabMsgID;

	void Awake()
	{
		GameData = OK2_GameData.Instance;
	}

	/// <summary>
	/// Seconds since the running main script began.
	/// </summary>
	public float ScriptTime
	{
		get { return Time.time - m_fScriptStart; }
	}

	public void playScript(int iMainScriptID, float fScriptTime)
	{
		stop();
		OK2_GlobalResource.Instance.PathMgr.SetMainGroup(iMainScriptID);
		// Backdates the start so the clock resumes mid-script: at Time.time 50 with fScriptTime
		// 12.5, the start is 37.5 and ScriptTime reads 12.5.
		m_fScriptStart = Time.time - fScriptTime;
		m_bPlay = true;
	}

	/// <summary>
	/// Schedules each sub script (a group by its ID, at its time in ms) once.
	/// </summary>
	public void addSubScript(iG06_MainScriptInfo info)
	{
		ControlManager PathMgr = OK2_GlobalResource.Instance.PathMgr;
		for (int i = 0; i < info.m_iSubScriptID.Count; i++)
		{
			// HashSet.Add returns false for a repeat, so a SCRIPT_UPDATE that resends sub 3 at
			// 4500 ms does not schedule it twice; here it would start at 4.5 s.
			if (m_setSub.Add(info.m_iSubScriptID[i] + "@" + info.m_iSubScriptTimeRec[i]))
			{
				PathMgr.SetPlay(PathMgr.SetSchedule(info.m_iSubScriptID[i]), info.m_iSubScriptTimeRec[i] / 1000f);
			}
		}
	}

	public void stop()
	{
		m_bPlay = false;
		clearAll();
		OK2_GlobalResource.Instance.PathMgr.Clear();
		m_setSub.Clear();
	}

	void Update()
	{
		if (!m_bPlay)
			return;
		float fTime = ScriptTime;
		OK2_GlobalResource.Instance.PathMgr.GetFish(ref GameData.m_arrFishInfo, fTime);
		m_setSeen.Clear();
		// The status array ends at the first entry whose SerialID is -1, not at its length.
		for (int i = 0; GameData.m_arrFishInfo[i].SerialID != -1; i++)
		{
			ControlManager.sFishStatus st = GameData.m_arrFishInfo[i];
			m_setSeen.Add(st.SerialID);
			if (st.ID >= DEF_DRAGON_ID)
			{
				_updDragon(st, fTime);
				continue;
			}
			// Handles are looked up by serial ID in GameData's array; a null slot means the fish
			// has not been spawned yet.
			OK2_fishHnd fish = GameData.m_arrFishHnd[st.SerialID];
			if (fish == null)
			{
				fish = OK2_PoolMgr.Instance.CreateFish(st.ID, st.SerialID, st.Position, st.NextPosition, st.FishKind).GetComponent<OK2_fishHnd>();
				m_vecInSceneFish.Add(fish);
			}
			else if (fish.isLife)
			{
				fish.setPosition(st.Position, st.NextPosition);
			}
			fish.m_fishInfo = st;
		}
		// A living fish missing from this frame has swum to its line's end
		for (int i = m_vecInSceneFish.Count - 1; i >= 0; i--)
		{
			if (m_vecInSceneFish[i].isLife && !m_setSeen.Contains(m_vecInSceneFish[i].m_fishInfo.SerialID))
				clearFish(m_vecInSceneFish[i]);
		}
		// The keys are copied because _clearDragon removes entries, and a Dictionary cannot change
		// while it is being enumerated.
		foreach (int serial in new List<int>(m_dicDragon.Keys))
		{
			// A dragon still playing its death is kept even after its path data stops.
			if (!m_setSeen.Contains(serial) && !m_dicDragon[serial].isDieShowing)
				_clearDragon(serial);
		}
	}

	public void clearFish(OK2_fishHnd fish)
	{
		OK2_PoolMgr.Instance.ClearFish(fish.transform);
		m_vecInSceneFish.Remove(fish);
	}

	public void clearAll()
	{
		for (int i = m_vecInSceneFish.Count - 1; i >= 0; i--)
			clearFish(m_vecInSceneFish[i]);
		foreach (int serial in new List<int>(m_dicDragon.Keys))
			_clearDragon(serial);
		m_crab = null;
		// Resets the sentinel so getFishInRange and getLockFish see no fish until the next
		// GetFish.
		GameData.m_arrFishInfo[0].SerialID = -1;
	}

	/// <summary>
	/// The fish of this frame within range of pos.
	/// </summary>
	public List<ControlManager.sFishStatus> getFishInRange(Vector3 pos, float range)
	{
		List<ControlManager.sFishStatus> list = new List<ControlManager.sFishStatus>();
		for (int i = 0; GameData.m_arrFishInfo[i].SerialID != -1; i++)
		{
			if (Vector3.Distance(GameData.m_arrFishInfo[i].Position, pos) <= range)
				list.Add(GameData.m_arrFishInfo[i]);
		}
		return list;
	}

	/// <summary>
	/// The first fish on screen that a target-list type locks on: 27 lightning and 28 wind by kind, else by type.
	/// </summary>
	public bool getLockFish(int typeID, out ControlManager.sFishStatus fish)
	{
		for (int i = 0; GameData.m_arrFishInfo[i].SerialID != -1; i++)
		{
			fish = GameData.m_arrFishInfo[i];
			bool match = typeID == 27 ? fish.FishKind == (int)DrawGizmos.eFishKind.Flash_Fish
				: typeID == 28 ? fish.FishKind == (int)DrawGizmos.eFishKind.Wind_Fish
				: fish.ID == typeID;
			// A margin of -10 accepts only fish at least 10 units inside the field's edges.
			if (match && GameData.isInScene(fish.Position, -10))
				return true;
		}
		// The out parameter must be assigned before the method can return false.
		fish = new ControlManager.sFishStatus();
		return false;
	}

	public iG06_BlastInfo makeBlastInfo(List<ControlManager.sFishStatus> vecHit)
	{
		iG06_BlastInfo blast = new iG06_BlastInfo();
		foreach (ControlManager.sFishStatus st in vecHit)
		{
			iG06_HitFishInfo hit = new iG06_HitFishInfo();
			// Each hit is tagged with the current main script and the fish's present data index
			// from the path manager.
			hit.m_iMainScriptID = GameData.m_vecMainScript[0].m_iMainScriptID;
			hit.m_iGroupIndexID = st.GroupID;
			hit.m_iLineID = st.LineID;
			hit.m_iFishIndexID = st.ID;
			hit.m_cFishKind = (sbyte)st.FishKind;
			hit.m_iFishNowHitIndexID = OK2_GlobalResource.Instance.PathMgr.GetDataIndex(st.SerialID).nIndex;
			hit.m_iFishSerialID = st.SerialID;
			blast.m_vecHitFishInfo.Add(hit);
		}
		return blast;
	}

	/// <summary>
	/// BLAST_ACK: each dead fish dies and its win goes to the fort.
	/// </summary>
	public void onBlast(iG06_BlastResultInfo result)
	{
		OK2_fortHnd fort = OK2_GlobalResource.Instance.FortMgr.m_vecFort[result.m_cPlayerID];
		int win = 0;
		// Every dead fish adds to the fort's total and is marked dead on its path, even when no
		// living handle exists for it.
		foreach (iG06_DieFishInfo die in result.m_sDieResult.m_vecDieFishInfo)
		{
			win += die.m_iFishNowDieNowWin;
			OK2_GlobalResource.Instance.PathMgr.SetFishDeath(die.m_iFishSerialID);
			// Dragons are checked first, since they have no entry in the handle array.
			if (m_dicDragon.ContainsKey(die.m_iFishSerialID))
			{
				_dieDragon(die, fort);
				continue;
			}
			OK2_fishHnd fish = GameData.m_arrFishHnd[die.m_iFishSerialID];
			if (fish == null || !fish.isLife)
				continue;
			_setScore(fish.m_scoreInfo, die, fort);
			if (fish is OK2_fishBombHnd && result.m_iPlayerState == DEF_STATE_CRAB)
			{
				_dieCrab((OK2_fishBombHnd)fish, die, fort);
				continue;
			}
			fish.Die();
			Vector3 pos = fish.transform.localPosition;
			OK2_GlobalResource.Instance.WinShowCtrl.showScore(pos, die.m_iFishNowDieNowWin, die.m_iFishNowOdds, fort.BarrelID, fort.transform.localPosition, fort.isMyFort);
			OK2_GlobalResource.Instance.WinShowCtrl.showCoin(pos, die.m_iFishNowOdds, fort.transform.localPosition, fort.isMyFort);
			if (fish.m_fishInfo.FishKind == (int)DrawGizmos.eFishKind.Flash_Fish || fish.m_fishInfo.FishKind == (int)DrawGizmos.eFishKind.Wind_Fish)
			{
				OK2_AwardMsgCtrl.AwardMsgType type = fish.m_fishInfo.FishKind == (int)DrawGizmos.eFishKind.Wind_Fish ? OK2_AwardMsgCtrl.AwardMsgType.Wind : OK2_AwardMsgCtrl.AwardMsgType.Lightning;
				int ID = fort.AwardMsgCtrl.newAwardMsg(type, die.m_iFishNowOdds, fort.isMyFort);
				fort.AwardMsgCtrl.showWin(ID, die.m_iFishNowDieNowWin, die.m_iFishIndexID, fort.isMyFort);
			}
		}
		fort.addWin(win);
		// A blast made by a crab bomb goes on to the next step of the crab chain with this blast's
		// total.
		if (result.m_cBulletProperty == DEF_BULLET_CRAB && m_crab != null)
		{
			_onCrabExplo(win);
		}
	}

	private void _setScore(OK2_fishHnd.scoreInfo info, iG06_DieFishInfo die, OK2_fortHnd fort)
	{
		info.BarrelID = fort.BarrelID;
		info.Odds = die.m_iFishNowOdds;
		info.Score = die.m_iFishNowDieNowWin;
		info.v3ToGetten = fort.transform.localPosition;
		info.v3ToPos = fort.transform.localPosition;
		info.hitFort = fort;
	}

	#region Dragon

	private void _updDragon(ControlManager.sFishStatus st, float fTime)
	{
		OK2_dragonHnd dragon;
		if (!m_dicDragon.TryGetValue(st.SerialID, out dragon))
		{
			// The dragon object is picked by type offset: ID 126 uses m_vecDragon[2].
			dragon = m_vecDragon[st.ID - DEF_DRAGON_ID];
			dragon.gameObject.SetActive(true);
			m_dicDragon[st.SerialID] = dragon;
		}
		if (dragon.isDieShowing)
			return;
		dragon.setPosition(st.Position);
		dragon.setRotation(st.Position, st.NextPosition);
		// The dragon's visibility follows the script clock, measured from its line's appear time.
		dragon.setShowByTime(OK2_GlobalResource.Instance.PathMgr.GetAppearTime(st.GroupOder, st.LineID), fTime);
	}

	private void _clearDragon(int serial)
	{
		m_dicDragon[serial].clear();
		m_dicDragon[serial].gameObject.SetActive(false);
		m_dicDragon.Remove(serial);
	}

	// The dragon shakes; then its head shows the rolling win
	private void _dieDragon(iG06_DieFishInfo die, OK2_fortHnd fort)
	{
		OK2_dragonHnd dragon = m_dicDragon[die.m_iFishSerialID];
		// The head is made at the dragon's position and given the win, and is shown once the
		// dragon's shake calls back.
		OK2_winHeadHnd head = OK2_PoolMgr.Instance.CreateHead().GetComponent<OK2_winHeadHnd>();
		head.transform.localPosition = dragon.transform.localPosition;
		_setScore(head.m_scoreInfo, die, fort);
		dragon.showShakeDie(_onDragonHead, head);
	}

	private void _onDragonHead(OK2_winHeadHnd head)
	{
		head.showEfft();
	}

	#endregion // Dragon

	#region Bomb crab

	// The crab grows and then bombs the spots of its list, one shot each, under a Bomb banner
	private void _dieCrab(OK2_fishBombHnd crab, iG06_DieFishInfo die, OK2_fortHnd fort)
	{
		crab.Die();
		m_crab = crab;
		m_crabFort = fort;
		m_iCrabWin = die.m_iFishNowDieNowWin;
		m_iCrabMsgID = fort.AwardMsgCtrl.newAwardMsg(OK2_AwardMsgCtrl.AwardMsgType.Bomb, die.m_iFishNowOdds, fort.isMyFort);
		// The banner ID is also stored on the fort under the Bomb slot.
		fort.m_arrMsgInx[(int)OK2_AwardMsgCtrl.AwardMsgType.Bomb] = m_iCrabMsgID;
		_crabShoot();
	}

	/// <summary>
	/// Asks the server for one crab shot from the crab toward ShootToPos; positions are truncated
	/// to int, and BombTimes is sent as the crab's use count.
	/// </summary>
	private void _crabShoot()
	{
		iG06_BulletInfo bullet = new iG06_BulletInfo();
		bullet.m_cPlayerID = (sbyte)m_crabFort.BarrelID;
		bullet.m_cSetLastFishID = (sbyte)DEF_CRAB_ID;
		bullet.m_iFishSerialID = -1;
		bullet.m_iLocationX = (int)m_crab.ShootToPos.x;
		bullet.m_iLocationY = (int)m_crab.ShootToPos.y;
		bullet.m_cBulletProperty = DEF_BULLET_CRAB;
		bullet.m_iStartLocationX = (int)m_crab.transform.localPosition.x;
		bullet.m_iStartLocationY = (int)m_crab.transform.localPosition.y;
		bullet.m_cCrabUseNumber = (sbyte)m_crab.BombTimes;
		OK2_Join_Send.Instance.Send_Shoot(bullet);
	}

	/// <summary>
	/// SHOOT_ACK of a crab shot: the crab throws its bomb, which blasts when it lands.
	/// </summary>
	public void onCrabShootAck(iG06_BulletInfo bullet)
	{
		// A reply that comes after clearAll has ended the chain is ignored.
		if (m_crab != null)
			m_crab.shootBomb(bullet.m_iLocationX, bullet.m_iLocationY, bullet.m_iBulletID, m_crab.BombTimes, _onCrabBomb);
	}

	private void _onCrabBomb(int bulletID)
	{
		// The blast takes every fish within DEF_BOMB_RANGE of the crab's position plus its bomb
		// offset, and the server's BLAST_ACK returns through onBlast to _onCrabExplo.
		Vector3 pos = m_crab.transform.localPosition + m_crab.BombEffectPos;
		OK2_Join_Send.Instance.Send_Blast((sbyte)m_crabFort.BarrelID, bulletID, DEF_BULLET_CRAB, makeBlastInfo(getFishInRange(pos, DEF_BOMB_RANGE)));
	}

	private void _onCrabExplo(int win)
	{
		m_iCrabWin += win;
		// The chain ends once BombTimes reaches the number of bomb spots; with three spots, a
		// BombTimes of 3 is the last explosion.
		bool isLast = m_crab.BombTimes >= m_crab.m_vecBombPos.Count;
		m_crab.doExplo(isLast);
		if (!isLast)
		{
			_crabShoot();
			return;
		}
		// The banner shows the crab's own win plus each explosion's: 500 + 120 + 80 shows 700.
		m_crabFort.AwardMsgCtrl.showWin(m_iCrabMsgID, m_iCrabWin, DEF_CRAB_ID, m_crabFort.isMyFort);
		m_crab = null;
	}

	#endregion // Bomb crab
}
