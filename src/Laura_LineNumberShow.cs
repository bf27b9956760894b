using UnityEngine;

/// <summary>
/// The numbers of the 15 lines beside the reels (its children, line 1 first): the winning lines' numbers show. It
/// also marks in wildx2 the winning wilds that the dinosaur bombed, which double the lines they win on.
/// </summary>
public class Laura_LineNumberShow : MonoBehaviour
{
	public static int[] wildx2 = new int[15];

	public void Show(bool bShowWin)
	{
		Laura_MWinInfo info = Laura_GameData.m_sMWinInfo;
		for (int i = 0; i < 15; i++)
		{
			this.transform.GetChild(i).gameObject.SetActive(bShowWin && info.m_sLineInfo[i].m_iLWinIs != 0);
			wildx2[i] = (bShowWin && info.m_cSymWinIs[i] != 0 && info.m_iSymPreWild[i] != info.m_iSymFinalWild[i]) ? 1 : 0;
		}
	}
}
