using System.Collections.Generic;
using UnityEngine;
using Aladdin;

/// <summary>
/// Animated overlays on the 15 cells (face order): a winning cell loops its symbol's frames ("ani_<symbol>_").
/// </summary>
public class Aladdin_SymbolAnimation : MonoBehaviour
{
	public iG_UISpriteAnimation[] Animation;

	public void init()
	{
		for (int i = 0; i < Animation.Length; i++)
		{
			Animation[i].enabled = false;
			Animation[i].gameObject.SetActive(false);
		}
	}

	public void PlayAnimation(List<byte> isSymbolWin)
	{
		for (int i = 0; i < Animation.Length; i++)
		{
			if (isSymbolWin[i] != 1)
				continue;
			Animation[i].gameObject.SetActive(true);
			Animation[i].namePrefix = "ani_" + Aladdin_GameData.m_mainReelFace[i] + "_";
			Animation[i].loop = true;
			Animation[i].ResetToBeginning(true);
			Animation[i].enabled = true;
		}
	}
}
