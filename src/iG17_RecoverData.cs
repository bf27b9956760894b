using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// An unfinished round kept by the server, in the join data.
/// </summary>
public class iG17_RecoverData : Serializable {
	// Africa_GameData.enGameState; SPIN_FREEGAME is a bonus round to resume
	public int					m_iStatus;
	public int					m_iRemainingBonusTimes;
	public int					m_iCurLineBet;
	public int					m_iCurSelectLine;
	public int					m_iBonusWin;
	public int					m_iCurBonusLevel;
	// Indexed by map spot (0-13)
	public List<iG17_BonusItem>	m_iBonusGameInfo	= new List<iG17_BonusItem>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(						() => this.m_iStatus);
		info.AddValue<int>(						() => this.m_iRemainingBonusTimes);
		info.AddValue<int>(						() => this.m_iCurLineBet);
		info.AddValue<int>(						() => this.m_iCurSelectLine);
		info.AddValue<int>(						() => this.m_iBonusWin);
		info.AddValue<int>(						() => this.m_iCurBonusLevel);
		info.AddValue<List<iG17_BonusItem>>(	() => this.m_iBonusGameInfo);
	}
}
