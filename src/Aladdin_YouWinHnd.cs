using System.Collections;
using UnityEngine;

/// <summary>
/// The You-Win and Big-Win banners: one shows the win for its show time, then the main game goes on.
/// </summary>
public class Aladdin_YouWinHnd : MonoBehaviour
{
	public GameObject m_goYouWin;
	public UILabel m_lblYouWin;
	public GameObject m_goBigWin;
	public UILabel m_lblBigWin;
	public float m_fShowTime = 3.0f;

	public void _init()
	{
		StopAllCoroutines();
		m_goYouWin.SetActive(false);
		m_goBigWin.SetActive(false);
	}

	public void ShowYouWin(int win)
	{
		StartCoroutine(_show(m_goYouWin, m_lblYouWin, win));
	}

	public void ShowBigWin(int win)
	{
		StartCoroutine(_show(m_goBigWin, m_lblBigWin, win));
	}

	IEnumerator _show(GameObject banner, UILabel label, int win)
	{
		label.text = win.ToString();
		banner.SetActive(true);
		yield return new WaitForSeconds(m_fShowTime);
		banner.SetActive(false);
		Aladdin_GlobalResource.Instance.MainGameMgr.onShowYouWinOK();
	}
}
