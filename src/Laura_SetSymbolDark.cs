/*
 * Dims all 15 reel cells, then lights the winning cells of each winning payline one line at a
 * time, half a second apart. It finishes by lighting the free-game scatter cells. Show is a
 * coroutine that reads the win record in Laura_GameData. LineCells turns a line number into five
 * cell indices, and LastShownLine carries the previous line forward so it can be dimmed again.
 * ContinueShow brings the cells back to full colour afterwards.
 */
using UnityEngine;




public class Laura_SetSymbolDark : MonoBehaviour
{
	/// <summary>
	/// Indexed by cell number 0..14, so it must hold at least 15 sprites.
	/// </summary>
	public UISprite[] ctrlReelScript;

	int LastShownLine;
	Laura_HitBoxShow HitBox;

	/// <summary>
	/// Row i gives, for payline i, the cell on each of the five reels; entry j is always a cell of
	/// reel j (cell % 5 == j). Example: row 3 {0, 6, 12, 8, 4} passes through reels 0..4 in a V
	/// shape.
	/// </summary>
	int[,] LineCells = 
		new int[,]{{5, 6, 7, 8, 9},
				   {0, 1, 2, 3, 4},
				   {10, 11, 12, 13, 14},
				   {0, 6, 12, 8, 4},
				   {10, 6, 2, 8, 14},
				   {5, 1, 2, 3, 9},
				   {5, 11, 12, 13, 9},
				   {0, 1, 7, 13, 14},
				   {10, 11, 7, 3, 4},
				   {5, 11, 7, 3, 9},
				   {5, 1, 7, 13, 9},
				   {0, 6, 7, 8, 4},
				   {10, 6, 7, 8, 14},
				   {0, 6, 2, 8, 4},
				   {10, 6, 12, 8, 14}};

	// Use this for initialization
	void Start()
	{
		// HitBox is used only in the scatter phase of Show.
		HitBox = Laura_GlobalResource.Instance.HitBox;
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	public System.Collections.IEnumerator Show()
	{
		// Everything starts gray so that only the lit cells stand out.
		for (int i = 0; i < 15; i++)
		{
			ctrlReelScript[i].color = Color.gray;
		}

		for (int i = 0; i < 15; i++)
		{
			if (Laura_GameData.m_sMWinInfo.m_sLineInfo[i].m_iLWinIs != 0)
			{
				for (int j = 0; j < 5; j++)
				{
					// Re-dims the previously shown line before lighting the next; LastShownLine
					// starts at 0, so the first pass dims line 0.
					ctrlReelScript[LineCells[LastShownLine, j]].color = Color.gray;
				}

				for (int j = 0; j < 5; j++)
				{
					// Only the cells flagged as part of this line's win are lit; the line's other
					// cells stay gray.
					if (Laura_GameData.m_sMWinInfo.m_sLineInfo[i].m_cLSymWinIs[j] != 0)
					{
						ctrlReelScript[LineCells[i, j]].color = new Color(255f, 255f, 255f);
					}
				}

				yield return new WaitForSeconds(0.5f);

				// Set after the wait so that the next winning line dims this one first.
				LastShownLine = i;
			}
		}

		// Scatter phase: the last line is dimmed, and each scatter cell gets its hit box shown
		// with the "HitWin_Free" sprite and its animation turned off.
		if (Laura_GameData.m_sMWinInfo.m_iFreeScattorOdds > 0)
		{
			for (int j = 0; j < 5; j++)
			{
				ctrlReelScript[LineCells[LastShownLine, j]].color = Color.gray;
			}

			for (int i = 0; i < 15; i++)
			{
				if (Laura_GameData.m_sMWinInfo.m_cFreeScattorIs[i] != 0)
				{
					HitBox.boxAnimation[i].enabled = false;
					HitBox.boxSprite[i].spriteName = "HitWin_Free";
					HitBox.transform.GetChild(i).gameObject.SetActive(true);
					ctrlReelScript[i].color = new Color(255f, 255f, 255f);
				}
			}
		}
	}

	/// <summary>
	/// true lights only the cells flagged in m_cSymWinIs and leaves the rest as they are; false
	/// lights all 15.
	/// </summary>
	public void ContinueShow(bool bShowWin)
	{
		if (bShowWin)
		{
			for (int i = 0; i < 15; i++)
			{
				if (Laura_GameData.m_sMWinInfo.m_cSymWinIs[i] != 0)
				{
					ctrlReelScript[i].color = new Color(255f, 255f, 255f);
				}
			}
		}
		else
		{
			for (int i = 0; i < 15; i++)
			{
				ctrlReelScript[i].color = new Color(255f, 255f, 255f);
			}
		}
	}
}
