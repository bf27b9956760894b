using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Aladdin;

/// <summary>
/// Shows the winning lines one after another: each line's line object, and the frames and result symbols of
/// its winning cells. Its one grid covers the 15 cells in face order, so a line's 15 cell flags light them.
/// </summary>
public class Aladdin_ShowResultMgr : iG_ShowResultGridHnd
{
	public delegate void cbPerLine(int index);

	public iG_ShowLineHnd m_LineHnd;
	public float m_fShowLineTime = 1.0f;

	protected override void init()
	{
		lineGrid grid = new lineGrid();
		grid.m_vecMainFaceIndex = new List<int>();
		for (int i = 0; i < m_vecEffectFrame.Count; i++)
			grid.m_vecMainFaceIndex.Add(i);
		grid.m_vecFrame = m_vecEffectFrame;
		grid.m_vecSymbol = m_vecResultSymbol;
		m_vecLineGrid = new List<lineGrid> { grid };
	}

	// The scene loads with the result symbols awake, and nothing shown.
	protected override void Start()
	{
		base.Start();
		clear();
	}

	/// <summary>
	/// Each line in turn, with onPerLine(its position in lines); then onDone.
	/// </summary>
	public void showLineResult(List<int> face, List<iG12_WinLine> lines, Aladdin_MainGame.cbFunc onDone, cbPerLine onPerLine)
	{
		StartCoroutine(_showLines(face, lines, onDone, onPerLine));
	}

	IEnumerator _showLines(List<int> face, List<iG12_WinLine> lines, Aladdin_MainGame.cbFunc onDone, cbPerLine onPerLine)
	{
		for (int i = 0; i < lines.Count; i++)
		{
			m_LineHnd.clear();
			m_LineHnd.ShowLine(lines[i].m_iLineIndex);
			showLineGrid(0, lines[i].m_isSymbolWin, face, true);
			onPerLine(i);
			yield return new WaitForSeconds(m_fShowLineTime);
		}
		m_LineHnd.clear();
		onDone();
	}

	/// <summary>The recovered win so far becomes the free game's win, which its end banner shows.</summary>
	public void RecoverTotalWin()
	{
		Aladdin_GameData.m_iTotalWin = Aladdin_GameData.m_totalWin;
	}
}
