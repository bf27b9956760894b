using System.Collections;
using UnityEngine;
using Aladdin;

/// <summary>
/// The genie's wild feature: cell by cell, the flagged cells play the wild animation and then show their
/// symbol of the final face.
/// </summary>
public class Aladdin_FeatureWild : MonoBehaviour
{
	public iG_UISpriteAnimation[] Animation;
	public float m_fCellTime = 0.5f;

	public void Play(int[] wildCells, Aladdin_MainGame.cbFunc onDone)
	{
		StartCoroutine(_play(wildCells, onDone));
	}

	IEnumerator _play(int[] wildCells, Aladdin_MainGame.cbFunc onDone)
	{
		int[] face = Aladdin_GameData.m_BeforemainReelFace.ToArray();
		for (int i = 0; i < wildCells.Length; i++)
		{
			if (wildCells[i] != 1)
				continue;
			Animation[i].gameObject.SetActive(true);
			Animation[i].loop = false;
			Animation[i].ResetToBeginning(true);
			Animation[i].enabled = true;
			yield return new WaitForSeconds(m_fCellTime);
			Animation[i].gameObject.SetActive(false);
			face[i] = Aladdin_GameData.m_mainReelFace[i];
			Aladdin_GlobalResource.Instance.SpinReelCtrl.setSymbolReelGroupData(face);
		}
		onDone();
	}
}
