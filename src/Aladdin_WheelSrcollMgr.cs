using UnityEngine;

/// <summary>
/// The five reels. Faces are 15 cells, row by row (cell = row * 5 + reel). Once the stop face is set, the reels
/// stop by themselves, one after another; StopScroll stops them all at once.
/// </summary>
public class Aladdin_WheelSrcollMgr : MonoBehaviour
{
	public Aladdin_WheelScroll[] WheelScroll;
	// The least time the reels spin, and the time between one reel's stop and the next.
	public float m_fSpinTime = 1.0f;
	public float m_fStopGap = 0.3f;

	private float m_fStartTime;

	public void setSymbolReelGroupData(int[] face)
	{
		for (int i = 0; i < face.Length; i++)
			WheelScroll[i % 5].SetSymbol(i / 5, face[i]);
	}

	public void setSymbolReelPreData(int[] face)
	{
		float stopAt = Mathf.Max(m_fStartTime + m_fSpinTime, Time.time);
		for (int reel = 0; reel < WheelScroll.Length; reel++)
			WheelScroll[reel].SetStopFace(new int[] { face[reel], face[5 + reel], face[10 + reel] }, stopAt, m_fStopGap);
	}

	public void StartScroll(int speed)
	{
		m_fStartTime = Time.time;
		for (int reel = 0; reel < WheelScroll.Length; reel++)
			WheelScroll[reel].StartScroll(speed);
	}

	public void StopScroll()
	{
		for (int reel = 0; reel < WheelScroll.Length; reel++)
			if (!WheelScroll[reel].m_bEnd)
				WheelScroll[reel].NowStop();
	}

	public bool GetIsSpinFinish()
	{
		for (int reel = 0; reel < WheelScroll.Length; reel++)
			if (!WheelScroll[reel].m_bEnd)
				return false;
		return true;
	}

	public void setReelDarkSymbol(int reel, bool dark)
	{
		WheelScroll[reel].SetDark(dark);
	}

	public void setSymbolDarkColor(int cell, bool dark)
	{
		WheelScroll[cell % 5].ctrlRealSprite[cell / 5].color = dark ? Color.gray : Color.white;
	}
}
