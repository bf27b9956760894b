using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The five reels. After the spin ack (m_bCanStop) it lets the first reel stop once m_fchkStopTime runs out;
/// Africa_MainGame lets the others stop one by one.
/// </summary>
public class WheelMgr : MonoBehaviour
{
	public List<WheelGridHnd> m_GridHnd;
	public bool m_bCanStop = false;
	public bool m_bIsStopBtnPress = false;
	// Time since the spin ack; the first reel stops at m_fFirstStopTime
	public float m_fchkStopTime = 0f;
	public float m_fFirstStopTime = 1f;

	void Update()
	{
		if (!m_bCanStop)
			return;
		m_fchkStopTime += Time.deltaTime;
		if (m_fchkStopTime >= m_fFirstStopTime)
		{
			m_bCanStop = false;
			m_GridHnd[0].m_bReelIsDoStop = true;
		}
	}

	// The face is 15 cells row by row: reel i shows cells i, i+5 and i+10.
	public void setFirstSptReelFace(int[] face)
	{
		for (int i = 0; i < m_GridHnd.Count; i++)
			m_GridHnd[i].showSymbols(new int[] { face[i], face[i + 5], face[i + 10] });
	}

	public void setResultReelFace(int[] face)
	{
		m_fchkStopTime = 0f;
		for (int i = 0; i < m_GridHnd.Count; i++)
			m_GridHnd[i].m_vecResultSymbolID = new int[] { face[i], face[i + 5], face[i + 10] };
	}

	public bool checkAllReelStop()
	{
		return m_GridHnd.TrueForAll(reel => !reel.m_bRolling);
	}

	/// <summary>
	/// Plays the wild on each of reels 1-3 that the main face fills with wilds.
	/// </summary>
	public void CanShowWild()
	{
		List<int> face = Africa_GameData.m_vecMainReelFace;
		for (int i = 1; i < 4; i++)
		{
			if (face[i] == ConstInGame.Symbol_Wild && face[i + 5] == ConstInGame.Symbol_Wild && face[i + 10] == ConstInGame.Symbol_Wild)
				m_GridHnd[i].StartCoroutine(m_GridHnd[i].showWild());
		}
	}

	public void openAllGridSprite()
	{
		foreach (WheelGridHnd reel in m_GridHnd)
			foreach (UISprite spt in reel.m_vecSptReel)
				spt.gameObject.SetActive(true);
	}
}
