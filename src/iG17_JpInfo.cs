using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The Spin4Rich jackpot's messages: the total bet it was started with, the JP level won (-1 none yet), its win
/// and the board's values.
/// </summary>
public class iG17_JpInfo : Serializable {
	public int			m_iTotalBet;
	public int			m_iJpLevel	= -1;
	public int			m_iJpWin;
	public List<int>	m_vecJpValues	= new List<int>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() => this.m_iTotalBet);
		info.AddValue<int>(			() => this.m_iJpLevel);
		info.AddValue<int>(			() => this.m_iJpWin);
		info.AddValue<List<int>>(	() => this.m_vecJpValues);
	}
}
