using System.Collections;
using UnityEngine;

/// <summary>
/// The "free games again" banner: the free games added by a retrigger, for its show time.
/// </summary>
public class Aladdin_FreeAgainAni : MonoBehaviour
{
	public GameObject m_goAgain;
	public UILabel m_lblAdded;
	public float m_fShowTime = 2.0f;

	public IEnumerator Play(int added)
	{
		m_lblAdded.text = added.ToString();
		m_goAgain.SetActive(true);
		yield return new WaitForSeconds(m_fShowTime);
		m_goAgain.SetActive(false);
	}
}
