using UnityEngine;

/// <summary>
/// The win panel with its You, Big or Mega Win title; the win rolls up and then m_numAniWin's finish callback
/// runs.
/// </summary>
public class Africa_YouWinHnd : MonoBehaviour
{
	public GameObject m_goPanel;
	public GameObject m_goYouWin;
	public GameObject m_goBigWin;
	public GameObject m_goMegaWin;
	public IG_NumberAnimation m_numAniWin;
	public bool isShow = false;

	void Awake()
	{
		clear();
	}

	public void showYouWin(int win)
	{
		_show(m_goYouWin, win);
	}

	public void showBigWin(int win)
	{
		_show(m_goBigWin, win);
	}

	public void showMegaWin(int win)
	{
		_show(m_goMegaWin, win);
	}

	public void clear()
	{
		isShow = false;
		m_goPanel.SetActive(false);
	}

	void _show(GameObject title, int win)
	{
		isShow = true;
		m_goYouWin.SetActive(title == m_goYouWin);
		m_goBigWin.SetActive(title == m_goBigWin);
		m_goMegaWin.SetActive(title == m_goMegaWin);
		m_goPanel.SetActive(true);
		m_numAniWin.SetTargetNumberNow(0);
		m_numAniWin.SetTargetNumber(win);
	}
}
