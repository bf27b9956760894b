using UnityEngine;

/// <summary>
/// The bonus game's bottom bar: the bet, the total bet and the win so far.
/// </summary>
public class Africa_BonusBotBar : MonoBehaviour
{
	public UILabel m_txtBet;
	public UILabel m_txtTotalBet;
	public IG_NumberAnimation m_numaniWin;

	/// <summary>
	/// Shows the bet of the spin that led here.
	/// </summary>
	public void init()
	{
		m_txtTotalBet.text = Africa_GameData.m_iTotalBet + "";
		m_txtBet.text = Africa_GameData.m_iTotalBet / Africa_LineGrid.Instance.lineGridNum.GetLength(0) + "";
		m_numaniWin.SetTargetNumberNow(0);
	}
}
