using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Spin4Rich JP board: one value label a JP level (mini first), and its lock, shown while the total bet
/// is below the level's gate. Live values roll toward their targets with iG_JpRollingMgr.
/// </summary>
public class S4R_JpBoardMgr : MonoBehaviour
{
	public List<UILabel> m_vecTxtJp;
	public List<GameObject> m_vecGoLock;

	List<int> m_vecLevel = new List<int>();
	float[] m_vecShow = new float[0];
	List<int> m_vecTarget = new List<int>();

	void Update()
	{
		int passTime = (int)(Time.deltaTime * 1000);
		for (int i = 0; i < m_vecShow.Length; i++)
		{
			m_vecShow[i] = iG_JpRollingMgr.Instance.GetRollingValue(m_vecShow[i], m_vecTarget[i], iG_JpRollingMgr.Instance.ROLLING_TYPE_S4R, passTime);
			m_vecTxtJp[i].text = Mathf.FloorToInt(m_vecShow[i]).ToString();
		}
	}

	public void SetJpLevel(List<int> levels)
	{
		m_vecLevel = levels;
	}

	public void UpdateJpMode(int totalBet)
	{
		for (int i = 0; i < m_vecGoLock.Count; i++)
			m_vecGoLock[i].SetActive(totalBet < m_vecLevel[i]);
	}

	public void SetJpValues(List<int> values, bool rolling)
	{
		if (!rolling || m_vecShow.Length != values.Count)
		{
			m_vecShow = new float[values.Count];
			for (int i = 0; i < values.Count; i++)
				m_vecShow[i] = values[i];
		}
		m_vecTarget = values;
		Update();
	}
}
