using UnityEngine;

/// <summary>
/// The line-number marks beside the reels: lit, or dark while a banner shows.
/// </summary>
public class Aladdin_NumMark : MonoBehaviour
{
	public UISprite[] m_Marks;

	public void _init()
	{
		for (int i = 0; i < m_Marks.Length; i++)
			m_Marks[i].color = Color.white;
	}

	public void _Dark()
	{
		for (int i = 0; i < m_Marks.Length; i++)
			m_Marks[i].color = Color.gray;
	}
}
