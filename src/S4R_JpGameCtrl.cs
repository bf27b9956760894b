using UnityEngine;
using System.Collections;

/// <summary>
/// Spin4Rich, the shared jackpot game: started with the total bet, one spin of its wheel picks the JP level
/// won, then it settles and reports IsJpGameFinish. The theme wires the requests and the acks.
/// </summary>
public class S4R_JpGameCtrl : MonoBehaviour
{
	public delegate void dgSendStartReq(int totalBet);
	public delegate void dgSendReq();

	private static S4R_JpGameCtrl m_Instance;
	public static S4R_JpGameCtrl Instance
	{
		get { return m_Instance; }
	}

	public S4R_JpBoardMgr m_JpBoardMgr;
	public GameObject m_goJpGame;
	public UIButton m_btnSpin;
	public UISprite m_sptWheel;		// "S4R_JP_<level>"
	public UILabel m_txtWin;

	public dgSendStartReq m_sendStartReq;
	public dgSendReq m_sendSpinReq;
	public dgSendReq m_sendSettleReq;

	public bool IsJpGameFinish = true;

	void Awake()
	{
		m_Instance = this;
		UIEventListener.Get(m_btnSpin.gameObject).onClick = onSpinClick;
		m_goJpGame.SetActive(false);
	}

	public void Spin4RichStart(int totalBet)
	{
		IsJpGameFinish = false;
		m_txtWin.text = "";
		m_btnSpin.isEnabled = false;
		m_goJpGame.SetActive(true);
		// The game plays for the levels that this bet opens.
		m_JpBoardMgr.UpdateJpMode(totalBet);
		m_sendStartReq(totalBet);
	}

	void onSpinClick(GameObject go)
	{
		if (!m_btnSpin.isEnabled)
			return;
		m_btnSpin.isEnabled = false;
		m_sendSpinReq();
	}

	public void onRecvStartAck(iG17_JpInfo info)
	{
		m_btnSpin.isEnabled = true;
	}

	public void onRecvSpinAck(iG17_JpInfo info)
	{
		StartCoroutine(_spin(info));
	}

	public void onRecvSettleAck(iG17_JpInfo info)
	{
		m_JpBoardMgr.SetJpValues(info.m_vecJpValues, false);
		StartCoroutine(_finish());
	}

	public void onBroadcastJpAck(iG17_JpInfo info)
	{
		m_JpBoardMgr.SetJpValues(info.m_vecJpValues, true);
	}

	// The wheel runs through the levels for two seconds and lands on the one won.
	IEnumerator _spin(iG17_JpInfo info)
	{
		for (int i = 0; i < 20; i++)
		{
			m_sptWheel.spriteName = "S4R_JP_" + (i % m_JpBoardMgr.m_vecTxtJp.Count);
			yield return new WaitForSeconds(0.1f);
		}
		m_sptWheel.spriteName = "S4R_JP_" + info.m_iJpLevel;
		m_txtWin.text = info.m_iJpWin.ToString();
		Debug.Log("Spin4Rich: JP " + info.m_iJpLevel + " wins " + info.m_iJpWin);
		m_sendSettleReq();
	}

	IEnumerator _finish()
	{
		yield return new WaitForSeconds(1.5f);
		m_goJpGame.SetActive(false);
		IsJpGameFinish = true;
	}
}
