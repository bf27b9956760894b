using UnityEngine;

/// <summary>
/// The hit boxes over the 15 cells (its children, in cell order). Laura_SetSymbolDark puts the still free box on
/// the paying free symbols; ContinueShow frames every other winning cell with the animated box, or hides them all.
/// </summary>
public class Laura_HitBoxShow : MonoBehaviour
{
	public iG_UISpriteAnimation[] boxAnimation;
	public UISprite[] boxSprite;

	public void ContinueShow(bool bShowWin)
	{
		for (int i = 0; i < 15; i++)
		{
			if (!bShowWin)
			{
				this.transform.GetChild(i).gameObject.SetActive(false);
			}
			else if (Laura_GameData.m_sMWinInfo.m_cSymWinIs[i] != 0 && Laura_GameData.m_sMWinInfo.m_cFreeScattorIs[i] == 0)
			{
				boxAnimation[i].enabled = true;
				boxAnimation[i].ResetToBeginning(false);
				this.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
}
