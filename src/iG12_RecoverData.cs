using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// An unfinished round, sent with the join: a next status of 1 is a free game still running, with its face,
/// total bet, line bet, free-game win so far and free games left, and the main face it started from.
/// </summary>
public class iG12_RecoverData : Serializable {
	public int			m_NextStatus;
	public List<int>	m_specialReelFace	= new List<int>();
	public int			m_NowBet;
	public int			m_NowTotalWin;
	public List<int>	m_mainReelFace		= new List<int>();
	public int			m_curLineBet;
	public int			m_iFreeCount;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() => this.m_NextStatus);
		info.AddValue<List<int>>(	() => this.m_specialReelFace);
		info.AddValue<int>(			() => this.m_NowBet);
		info.AddValue<int>(			() => this.m_NowTotalWin);
		info.AddValue<List<int>>(	() => this.m_mainReelFace);
		info.AddValue<int>(			() => this.m_curLineBet);
		info.AddValue<int>(			() => this.m_iFreeCount);
	}
}
