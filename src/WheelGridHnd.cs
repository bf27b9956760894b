using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One reel: its strip scrolls through the three cells while rolling; told to stop (m_bReelIsDoStop), it rolls
/// m_fStopTime more and lands on the result, then lets the next reel stop.
/// </summary>
public class WheelGridHnd : MonoBehaviour
{
	public List<int> m_vecReelFace = new List<int>();	// strip
	public int[] m_vecGridSymbolID = new int[3];		// shown, top first
	public int[] m_vecResultSymbolID = new int[3];
	public List<UISprite> m_vecSptReel;
	// 0 the arrow, 1 the wild column, 2-4 the wild cells
	public List<GameObject> m_WildAni;
	public GameObject m_goBigFrame;

	public float m_fSpeed = 20f;		// cells a second
	public float m_fStopTime = 0.3f;
	public float m_fFrameTime = 1.5f;

	public bool m_bRolling = false;
	public bool m_bCanStopNextReel = false;
	public bool m_bShowBigFrame = false;
	public bool m_bBefShowFrame = false;
	public bool m_bReelIsDoStop = false;
	public bool m_bReelStopAudio = false;
	public bool m_bBounsAudioPlay = false;
	public bool m_bIsWildFinished = false;
	public bool m_bStillShowWild = false;

	int m_iStripPos = 0;
	float m_fScroll = 0f;
	float m_fStopWait = 0f;

	void Update()
	{
		if (!m_bRolling)
			return;
		m_fScroll += Time.deltaTime * m_fSpeed;
		for (; m_fScroll >= 1f; m_fScroll -= 1f)
		{
			m_iStripPos = (m_iStripPos + 1) % m_vecReelFace.Count;
			showSymbols(new int[] { m_vecReelFace[m_iStripPos], m_vecReelFace[(m_iStripPos + 1) % m_vecReelFace.Count], m_vecReelFace[(m_iStripPos + 2) % m_vecReelFace.Count] });
		}
		if (m_bReelIsDoStop)
		{
			m_fStopWait += Time.deltaTime;
			if (m_fStopWait >= m_fStopTime)
				land();
		}
	}

	public void showSymbols(int[] ids)
	{
		for (int i = 0; i < 3; i++)
		{
			m_vecGridSymbolID[i] = ids[i];
			m_vecSptReel[i].spriteName = "symbol_" + ids[i].ToString("000");
		}
	}

	public void startRoll()
	{
		m_bRolling = true;
		m_bCanStopNextReel = m_bShowBigFrame = m_bBefShowFrame = m_bReelIsDoStop = false;
		m_bReelStopAudio = m_bBounsAudioPlay = m_bIsWildFinished = m_bStillShowWild = false;
		m_fStopWait = 0f;
	}

	public void isStopClick()
	{
		if (m_bRolling)
			land();
	}

	void land()
	{
		m_bRolling = false;
		m_goBigFrame.SetActive(false);
		showSymbols(m_vecResultSymbolID);
		m_bReelStopAudio = true;
		m_bBounsAudioPlay = System.Array.IndexOf(m_vecResultSymbolID, ConstInGame.Symbol_Bonus) >= 0;
		// The reel before the frames gives a beat before the anticipation starts.
		Invoke("canStopNextReel", m_bBefShowFrame ? 0.5f : 0f);
	}

	void canStopNextReel()
	{
		m_bCanStopNextReel = true;
	}

	/// <summary>
	/// The anticipation: the big frame shows and the reel rolls on m_fFrameTime before it may stop.
	/// </summary>
	public IEnumerator showBigFarme()
	{
		m_goBigFrame.SetActive(true);
		yield return new WaitForSeconds(m_fFrameTime);
		m_bReelIsDoStop = true;
	}

	/// <summary>
	/// The arrow shoots, then the column turns wild.
	/// </summary>
	public IEnumerator showWild()
	{
		m_bStillShowWild = true;
		m_WildAni[0].SetActive(true);
		yield return new WaitForSeconds(0.6f);
		m_WildAni[0].SetActive(false);
		showSymbols(new int[] { ConstInGame.Symbol_Wild, ConstInGame.Symbol_Wild, ConstInGame.Symbol_Wild });
		stillShowWild();
		yield return new WaitForSeconds(0.9f);
		m_bIsWildFinished = true;
	}

	public void stillShowWild()
	{
		for (int i = 1; i < m_WildAni.Count; i++)
			m_WildAni[i].SetActive(true);
	}
}
