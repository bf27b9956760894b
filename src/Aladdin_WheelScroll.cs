using UnityEngine;

/// <summary>
/// One reel of three cells (top row first). While it scrolls, symbols move down a cell at a time and random
/// ones come in at the top; once its stop face is set and its stop time has come, the stop face comes in
/// instead, and when it fills the three cells the reel ends.
/// </summary>
public class Aladdin_WheelScroll : MonoBehaviour
{
	public UISprite[] ctrlRealSprite;
	public string m_szSymbolPrefix = "symbol_";
	public int m_iSymbolNum = 11;
	public bool m_bEnd = true;

	private int m_iReel;
	private float m_fSpeed;
	private float m_fMoved;
	private int[] m_aryStop;
	private float m_fStopAt;
	private int m_iLanded;

	public void JoinInit(int reel)
	{
		m_iReel = reel;
		m_fSpeed = 0;
		m_bEnd = true;
		SetDark(false);
	}

	public void SetSymbol(int row, int symbol)
	{
		ctrlRealSprite[row].spriteName = m_szSymbolPrefix + symbol;
	}

	/// <summary>Scrolls at speed cells a second until a stop face is set and due.</summary>
	public void StartScroll(int speed)
	{
		m_fSpeed = speed;
		m_fMoved = 0;
		m_aryStop = null;
		m_iLanded = 0;
		m_bEnd = false;
		SetDark(false);
	}

	/// <summary>
	/// The three symbols to stop on (top first); they come in from the first reel's stop time on, one gap
	/// later for each reel before this one (as JoinInit numbered it).
	/// </summary>
	public void SetStopFace(int[] symbols, float firstStopAt, float gap)
	{
		m_aryStop = symbols;
		m_fStopAt = firstStopAt + m_iReel * gap;
	}

	/// <summary>Shows the stop face at once.</summary>
	public void NowStop()
	{
		for (int row = 0; row < ctrlRealSprite.Length; row++)
			SetSymbol(row, m_aryStop[row]);
		m_fSpeed = 0;
		m_bEnd = true;
	}

	public void SetDark(bool dark)
	{
		for (int row = 0; row < ctrlRealSprite.Length; row++)
			ctrlRealSprite[row].color = dark ? Color.gray : Color.white;
	}

	void Update()
	{
		if (m_bEnd)
			return;
		for (m_fMoved += m_fSpeed * Time.deltaTime; m_fMoved >= 1 && !m_bEnd; m_fMoved -= 1)
		{
			// Every cell moves down one row; the bottom row's symbol leaves.
			for (int row = ctrlRealSprite.Length - 1; row > 0; row--)
				ctrlRealSprite[row].spriteName = ctrlRealSprite[row - 1].spriteName;

			if (m_aryStop != null && Time.time >= m_fStopAt)
			{
				// The stop face comes in bottom row first, so after three moves it fills the reel.
				SetSymbol(0, m_aryStop[ctrlRealSprite.Length - 1 - m_iLanded]);
				if (++m_iLanded == ctrlRealSprite.Length)
					NowStop();
			}
			else
			{
				SetSymbol(0, Random.Range(0, m_iSymbolNum));
			}
		}
	}
}
