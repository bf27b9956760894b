using UnityEngine;

public delegate void FinishRollingCB();

/// <summary>
/// A label that rolls its number to a target over the rolling time, then calls the finish callback
/// (kept until replaced). Setting a number now neither rolls nor calls back.
/// </summary>
public class IG_NumberAnimation : MonoBehaviour
{
	public UILabel m_label;
	public float m_fRollingTime = 1f;

	private int m_iFrom;
	private int m_iNow;
	private int m_iTarget;
	private float m_fPassTime;
	private bool m_bRolling;
	private FinishRollingCB m_cbFinish;

	public int TargetNumber { get { return m_iTarget; } }

	void Awake()
	{
		// Added at run time to a label's object, it rolls that label.
		if (m_label == null)
			m_label = GetComponent<UILabel>();
	}

	public void SetFinishRollingCB(FinishRollingCB cb)
	{
		m_cbFinish = cb;
	}

	public void SetRollingTime(float time)
	{
		m_fRollingTime = time;
	}

	public void SetTargetNumberNow(int number)
	{
		m_bRolling = false;
		m_iFrom = m_iNow = m_iTarget = number;
		m_label.text = number.ToString();
	}

	public void SetTargetNumber(int number)
	{
		m_iFrom = m_iNow;
		m_iTarget = number;
		m_fPassTime = 0;
		m_bRolling = true;
	}

	void Update()
	{
		if (!m_bRolling)
			return;
		m_fPassTime += Time.deltaTime;
		float rate = Mathf.Clamp01(m_fPassTime / m_fRollingTime);
		m_iNow = rate < 1f ? m_iFrom + (int)((m_iTarget - (double)m_iFrom) * rate) : m_iTarget;
		m_label.text = m_iNow.ToString();
		if (rate < 1f)
			return;
		m_bRolling = false;
		if (m_cbFinish != null)
			m_cbFinish();
	}
}
