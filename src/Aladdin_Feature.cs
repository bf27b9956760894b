using System.Collections;
using UnityEngine;
using Aladdin;

/// <summary>
/// The feature: its panel shows the feature's win for its show time, then the slot bar shows the spin's
/// whole win.
/// </summary>
public class Aladdin_Feature : MonoBehaviour
{
	public GameObject m_goFeature;
	public UILabel m_lblWin;
	public float m_fShowTime = 3.0f;

	public void Play(Aladdin_MainGame.cbFunc onDone)
	{
		StartCoroutine(_play(onDone));
	}

	IEnumerator _play(Aladdin_MainGame.cbFunc onDone)
	{
		m_lblWin.text = Aladdin_GameData.m_iFeatureWin.ToString();
		m_goFeature.SetActive(true);
		yield return new WaitForSeconds(m_fShowTime);
		m_goFeature.SetActive(false);
		Aladdin_GlobalResource.Instance.SlotBar.SetWinMoneyNow(Aladdin_GameData.m_totalWin);
		onDone();
	}
}
