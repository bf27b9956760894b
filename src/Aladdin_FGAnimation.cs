using System.Collections;
using UnityEngine;

/// <summary>
/// The free game's intro (the free games won) and end (the free game's win) banners, each for its show time.
/// </summary>
public class Aladdin_FGAnimation : MonoBehaviour
{
	public GameObject m_goStart;
	public UILabel m_lblStart;
	public GameObject m_goEnd;
	public UILabel m_lblEnd;
	public float m_fShowTime = 2.0f;

	public IEnumerator PlayStart(int freeCount)
	{
		return _show(m_goStart, m_lblStart, freeCount);
	}

	public IEnumerator PlayEnd(int win)
	{
		return _show(m_goEnd, m_lblEnd, win);
	}

	IEnumerator _show(GameObject banner, UILabel label, int value)
	{
		label.text = value.ToString();
		banner.SetActive(true);
		yield return new WaitForSeconds(m_fShowTime);
		banner.SetActive(false);
	}
}
