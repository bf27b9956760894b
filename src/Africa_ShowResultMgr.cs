/*
 * Shows the winning paylines and the win frames of a spin result. ShowLineResult and ShowLineLoop
 * share one coroutine slot, so starting either stops any display still running. Both turn on each
 * line with a positive win value, show the line panel for 1.1 seconds, clear it, then wait 0.5
 * seconds more. Only ShowLineResult records the line indices in m_vecWinLineList and then calls
 * its callback. init hides every line, animation and frame and empties that list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Africa_ShowResultMgr : MonoBehaviour {
	private float m_fShowLineTime = 1.1f;
	public GameObject m_GoLinePanel;
	public GameObject m_GoWinFramePanel;
	public GameObject m_goBonusAniPanel;
	public List<GameObject> m_vecGoLine;
	public List<GameObject> m_vecGoBonusAni;
	public List<GameObject> m_vecGoWinFrame;
	public List<int> m_vecWinLineList;
	Africa_LineGrid LineGrid;
	void Awake () {
		if (m_vecGoLine.Count == 0) {
			Debug.LogError ("請將line照順序拖曳到List中!");
		}
		if (m_vecGoBonusAni.Count == 0) {
			Debug.LogError ("請將BonusAni照順序拖曳到List中!");
		}
		if (m_vecGoWinFrame.Count == 0) {
			Debug.LogError ("請將WinFrame照順序拖曳到List中!");
		}
		m_vecWinLineList.Clear ();
	}

	public void init(){
		m_GoLinePanel.SetActive (false);
		m_GoWinFramePanel.SetActive (false);
		m_vecWinLineList.Clear ();
		for (int i = 0; i < m_vecGoBonusAni.Count; i++) {
			m_vecGoBonusAni[i].SetActive(false);
		}
		for (int i = 0; i < m_vecGoLine.Count; i++) {
			m_vecGoLine [i].SetActive (false);
		}
		disableWinFrame ();
	}
	
	void Start () {
		LineGrid = Africa_LineGrid.Instance;
		// Update has no work, so the component is disabled; coroutines started on it still run.
		enabled = false;
	}

	void Update(){

	}

	IEnumerator m_coroutine;
	public delegate void cbFunc ();
	public cbFunc m_showLineFinishCb;
	public void ShowLineResult (List<iG17_WinLine> vecWinLine, cbFunc cbShowLine = null) {
		// Replacing a running coroutine drops it before its callback, so only the latest caller's
		// callback can fire, about 1.6 seconds after the call.
		m_showLineFinishCb = cbShowLine;
		if (m_coroutine != null) {
			StopCoroutine (m_coroutine);
		}
		m_coroutine = onShowLineResult (vecWinLine);
		StartCoroutine (m_coroutine);
	}

	public void ShowLineLoop (List<iG17_WinLine> vecWinLine) {
		if (m_coroutine != null) {
			StopCoroutine (m_coroutine);
		}
		m_coroutine = onShowLineLoop (vecWinLine);
		StartCoroutine (m_coroutine);
	}

	public void ShowWinFrame (List<iG17_WinLine> vecWinLine) {
		for (int i = 0, len = vecWinLine.Count; i < len; i++) {
			iG17_WinLine line = vecWinLine [i];
			if (line.m_iLineWinValue > 0) {
				showWinFrameGrid (line.m_iLineIndex, line.m_vecSymbolWin);
			}
		}
		m_GoWinFramePanel.SetActive (true);
	}

	/// <summary>
	/// Each of the five entries is either Win_Symbol_Blank or an index into m_vecGoWinFrame, and
	/// the frame at that index is turned on. Frames from earlier lines stay on until
	/// disableWinFrame runs.
	/// </summary>
	public void showWinFrameGrid (int lineIndex, List<byte> vecResult) {
		for (int i = 0; i < 5; i++) {
			if (vecResult [i] != ConstInGame.Win_Symbol_Blank) {
				m_vecGoWinFrame [vecResult [i]].SetActive (true);
			}
		}
	}

	public void disableWinFrame () {
		for (int i = 0; i < m_vecGoWinFrame.Count; i++) {
			m_vecGoWinFrame [i].SetActive (false);
		}
	}

	/// <summary>
	/// 開啟最後贏的線
	/// </summary>
	/// <param name="index">線號</param>
	public void ShowLine (int index, bool bShow = true) {
		// index must lie inside m_vecGoLine; a null slot is skipped.
		if (m_vecGoLine[index] != null) {
			m_vecGoLine [index].SetActive (bShow);
		}
	}

	/// <summary>
	/// 清除線
	/// </summary>
	public void clear () {
		int tmpCount = m_vecGoLine.Count;
		for (int i = 0; i < tmpCount; i++) {
			if (m_vecGoLine [i].activeInHierarchy) {
				m_vecGoLine [i].SetActive (false);
			}
		}
		if (m_GoLinePanel.activeInHierarchy) {
			m_GoLinePanel.SetActive (false);
		}
	}

	IEnumerator onShowLineResult (List<iG17_WinLine> vecWinLine) {
		int len = vecWinLine.Count;

		for (int i = 0; i < len; i++) {
			iG17_WinLine line = vecWinLine [i];
			if (line.m_iLineWinValue > 0) {
				ShowLine (line.m_iLineIndex);
				// The list is cleared only in Awake and init, so indices from successive results
				// accumulate until one of those runs.
				m_vecWinLineList.Add (line.m_iLineIndex);
			}
		}
		m_GoLinePanel.SetActive (true);
		yield return new WaitForSeconds (m_fShowLineTime);

		clear ();
		yield return new WaitForSeconds (0.5f);
		if (m_showLineFinishCb != null) {
			m_showLineFinishCb ();
		}
	}


	IEnumerator onShowLineLoop (List<iG17_WinLine> vecWinLine) {
		int len = vecWinLine.Count;

		for (int i = 0; i < len; i++) {
			iG17_WinLine line = vecWinLine [i];
			if (line.m_iLineWinValue > 0) {
				ShowLine (line.m_iLineIndex);
			}
		}
		m_GoLinePanel.SetActive (true);
		yield return new WaitForSeconds (m_fShowLineTime);

		clear ();
		yield return new WaitForSeconds (0.5f);
	}
}
