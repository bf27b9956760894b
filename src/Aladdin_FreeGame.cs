using System.Collections;
using UnityEngine;
using Aladdin;

/// <summary>
/// The free game: after its intro (not on a resume) and the change to the free stage, it spins by itself
/// through the same server until the server ends it, each spin with its wild feature and lines; then its end
/// banner, the main stage and face again, and Aladdin_GameData.m_NowStatus 0 hands back to the main game.
/// </summary>
public class Aladdin_FreeGame : MonoBehaviour
{
	public GameObject m_goFreeGame;
	public UILabel m_lblFreeCount;
	public UILabel m_lblFreeWin;
	public float m_fSpinGap = 1.0f;

	private bool m_bSpinAck;
	private bool m_bSettleAck;
	private bool m_bShowDone;

	public void ShowIntoFreeGameStart()
	{
		StopAllCoroutines();
		_unhook();
		StartCoroutine(_freeGame(true));
	}

	/// <summary>Resumes an unfinished free game from the recover data.</summary>
	public void ShowIntoFreeGame()
	{
		StopAllCoroutines();
		_unhook();
		Aladdin_GameData.m_iFreeCount = Aladdin_GameData.m_recoverData.m_iFreeCount;
		StartCoroutine(_freeGame(false));
	}

	// A resume after a reconnect replaces the round in progress.
	void _unhook()
	{
		Aladdin_Join_Recv.Instance.dgSpinAck -= onSpinAck;
		Aladdin_Join_Recv.Instance.dgSpinSettleAck -= onSettleAck;
	}

	IEnumerator _freeGame(bool bIntro)
	{
		Aladdin_GlobalResource res = Aladdin_GlobalResource.Instance;
		Aladdin_WheelSrcollMgr reels = res.SpinReelCtrl;
		Laura_SlotBtnMgr.Instance.setSlotBtnStu(Laura_SlotBtnMgr.DISABLE, res.MainGameMgr.GetAutoSpinStatus());

		if (bIntro)
			yield return res.FGAnimationMgr.PlayStart(Aladdin_GameData.m_iFreeCount);
		res.ChangeStageMgr.ToFreeStage(true);
		m_goFreeGame.SetActive(true);
		_showCount();
		Aladdin_Join_Recv.Instance.dgSpinAck += onSpinAck;
		Aladdin_Join_Recv.Instance.dgSpinSettleAck += onSettleAck;

		do
		{
			yield return new WaitForSeconds(m_fSpinGap);
			res.SymbolAnimationMgr.init();
			res.ShowResultMgr.clear();
			res.SlotBar.SetWinMoneyNow(0);
			int freeLeft = Aladdin_GameData.m_iFreeCount - 1;
			m_bSpinAck = false;
			m_bSettleAck = false;
			reels.StartScroll(30);
			Aladdin_Join_Send.Instance.Send_SpinReq(res.SlotBar.GetNowTotalBet(), 20);
			while (!m_bSpinAck)
				yield return null;
			reels.setSymbolReelPreData(Aladdin_GameData.m_BeforemainReelFace.ToArray());
			while (!reels.GetIsSpinFinish())
				yield return null;

			int[] wildArr = new int[15];
			bool bWild = false;
			for (int i = 0; i < wildArr.Length; i++)
			{
				if (Aladdin_GameData.m_mainReelFace[i] != Aladdin_GameData.m_BeforemainReelFace[i])
				{
					wildArr[i] = 1;
					bWild = true;
				}
			}
			if (bWild)
			{
				m_bShowDone = false;
				res.FeatureWildMgr.Play(wildArr, onShowDone);
				res.SoundMgr.Play(res.SoundMgr.VOICE_GIANT_BG);
				while (!m_bShowDone)
					yield return null;
			}

			if (Aladdin_GameData.m_winLines.Count > 0)
			{
				for (int reel = 0; reel < 5; reel++)
					reels.setReelDarkSymbol(reel, true);
				m_bShowDone = false;
				res.ShowResultMgr.showLineResult(Aladdin_GameData.m_mainReelFace, Aladdin_GameData.m_winLines, onShowDone, res.MainGameMgr.onPerLineShow);
				while (!m_bShowDone)
					yield return null;
				for (int i = 0; i < Aladdin_GameData.m_winLines.Count; i++)
					res.SymbolAnimationMgr.PlayAnimation(Aladdin_GameData.m_winLines[i].m_isSymbolWin);
			}

			Aladdin_Join_Send.Instance.Send_SettleReq();
			while (!m_bSettleAck)
				yield return null;
			_showCount();
			if (Aladdin_GameData.m_iFreeCount > freeLeft)
				yield return res.FreeGameAgainMgr.Play(Aladdin_GameData.m_iFreeCount - freeLeft);
		}
		while (Aladdin_GameData.m_nextStatus == 1);

		_unhook();
		// The main game waits 4 s for this exit before its banner.
		Aladdin_GameData.m_NowStatus = 0;
		yield return res.FGAnimationMgr.PlayEnd(Aladdin_GameData.m_iTotalWin);
		m_goFreeGame.SetActive(false);
		res.ChangeStageMgr.ToFreeStage(false);
		res.SlotBar.SetWinMoneyNow(Aladdin_GameData.m_iTotalWin);
		res.SymbolAnimationMgr.init();
		res.ShowResultMgr.clear();
		reels.setSymbolReelGroupData(res.MainGameMgr.m_TempMainReel.ToArray());
	}

	void _showCount()
	{
		m_lblFreeCount.text = Aladdin_GameData.m_iFreeCount.ToString();
		m_lblFreeWin.text = Aladdin_GameData.m_iTotalWin.ToString();
	}

	void onSpinAck() { m_bSpinAck = true; }
	void onSettleAck() { m_bSettleAck = true; }
	void onShowDone() { m_bShowDone = true; }
}
