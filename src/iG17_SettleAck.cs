using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// A spin's settlement: the win, all 50 lines in line order, and the next status (Africa_GameData.enGameState).
/// </summary>
public class iG17_SettleAck : Serializable {
	public int					m_iTotalWin;
	public List<iG17_WinLine>	m_vecWinLines	= new List<iG17_WinLine>();
	public int					m_iNextStatus;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(					() => this.m_iTotalWin);
		info.AddValue<List<iG17_WinLine>>(	() => this.m_vecWinLines);
		info.AddValue<int>(					() => this.m_iNextStatus);
	}
}
