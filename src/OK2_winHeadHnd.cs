/*
 * Runs a win presentation and tears it down again. OK2_winHeadHnd drives the sequence: showEfft
 * plays a sprite effect, and the effect's finish callback asks OK2_winShowCtrl.showScore for a
 * rolling score label and opens a Dragon banner on the hitting fort. Update then makes the head
 * follow that label until both positions match, and schedules clear three seconds later.
 * OK2_winScoreHnd draws a plain or a rolling score, OK2_winShowCtrl spawns pooled labels and
 * streams of coins, and OK2_AwardMsgCtrl keeps a stack of OK2_AwardMsgHnd banners addressed by
 * one-based IDs. m_scoreInfo must be filled in before showEfft, since every later step reads its
 * BarrelID, Score, Odds and target positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Head object that follows its score label; Update is enabled only from _showScoreToFort until the
/// first frame the positions match, so enabled doubles as the "following" flag.
/// </summary>
public class OK2_winHeadHnd : MonoBehaviour {
	public TweenScale		m_twScaleLoop;
	public iG_UISpriteAnimation		m_aniEfft;
	public TweenScale		m_twScaleHead;

	private Transform		m_tf;
	/// <summary>
	/// Set by _showScoreToFort and released in clear; Update does nothing while it is null, e.g.
	/// when showScore returned null for a zero score.
	/// </summary>
	private OK2_winScoreHnd	m_winScore			= null;

	/// <summary>
	/// Fresh instance made in Awake; callers fill it before showEfft, and clear resets Score to 0
	/// so coins are not spawned twice.
	/// </summary>
	[HideInInspector]
	public OK2_fishHnd.scoreInfo	m_scoreInfo;

	/// <summary>
	/// Seconds between the head reaching the label and both the head's clear and the banner's fade
	/// countdown.
	/// </summary>
	private float DEF_SHOW_GET_TIME = 3.0f;

	/// <summary>
	/// One-based banner ID from newAwardMsg, or -1 while no banner is held.
	/// </summary>
	private int m_iMsgID	= -1;

	/// <summary>
	/// The effect's finish callback is hooked once here and reused by every later showEfft; init
	/// runs first so the head starts with all tweens stopped and the effect hidden.
	/// </summary>
	private void Awake() {
		if(m_twScaleLoop == null) {
			Debug.LogError("m_twScaleLoop is null");
		}

		if(m_aniEfft == null) {
			Debug.LogError("m_aniEfft is null");
		}

		if(m_twScaleHead == null) {
			Debug.LogError("m_twScaleHead is null");
		}

		m_tf = transform;
		init();
		m_aniEfft.callWhenFinished = _onEfftFinish;

		m_scoreInfo = new OK2_fishHnd.scoreInfo();
	}

	private void Start() {
		// Keeps Update off until _showScoreToFort turns it on.
		enabled = false;
	}

	private void Update() {
		if(m_winScore != null) {
			// While the label's position tween runs, its position changes every frame, so the head
			// copies it; the first frame that finds them equal means the label has stopped, and
			// following ends.
			if(m_tf.localPosition != m_winScore.transform.localPosition) {
				m_tf.localPosition = m_winScore.transform.localPosition;
			} else {
				Debug.LogWarning("head move finish!");
				enabled = false;
				// clear is scheduled rather than called directly; clear itself cancels this Invoke
				// when it runs earlier through its public entry.
				Invoke("clear", DEF_SHOW_GET_TIME);
				if(m_iMsgID != -1) {
					// Starts the banner's fade timer with the same 3 s so banner and head leave
					// together; skipped when no banner was opened.
					OK2_GlobalResource.Instance.FortMgr.m_vecFort[m_scoreInfo.BarrelID].AwardMsgCtrl.cdToDel(m_iMsgID, DEF_SHOW_GET_TIME);
				}
			}
		}
	}

	/// <summary>
	/// Puts every tween and the effect back on their first frame and hides the effect; Awake and
	/// clear both call it so the head always starts a sequence from the same state.
	/// </summary>
	public void init() {
		m_twScaleLoop.enabled	= false;
		m_aniEfft.enabled		= false;
		m_aniEfft.ResetToBeginning(false);
		m_aniEfft.gameObject.SetActive(false);
		m_twScaleHead.enabled	= false;
		m_twScaleHead.ResetToBeginning();
	}

	/// <summary>
	/// Teardown order: release the score label, free the fort's Dragon slot only if it still holds
	/// this head's ID (another head may have taken it since), reset visuals, spawn coins, then
	/// return the head to the pool.
	/// </summary>
	public void clear() {
		enabled = false;
		if(m_winScore != null) {
			m_winScore.clear();
			m_winScore= null;
		}

		if(OK2_GlobalResource.Instance.FortMgr.m_vecFort[m_scoreInfo.BarrelID].m_arrMsgInx[ (int)OK2_AwardMsgCtrl.AwardMsgType.Dragon] == m_iMsgID) {
			OK2_GlobalResource.Instance.FortMgr.m_vecFort[m_scoreInfo.BarrelID].m_arrMsgInx[ (int)OK2_AwardMsgCtrl.AwardMsgType.Dragon] = -1;
		}
		m_iMsgID = -1;

		init();
		if(m_scoreInfo.Score > 0) {// 只是下面的金幣跳腳用的 顯示分數是用分子彈又飛出來
			OK2_GlobalResource.Instance.WinShowCtrl.showCoin(m_tf.localPosition, m_scoreInfo.Odds, m_scoreInfo.v3ToPos, m_scoreInfo.hitFort.isMyFort);
			m_scoreInfo.Score = 0;
		}
		// Returned to the pool with no delay; the CancelInvoke below removes any pending timed
		// clear so an old timer cannot fire later.
		OK2_PoolMgr.Instance.ClearHead(m_tf, 0f);
		CancelInvoke("clear");
	}

	/// <summary>
	/// Restarts the effect animation from its first frame and schedules the head scale tween 0.8 s
	/// later; Update stays off until the effect finishes.
	/// </summary>
	public void showEfft() {
		enabled = false;
		if(!m_aniEfft.gameObject.activeInHierarchy) {
			m_aniEfft.gameObject.SetActive(true);
		}
		m_aniEfft.ResetToBeginning(false);
		m_aniEfft.enabled		= true;
		m_twScaleHead.ResetToBeginning();
		StartCoroutine(_waitToShowHead());
	}

	private IEnumerator _waitToShowHead() {
		yield return new WaitForSeconds(0.8f);
		m_twScaleHead.enabled	= true;
	}

	/// <summary>
	/// Called by the effect when its animation ends: stops the head pop-in and forces full scale
	/// whatever point that tween reached, starts the looping scale, hides the effect and hands over
	/// to the score step.
	/// </summary>
	private void _onEfftFinish() {
		if(m_twScaleHead.enabled) {
			m_twScaleHead.enabled = false;
		}
		m_twScaleHead.transform.localScale = Vector3.one;
		m_twScaleLoop.ResetToBeginning();
		m_twScaleLoop.enabled = true;

		if(m_aniEfft.gameObject.activeInHierarchy ) {
			m_aniEfft.gameObject.SetActive(false);
		}
		_showScoreToFort();
	}

	/// <summary>
	/// Spawns a rolling score label at the head, opens a Dragon banner with odds 0 on the hitting
	/// fort, records its ID in the fort's Dragon slot and enables Update so the head follows the
	/// label.
	/// </summary>
	private void _showScoreToFort() {
		m_winScore = OK2_GlobalResource.Instance.WinShowCtrl.showScore(
			m_tf.localPosition, m_scoreInfo.Score, m_scoreInfo.Odds, m_scoreInfo.BarrelID, m_scoreInfo.v3ToGetten, m_scoreInfo.hitFort.isMyFort, true);
		m_iMsgID = OK2_GlobalResource.Instance.FortMgr.m_vecFort[m_scoreInfo.BarrelID].AwardMsgCtrl.newAwardMsg(OK2_AwardMsgCtrl.AwardMsgType.Dragon, 0, m_scoreInfo.hitFort.isMyFort);
		OK2_GlobalResource.Instance.FortMgr.m_vecFort[m_scoreInfo.BarrelID].m_arrMsgInx[ (int)OK2_AwardMsgCtrl.AwardMsgType.Dragon ] = m_iMsgID;
		enabled = true;
	}
}


// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd
// ------------------------------------------------------------------------------------------of winHnd

public class OK2_winScoreHnd : MonoBehaviour {
	public UILabel		m_txtScore;
	public UIFont[]		m_arFont;
	public UIFont		m_fontBigOdds;

	/// <summary>
	/// Stored by setFihishCb together with its arguments and fired by _onFinishShow; clear drops it
	/// so a reused label cannot call a previous owner.
	/// </summary>
	private cbFunc		m_cbOnFinish;
	private Vector3		m_v3CbPos;
	private int			m_iCbScore;
	private Vector3		m_v3CbToPos;

	private TweenPosition	m_twPos;
	private TweenScale		m_twScale;

	private readonly float DEF_SHOW_ROLLING_SCORE_TIME = 2.0f;
	/// <summary>
	/// Length of the position tween in rolling, equal to the 2 s number roll, so the count ends as
	/// the label arrives.
	/// </summary>
	private float DEF_GET_TO_PLAYER_TIME = 2.0f;

	private Transform		m_tf;
	private IG_NumberAnimation	m_numAni;

	public delegate void cbFunc(Vector3 v3Pos, int Score, Vector3 v3ToPos);

	/// <summary>
	/// TweenScale is required; without it Awake logs and returns early, leaving m_tf and m_numAni
	/// unset. IG_NumberAnimation is added when missing so rolling can always drive the count.
	/// </summary>
	private void Awake() {
		m_twScale = gameObject.GetComponent<TweenScale>();
		if(m_twScale == null) {
			Debug.LogError("get TweenScale Err !");
			return;
		}
		if(m_txtScore == null) {
			Debug.LogError("UILabel m_txtScore is null");
		}

		if(m_arFont.Length == 0) {
			Debug.LogError("UIFont[] m_arFont 沒設定");
		}
		if(m_fontBigOdds == null) {
			Debug.LogError("UIFont m_fontBigOdds 大倍數得分字型沒設定");
		}

		// With ignoreTimeScale false the tween follows Time.timeScale.
		this.m_twScale.enabled = false;
		this.m_twScale.ignoreTimeScale = false;

		this.m_tf = this.transform;
		this.m_numAni = gameObject.GetComponent<IG_NumberAnimation>();
		if(this.m_numAni == null) {
			m_numAni = gameObject.AddComponent<IG_NumberAnimation>();
		}
	}

	private void Start () {
		this.enabled = false;
	}

	/// <summary>
	/// Replays the pop-up scale tween from its start; show calls it directly, and showScore passes
	/// it to rolling as the number-roll finish callback.
	/// </summary>
	public void init() {
		// 放大
		if(this.m_twScale != null) {
			this.m_twScale.ResetToBeginning();
			this.m_twScale.enabled = true;
		}
	}

	/// <summary>
	/// Returns the label to the pool after 0.1 s and stops the rolling sound by its sound order, so
	/// a roll cut short falls silent.
	/// </summary>
	public void clear() {
		this.m_cbOnFinish = null;
		OK2_PoolMgr.Instance.ClearScore(this.m_tf, 0.1f);
		OK2_GlobalResource.Instance.SndMgr.StopSoundByOrder(OK4_SoundOrder.ugenergy_get);
	}

	/// <summary>
	/// Rolling mode uses the big-odds font, size 70, tighter spacing and depth 261 (show uses 251),
	/// so it draws above plain scores; the number counts from 0 to the converted value over 2 s
	/// while the label moves to v3To over 2 s, and cb runs when the count ends.
	/// </summary>
	public void rolling (int score, int BarrelID, Vector3 v3To, bool isMyFort, FinishRollingCB cb) {// 跑分數跳腳 Rolling
		this.m_txtScore.bitmapFont  = m_fontBigOdds;
		this.m_txtScore.fontSize	= 70;
		this.m_txtScore.spacingX	= -35;
		this.m_txtScore.depth		= 261;
		// Scores arrive in credits and are shown in cents; rolling, show and setFihishCb all apply
		// the same conversion.
		int showScore				= iG_RatioCtrl.Instance.CreditToCent(score);

		this.m_numAni.SetTargetNumberNow(0);
		this.m_numAni.SetFinishRollingCB(cb);
		this.m_numAni.SetRollingTime(DEF_SHOW_ROLLING_SCORE_TIME);
		this.m_numAni.SetTargetNumber(showScore);

		// Only the local player's fort plays the looping roll sound; clear stops it.
		if(isMyFort) {
			AudioClip rollSe = OK2_GlobalResource.Instance.SndMgr.SE_SCORE_ROLLING;
		    OK2_GlobalResource.Instance.SndMgr.Play(rollSe, false, -1f, OK4_SoundOrder.ugenergy_get, 0f, true);
		}

		this.m_twPos = TweenPosition.Begin(this.gameObject, this.DEF_GET_TO_PLAYER_TIME, v3To);
		this.m_twPos.ignoreTimeScale = false;
	}

	public void show(int score, int BarrelID) {
		int showScore	= iG_RatioCtrl.Instance.CreditToCent(score);
		m_txtScore.text = showScore + string.Empty;

		// BarrelID selects the font per fort; an out-of-range ID logs and leaves the label with
		// whatever font it already had.
		if(BarrelID < m_arFont.Length) {
			m_txtScore.bitmapFont = m_arFont[BarrelID];
		} else {
			Debug.LogError("index out of range! BarrelID = " +BarrelID + ", but the set Font len = " +m_arFont.Length);
		}
		this.m_txtScore.fontSize	= 44;
		this.m_txtScore.spacingX	= -10;
		this.m_txtScore.depth		= 251;
		init();
	}

	/// <summary>
	/// Score is converted to cents here, so the stored callback later receives the displayed value,
	/// not credits.
	/// </summary>
	public void setFihishCb(cbFunc cb, Vector3 v3Pos, int Score, Vector3 v3ToPos) {
		int showScore		= iG_RatioCtrl.Instance.CreditToCent(Score);
		this.m_cbOnFinish	= cb;
		this.m_v3CbPos		= v3Pos;
		this.m_iCbScore		= showScore;
		this.m_v3CbToPos	= v3ToPos;
	}

	/// <summary>
	/// Fires the stored callback, then clear nulls it, so a second call invokes nothing.
	/// </summary>
	private void _onFinishShow() {
		if(this.m_cbOnFinish != null) {
			this.m_cbOnFinish.Invoke (this.m_v3CbPos, this.m_iCbScore, this.m_v3CbToPos);
		}
		clear();
	}
}

// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score
// ------------------------------------------------------------------------------------------of Score


public class OK2_winShowCtrl : MonoBehaviour {
	/// <summary>
	/// Delay in seconds between successive coins in _showCoin.
	/// </summary>
	private readonly float DEF_PRE_COIN_SHOW_TIME = 0.05f;
	/// <summary>
	/// Half-width of the random horizontal scatter; x offsets range from -15 to 15 inclusive.
	/// </summary>
	private readonly int DEF_PRE_COIN_DIS_RANGE = 15;

	/// <summary>
	/// Scratch vector reused for every coin; only x and y are written, so z stays 0 from Awake.
	/// </summary>
	private Vector3		m_v3;
	private OK2_SoundMgr	SndMgr;

	private void Awake() {
		m_v3 = Vector3.zero;
	}

	private void Start () {
		this.SndMgr = OK2_GlobalResource.Instance.SndMgr;
		enabled = false;
	}
	public void init() {

	}

	/// <summary>
	/// Stops pending coin streams; their callbacks never run.
	/// </summary>
	public void clear() {
		StopAllCoroutines();
	}

	/// <summary>
	/// Returns null when Score is 0 or less or the pool yields no label. A 10 s timed Despawn is
	/// requested right away. With bRolling the label rolls, moves to v3To and pops its scale when
	/// the count ends; otherwise it shows the number at once in the font for BarrelID.
	/// </summary>
	public OK2_winScoreHnd showScore (Vector3 v3Pos, int Score, int Odds, int BarrelID, Vector3 v3To, bool isMyFort, bool bRolling = false) {
		if(Score <= 0) {
			return null;
		}

		Transform tf					= OK2_PoolMgr.Instance.CreateScore();
		OK2_winScoreHnd scoreHnd		= null;
		if(tf != null) {
			tf.localPosition			= v3Pos;

			scoreHnd					= tf.GetComponent<OK2_winScoreHnd>();
			OK2_PoolMgr.Instance.m_poolScore.Despawn( tf, 10.0f);// should clear before ms-show-to-target
			if(bRolling) {
				scoreHnd.rolling(Score, BarrelID, v3To, isMyFort, scoreHnd.init);
				v3Pos = v3To;
			} else {
				scoreHnd.show(Score, BarrelID);
			}
		}
		return scoreHnd;
	}

	/// <summary>
	/// A coin sound plays only for the local fort with odds of at least 10, the heavier one from 50
	/// up; then the coins stream.
	/// </summary>
	public void showCoin(Vector3 v3Pos, int Odds, Vector3 v3ToPos, bool isMyFort, OK2_fishHnd.cbFunc callback=null) {
		if(Odds >= 10 && isMyFort) {
			AudioClip rollCoinSe = (Odds >= 50) ? OK2_GlobalResource.Instance.SndMgr.SE_COIN_JUMP_3 : OK2_GlobalResource.Instance.SndMgr.SE_COIN_JUMP_2;
			OK2_GlobalResource.Instance.SndMgr.Play(rollCoinSe, false, 1.0f, OK4_SoundOrder.none/*-1*/, 0f, false);
		}
		StartCoroutine(_showCoin(v3Pos, Odds, v3ToPos, callback));
	}

	/// <summary>
	/// Spawns one pooled coin every 0.05 s, capped at 100. Example: Odds 30 gives 30 coins over
	/// about 1.5 s; Odds 250 gives 100 coins over 5 s. With Odds 0 or less the loop is skipped and
	/// callback runs before StartCoroutine returns.
	/// </summary>
	private IEnumerator _showCoin(Vector3 v3Pos, int Odds, Vector3 v3ToPos, OK2_fishHnd.cbFunc callback=null) {
		int len = (Odds>100) ? 100 : Odds;
		for(int i=0; i<len; i++) {
			Transform tf		= OK2_PoolMgr.Instance.CreateCoin();
			OK2_winCoinHnd coinHnd	= tf.GetComponent<OK2_winCoinHnd>();
			// Random.Range on ints excludes the maximum, hence the +1 so 15 itself can be drawn.
			m_v3.x				= v3Pos.x + Random.Range(-DEF_PRE_COIN_DIS_RANGE, DEF_PRE_COIN_DIS_RANGE+1);
			m_v3.y				= v3Pos.y;
			coinHnd.show(m_v3, v3ToPos);
			yield return new WaitForSeconds(DEF_PRE_COIN_SHOW_TIME);
		}
		if(callback != null) {
			callback();
		}
	}
}

// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg
// ------------------------------------------------------------------------------------------of Award Msg

public class OK2_AwardMsgCtrl : MonoBehaviour {
	public GameObject		m_goAwardPrefab;

	public OK2_AwardWinHnd	m_awardWinHnd;

	/// <summary>
	/// Wait before a banner fades, used when cdToDel gets -1 and after showWin.
	/// </summary>
	private readonly float DEF_CD_TO_DEL_TIME	= 5.0f;
	// 太久沒更新就刪除它 避免很久前進入的人卡在訊息上
	private readonly float DEF_TIMEOUT_TO_DEL	= 120f;

	/// <summary>
	/// Banners by slot; the ID handed out is slot index + 1. Faded banners leave null slots that
	/// newAwardMsg reuses, and the list shrinks only in clear.
	/// </summary>
	private List<OK2_AwardMsgHnd>	m_vecAwardMsgHnd;

	/// <summary>
	/// These values index OK2_AwardMsgHnd's graphic list and each fort's m_arrMsgInx, so their
	/// order must match both.
	/// </summary>
	public enum AwardMsgType {
		Drill = 0,
		Elec= 1,
		Bomb= 2,
		Lightning= 3,
		Wind= 4,
		WaleKing = 5,
		Dragon = 6,
	}

	private void Awake() {
		if(m_goAwardPrefab == null) {
			Debug.LogError("Transform m_goAwardPrefab is null!(用來顯示得獎文字訊息的Prefab沒有拖進來)");
		}
		if(m_awardWinHnd == null) {
			Debug.LogError("OK2_AwardWinHnd m_awardWinHnd is null");
		}
		m_vecAwardMsgHnd = new List<OK2_AwardMsgHnd>();
	}

	private void Start () {
		enabled = false;
	}

	public void init() {
		m_awardWinHnd.init();
	}

	/// <summary>
	/// Stops all pending fade timers, destroys every banner, empties the list, then clears the win
	/// panel.
	/// </summary>
	public void clear() {
		StopAllCoroutines();
		for(int i=0, len=m_vecAwardMsgHnd.Count; i < len; i++) {
			if(m_vecAwardMsgHnd[i] != null) {
				m_vecAwardMsgHnd[i].clear();
			}
		}
		m_vecAwardMsgHnd.Clear();
		m_awardWinHnd.clear();
	}

	/// <summary>
	/// inx ends as the lowest index that is empty or holds an Elec, Drill, Wind or Lightning banner
	/// of the same type and odds; if none, the banner is appended. Every other live banner moves up
	/// 50 units. Example: slots [Elec 5, Bomb, null] with a new Elec 5 give inx 0, Bomb moves up,
	/// the old Elec is destroyed and replaced, and ID 1 is returned.
	/// </summary>
	public int newAwardMsg(AwardMsgType awType, int odds, bool isMyFort) {
		int i;
		int len	= m_vecAwardMsgHnd.Count;
		int inx = len;
		for(i=0; i < len; i++) {
			if(m_vecAwardMsgHnd[i] != null) {
				if(  awType    == AwardMsgType.Elec
					|| awType  == AwardMsgType.Drill
					|| awType  == AwardMsgType.Wind
					|| awType  == AwardMsgType.Lightning
				) {// 有這幾項會組合成一個訊息 必須先檢查
					// The i < inx test lets an earlier empty slot win over a later matching
					// banner, which is then moved up instead of reused.
					if(m_vecAwardMsgHnd[i].nowAwardMsg.type == awType && i < inx && m_vecAwardMsgHnd[i].Odds==odds)
					{// 重複獲得這幾個訊息 只要顯示倍率
						inx = i;
						continue;
					}
				}
				// 最下面
				m_vecAwardMsgHnd[i].moveUp(false);
			} else {
				if(i < inx) {
					inx = i;
				}
			}
		}

		GameObject msgGo	= NGUITools.AddChild(this.gameObject, m_goAwardPrefab);
		OK2_AwardMsgHnd msgHnd = msgGo.GetComponent<OK2_AwardMsgHnd>();
		if(inx == len) {
			m_vecAwardMsgHnd.Add(msgHnd);
		} else {
			// The banner replaced in place is removed.
			if(m_vecAwardMsgHnd[inx] != null) {
				m_vecAwardMsgHnd[inx].clear();
			}
			m_vecAwardMsgHnd[inx] = msgHnd;
		}
		msgHnd.showAwardMsg(awType, odds, isMyFort);
		// Every banner gets a 120 s timeout; the coroutine holds the handler itself, so later
		// reuse of the slot does not redirect it.
		cdToDel(inx+1, DEF_TIMEOUT_TO_DEL);
		return inx+1;
	}

	/// <summary>
	/// Invalid or empty IDs do nothing. For the local fort the result sound depends on win divided
	/// by the banner's odds (integer division); example: win 600, odds 20 gives 30, which picks
	/// SE_RESULT_3. The banner then moves up, the win panel shows, and 5 s later both fade and cb
	/// runs.
	/// </summary>
	public void showWin(int ID, int win, int fishType = -3, bool isMyFort = false, cbFunc cb = null) {
		int inx = ID-1;
		if(inx >= m_vecAwardMsgHnd.Count || inx < 0 || m_vecAwardMsgHnd[inx] == null) {
			return;
		}

		if(isMyFort) {
			int wining = win / m_vecAwardMsgHnd[inx].Odds;
		    AudioClip resultSe = (wining < 10) ? OK2_GlobalResource.Instance.SndMgr.SE_RESULT_1 :
			    (wining < 20) ? OK2_GlobalResource.Instance.SndMgr.SE_RESULT_2 :
			    (wining < 50) ? OK2_GlobalResource.Instance.SndMgr.SE_RESULT_3 : OK2_GlobalResource.Instance.SndMgr.SE_RESULT_4;
			OK2_GlobalResource.Instance.SndMgr.Play(resultSe, false, -1f, OK4_SoundOrder.none/*-1*/, 0f, false);
		}

		OK2_AwardMsgHnd msgHnd	= m_vecAwardMsgHnd[inx];
		msgHnd.moveUp(true);

		m_awardWinHnd.showAwardWin(msgHnd.nowAwardMsg.type, win, fishType);

		StartCoroutine(_cdToDel(msgHnd, DEF_CD_TO_DEL_TIME, cb));
	}

	/// <summary>
	/// True only while the ID's slot holds a banner; faded or cleared banners report false.
	/// </summary>
	public bool isMsgShow(int ID) {
		int inx = ID-1;
		if(inx >= 0 && m_vecAwardMsgHnd.Count > inx && m_vecAwardMsgHnd[inx] != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// A cdTime of -1 means the 5 s default; the handler is captured now, so the timer follows that
	/// banner even if its slot is later replaced.
	/// </summary>
	public void cdToDel(int ID, float cdTime = -1) {
		int inx = ID-1;
		if(inx >= m_vecAwardMsgHnd.Count || inx < 0 || m_vecAwardMsgHnd[inx] == null) {
			return;
		}
		if(cdTime == -1) {
			cdTime = DEF_CD_TO_DEL_TIME;
		}
		OK2_AwardMsgHnd msgHnd	= m_vecAwardMsgHnd[inx];
		StartCoroutine(_cdToDel(msgHnd, cdTime));
	}

	/// <summary>
	/// After the wait the banner fades only if not yet destroyed (Unity's == null is true for
	/// destroyed objects); the win panel fades and cb runs either way.
	/// </summary>
	private IEnumerator _cdToDel(OK2_AwardMsgHnd  msgHnd, float cdTime, cbFunc cb = null) {
		yield return new WaitForSeconds(cdTime);
		if(msgHnd != null) {
			msgHnd.fadeOut(_onFadeOutOK);
		}
		m_awardWinHnd.fadeOut();
		if(cb != null) {
			cb();
		}
	}

	/// <summary>
	/// Destroys the faded banner and nulls its slot so newAwardMsg can reuse it.
	/// </summary>
	private void _onFadeOutOK( OK2_AwardMsgHnd  target) {
		for(int i=0, len=m_vecAwardMsgHnd.Count; i < len; i++) {
			if(m_vecAwardMsgHnd[i] == target) {
				target.clear();
				m_vecAwardMsgHnd[i]	= null;
				break;
			}
		}
	}

	public delegate void cbFunc();

}

/// <summary>
/// One banner: shows one of seven type graphics with an optional odds label and animates pop-in,
/// move-up and fade-out.
/// </summary>
public class OK2_AwardMsgHnd : MonoBehaviour {
	public UILabel		m_txtOdds;

	public AwardMsg	m_amDrill;
	public AwardMsg	m_amElec;
	public AwardMsg	m_amBomb;
	public AwardMsg	m_amLighting;
	public AwardMsg	m_amWind;
	public AwardMsg	m_amWhaleKing;
	public AwardMsg	m_amDragon;

	/// <summary>
	/// One banner graphic; showOdds decides whether the odds background and label are enabled with
	/// it.
	/// </summary>
	[System.Serializable]
	public class AwardMsg {
		public GameObject				go;
		public OK2_AwardMsgCtrl.AwardMsgType	type;
		public bool						showOdds	= true;
	}

	/// <summary>
	/// Built in Awake in enum order Drill..Dragon, so (int)type indexes it directly.
	/// </summary>
	private List<AwardMsg>	m_vecAmMsg;
	private AwardMsg		m_amNow;

	private UISprite	m_sptOddsBg;
	private TweenScale	m_twScale;
	private TweenAlpha	m_twAlpha;
	private TweenPosition	m_twPosition;

	private readonly float DEF_FADE_TIME		= 0.2f;
	private readonly int DEF_MOVE_UP_DIS	= 50;

	private int m_iOdds;
	/// <summary>
	/// The setter also writes the label text, so assigning Odds updates the display.
	/// </summary>
	public int Odds {
		set {
			m_iOdds				= value;
			m_txtOdds.text		= value + string.Empty;
		}
		get {return m_iOdds;}
	}

	public AwardMsg nowAwardMsg {
		get {return m_amNow;}
	}

	public delegate void cbFunc(OK2_AwardMsgHnd target);
	private cbFunc m_callback;

	/// <summary>
	/// Created once so fadeOut can clear and re-add the same delegate, leaving exactly one finish
	/// handler on the alpha tween.
	/// </summary>
	private EventDelegate m_cbFadeOut;

	private void Awake() {
		if(m_txtOdds == null) {
			Debug.LogError("UILabel m_txtOdds is null");
		}
		if(m_amDrill == null) {
			Debug.LogError("GameObject m_amDrill is null");
		}
		if(m_amElec == null) {
			Debug.LogError("GameObject m_amElec is null");
		}
		if(m_amBomb == null) {
			Debug.LogError("GameObject m_amBomb is null");
		}
		if(m_amLighting == null) {
			Debug.LogError("GameObject m_amLighting is null");
		}
		if(m_amWind == null) {
			Debug.LogError("GameObject m_amWind is null");
		}
		if(m_amWhaleKing == null) {
			Debug.LogError("GameObject m_amWhaleKing is null");
		}
		if(m_amDragon == null) {
			Debug.LogError("GameObject m_amDragon is null");
		}
		this.m_vecAmMsg = new List<AwardMsg>(){m_amDrill,
			m_amElec,
			m_amBomb,
			m_amLighting,
			m_amWind,
			m_amWhaleKing,
			m_amDragon
		};

		// TweenScale is expected on the prefab; TweenAlpha and TweenPosition are added when
		// missing. The alpha tween runs once for 0.2 s; an added position tween gets 0.6 s and
		// endpoints that moveUp later overwrites.
		m_sptOddsBg			= gameObject.GetComponent<UISprite>();
		m_twScale			= gameObject.GetComponent<TweenScale>();
		m_twScale.enabled	= false;
		m_twAlpha			= gameObject.GetComponent<TweenAlpha>();
		if(m_twAlpha == null) {
			m_twAlpha = gameObject.AddComponent<TweenAlpha>();
		}
		m_twAlpha.enabled	= false;
		m_twAlpha.duration	= DEF_FADE_TIME;
		m_twAlpha.style		= UITweener.Style.Once;
		m_twAlpha.eventReceiver = gameObject;

		m_twPosition	= gameObject.GetComponent<TweenPosition>();
		if(m_twPosition == null) {
			m_twPosition	= gameObject.AddComponent<TweenPosition>();
			m_twPosition.from	= Vector3.zero;
			m_twPosition.to	= new Vector3(0f, 60f, 0f);
			m_twPosition.duration	= 0.6f;
		}
		m_twPosition.enabled = false;

		m_cbFadeOut			= new EventDelegate(_onFadeOutOK);
	}

	private void Start () {
		enabled = false;
	}

	public void init() {
	}

	/// <summary>
	/// Destroys the whole banner object; the controller nulls or replaces its slot.
	/// </summary>
	public void clear() {
		StopAllCoroutines();
		Destroy(gameObject);
	}

	/// <summary>
	/// Activates only the graphic at (int)type and hides the rest. For the local fort a title sound
	/// per type plays; Dragon has no case, so showSe stays null for it. Odds 0 hides the odds label
	/// object, as for the Dragon banner opened by the head.
	/// </summary>
	public void showAwardMsg(OK2_AwardMsgCtrl.AwardMsgType type, int odds, bool isMyFort) {
		int index = (int)type;
		for(int i = 0, len = this.m_vecAmMsg.Count; i < len; i++) {
			if(i == index) {
				m_amNow				= this.m_vecAmMsg[i];
				m_amNow.go.SetActive(true);
				m_sptOddsBg.enabled	= m_amNow.showOdds;
				m_txtOdds.enabled	= m_amNow.showOdds;
			} else {
				this.m_vecAmMsg[i].go.SetActive(false);
			}
		}
		if(isMyFort) {
			AudioClip showSe = null;
			switch(index) {
			case (int)OK2_AwardMsgCtrl.AwardMsgType.Bomb:
				showSe = OK2_GlobalResource.Instance.SndMgr.SE_BOMB_TITLE;
				break;
			case (int)OK2_AwardMsgCtrl.AwardMsgType.Drill:
				showSe = OK2_GlobalResource.Instance.SndMgr.SE_DRILL_TITLE;
				break;
			case (int)OK2_AwardMsgCtrl.AwardMsgType.Elec:
				showSe = OK2_GlobalResource.Instance.SndMgr.SE_ELEC_TITLE;
				break;
			case (int)OK2_AwardMsgCtrl.AwardMsgType.Wind:
				showSe = OK2_GlobalResource.Instance.SndMgr.SE_WIND_TITLE;
				break;
			case (int)OK2_AwardMsgCtrl.AwardMsgType.Lightning:
				showSe = OK2_GlobalResource.Instance.SndMgr.SE_CHAIN_TITLE;
				break;
			case (int)OK2_AwardMsgCtrl.AwardMsgType.WaleKing:
				showSe = OK2_GlobalResource.Instance.SndMgr.SE_WHALE_CATCH;
				break;
			}
			OK2_GlobalResource.Instance.SndMgr.Play(showSe, false, -1f, OK4_SoundOrder.none/*-1*/, 0f, false);
		}
		if(odds == 0) {
			if(m_txtOdds.gameObject.activeInHierarchy) {
				m_txtOdds.gameObject.SetActive(false);
			}
		} else {
			if(!m_txtOdds.gameObject.activeInHierarchy) {
				m_txtOdds.gameObject.SetActive(true);
			}
		}
		// Assigned after the visibility change; the setter writes the text even when the label is
		// hidden.
		Odds				= odds;

		m_twScale.ResetToBeginning();
		m_twScale.enabled	= true;
	}

	/// <summary>
	/// Tweens from the current local position to 50 units higher; the target's x and z are 0, so a
	/// banner off the vertical axis slides back onto it.
	/// </summary>
	public void moveUp(bool bCD) {
		Vector3 nowLV3		= transform.localPosition;
		m_twPosition.from	= nowLV3;
		m_twPosition.ResetToBeginning();
		m_twPosition.to		= new Vector3(0f, nowLV3.y+DEF_MOVE_UP_DIS, 0f);
		m_twPosition.enabled = true;
	}

	/// <summary>
	/// An inactive banner returns without fading, so callback never runs and the controller's slot
	/// stays filled. Otherwise it fades from the odds background's current alpha to 0 and calls
	/// callback when done; exceptions are logged and not rethrown.
	/// </summary>
	public void fadeOut(cbFunc callback) {
		try {
			if(gameObject == null || !gameObject.activeInHierarchy) {
				return;
			}
			this.m_callback				= callback;

			m_twAlpha.from				= m_sptOddsBg.alpha;
			m_twAlpha.to				= 0f;
			m_twAlpha.enabled			= true;

			m_twAlpha.onFinished.Clear();
			m_twAlpha.onFinished.Add(m_cbFadeOut);
		} catch(System.Exception e) {
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// Passes the banner to the callback stored by fadeOut; OK2_AwardMsgCtrl's callback destroys it
	/// and frees its slot.
	/// </summary>
	private void _onFadeOutOK() {
		m_callback(this);
	}
}
