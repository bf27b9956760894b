using UnityEngine;

/// <summary>
/// One reel of three cells: slot 0 of ctrlRealSprite is the bottom row and slot 2 the top. While m_bStartScroll
/// is set the reel scrolls its strip down a cell at a time. Its stop face waits in ctrlFakeSprite (slots 0-2, slot
/// 3 a symbol above them); once the slow stop is asked it comes in from the top, bottom symbol first, and after
/// three cells the reel ends.
/// </summary>
public class Laura_WheelScroll : MonoBehaviour
{
	public enum State
	{
		NONE,
		SCROLL,
		DONE,
	}

	public UISprite[] ctrlRealSprite;
	public UISprite[] ctrlFakeSprite;
	public string m_szSymbolPrefix = "symbol_";

	public bool m_bStartScroll = false;
	public bool m_bSlowStopState = false;
	public bool m_bEnd = true;
	public State m_stu = State.DONE;

	sbyte[] m_aryStrip;
	int m_iStripPos;
	float m_fSpeed;
	float m_fMoved;
	int m_iLanded;

	/// <summary>Scrolls the strip at speed cells a second, from a random place on it.</summary>
	public void startRealScroll(int speed, sbyte[] strip, int reel)
	{
		m_fSpeed = speed;
		m_aryStrip = strip;
		m_iStripPos = Random.Range(0, strip.Length);
		m_fMoved = 0;
		m_iLanded = 0;
		m_bSlowStopState = false;
		m_bEnd = false;
		m_stu = State.SCROLL;
	}

	public void SetSymbol(UISprite slot, int symbolId)
	{
		slot.spriteName = m_szSymbolPrefix + symbolId;
	}

	/// <summary>Shows the stop face at once.</summary>
	public void NowStop()
	{
		for (int i = 0; i < 3; i++)
		{
			ctrlRealSprite[i].spriteName = ctrlFakeSprite[i].spriteName;
		}
		m_bSlowStopState = false;
	}

	void Update()
	{
		if (!m_bStartScroll && !m_bSlowStopState)
		{
			return;
		}

		for (m_fMoved += m_fSpeed * Time.deltaTime; m_fMoved >= 1 && (m_bStartScroll || m_bSlowStopState); m_fMoved -= 1)
		{
			// Every cell moves down one row; the bottom one leaves and a new one comes in at the top.
			for (int i = 0; i < 2; i++)
			{
				ctrlRealSprite[i].spriteName = ctrlRealSprite[i + 1].spriteName;
			}

			if (m_bStartScroll)
			{
				m_iStripPos = (m_iStripPos + 1) % m_aryStrip.Length;
				SetSymbol(ctrlRealSprite[2], m_aryStrip[m_iStripPos]);
			}
			else
			{
				ctrlRealSprite[2].spriteName = ctrlFakeSprite[m_iLanded].spriteName;
				if (++m_iLanded == 3)
				{
					m_bSlowStopState = false;
					m_bEnd = true;
					m_stu = State.DONE;
				}
			}
		}
	}
}
