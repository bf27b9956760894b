/*
 * Runs sprite animations on the 15 reel cells: looping wild or free-symbol animations on winning
 * cells, a one-shot bomb on a single cell, and a two-stage jackpot animation. Cell i uses
 * Animation[i], Sprite[i] and child i of this transform, and the child is shown while its
 * animation plays. Atlas[0], Atlas[1] and Atlas[2] supply the wild/free, bomb and jackpot frames.
 * Passing false to either coroutine hides all 15 children and resets their animations.
 */
using UnityEngine;
using System.Collections;

public class Laura_SymbolAnimation : MonoBehaviour 
{
	public iG_UISpriteAnimation[] Animation;
	public UISprite[] Sprite;
	public UIAtlas[] Atlas;

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// true starts a looping animation on each winning cell whose final symbol code is 1 ("wild_")
	/// or 13 ("free_"), then waits 2 s so a caller yielding on it pauses. Other winning cells are
	/// left alone.
	/// </summary>
	public System.Collections.IEnumerator ContinueShow(bool bContinue)
	{
		if (bContinue)
		{
			for (int i = 0; i < 15; i++)
			{
				if (Laura_GameData.m_sMWinInfo.m_cSymWinIs[i] != 0)
				{
					if (Laura_GameData.m_sMWinInfo.m_iSymFinalWild[i] == 1)
					{
						// The animation restarts from its first frame, and the sprite gets the
						// first frame's name and is resized before the child is shown.
						Animation[i].ResetToBeginning(false);
						Animation[i].enabled = true;
						Animation[i].loop = true;
						Animation[i].m_FPS = 8;
						Sprite[i].atlas = Atlas[0];
						Sprite[i].spriteName = "wild_01";
						Sprite[i].MakePixelPerfect();
						Animation[i].namePrefix = "wild_";
						this.transform.GetChild(i).gameObject.SetActive(true);
					}

					if (Laura_GameData.m_sMWinInfo.m_iSymFinalWild[i] == 13)
					{
						Animation[i].ResetToBeginning(false);
						Animation[i].enabled = true;
						Animation[i].loop = true;
						Animation[i].m_FPS = 8;
						Sprite[i].atlas = Atlas[0];
						Sprite[i].spriteName = "free_001";
						Sprite[i].MakePixelPerfect();
						Animation[i].namePrefix = "free_";
						this.transform.GetChild(i).gameObject.SetActive(true);
					}
				}
			}
			
			yield return new WaitForSeconds(2.0f);
		}
		else
		{
			for (int i = 0; i < 15; i++)
			{
				this.transform.GetChild(i).gameObject.SetActive(false);
				Animation[i].ResetToBeginning(true);
			}
		}
	}

	/// <summary>
	/// One-shot animation at 16 fps from Atlas[1] with an empty name prefix. It is called with cell
	/// indices 0..14 from setDinosaurWild.
	/// </summary>
	public void BombAnimation(int cell)
	{
		Animation[cell].ResetToBeginning(false);
		Animation[cell].enabled = true;
		Sprite[cell].atlas = Atlas[1];
		Sprite[cell].spriteName = string.Empty;
		Sprite[cell].MakePixelPerfect();
		Animation[cell].namePrefix = string.Empty;

		Animation[cell].loop = false;
		Animation[cell].m_FPS = 16;
		this.transform.GetChild(cell).gameObject.SetActive(true);
	}

	/// <summary>
	/// Applies to winning cells with a final code of 14 or more, and only when m_winJPValue is
	/// positive. Those cells play the "A" animation once, then after 1 s switch to the looping "B"
	/// animation. The condition is checked again after the wait, so the cells can differ if the
	/// data changed in between.
	/// </summary>
	public System.Collections.IEnumerator JpAnimate(bool bContinue)
	{
		if (bContinue)
		{
			for (int i = 0; i < 15; i++)
			{
				if (Laura_GameData.m_sMWinInfo.m_cSymWinIs[i] != 0 && Laura_GameData.m_sMWinInfo.m_iSymFinalWild[i] >= 14 && Laura_GameData.m_winJPValue > 0)
				{
					Animation[i].ResetToBeginning(false);
					Animation[i].enabled = true;
					Animation[i].loop = false;
					Animation[i].m_FPS = 8;
					Sprite[i].atlas = Atlas[2];
					Sprite[i].spriteName = "Jackpot_S_word_A_01";
					Sprite[i].MakePixelPerfect();
					Animation[i].namePrefix = "Jackpot_S_word_A_";
					this.transform.GetChild(i).gameObject.SetActive(true);
				}
			}
			yield return new WaitForSeconds(1.0f);

			for (int i = 0; i < 15; i++)
			{
				if (Laura_GameData.m_sMWinInfo.m_cSymWinIs[i] != 0 && Laura_GameData.m_sMWinInfo.m_iSymFinalWild[i] >= 14 && Laura_GameData.m_winJPValue > 0)
				{
					Animation[i].ResetToBeginning(false);
					Animation[i].enabled = true;
					Animation[i].loop = true;
					Animation[i].m_FPS = 8;
					Sprite[i].atlas = Atlas[2];
					Sprite[i].spriteName = "Jackpot_S_word_B_01";
					Sprite[i].MakePixelPerfect();
					Animation[i].namePrefix = "Jackpot_S_word_B_";
					this.transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}
		else
		{
			// Hides every cell and resets its animation, whether or not it was used.
			for (int i = 0; i < 15; i++)
			{
				this.transform.GetChild(i).gameObject.SetActive(false);
				Animation[i].ResetToBeginning(true);
			}
		}
	}
}
