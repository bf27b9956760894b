using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// A spin's result: the face before the wilds and the final face (15 cells, row by row), the winning lines, the
/// total win (lines and feature), the feature flag and its win, and the next status (1: free games follow or go
/// on) with the free games left and the free game's win so far.
/// </summary>
public class iG12_SpinAck : Serializable {
	public List<int>			m_BeforemainReelFace	= new List<int>();
	public List<int>			m_mainReelFace			= new List<int>();
	public List<iG12_WinLine>	m_winLines				= new List<iG12_WinLine>();
	public int					m_totalWin;
	public sbyte				m_cIsFeature;
	public int					m_iFeatureWin;
	public int					m_nextStatus;
	public int					m_iFreeCount;
	public int					m_iFreeTotalWin;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<int>>(			() => this.m_BeforemainReelFace);
		info.AddValue<List<int>>(			() => this.m_mainReelFace);
		info.AddValue<List<iG12_WinLine>>(	() => this.m_winLines);
		info.AddValue<int>(					() => this.m_totalWin);
		info.AddValue<sbyte>(				() => this.m_cIsFeature);
		info.AddValue<int>(					() => this.m_iFeatureWin);
		info.AddValue<int>(					() => this.m_nextStatus);
		info.AddValue<int>(					() => this.m_iFreeCount);
		info.AddValue<int>(					() => this.m_iFreeTotalWin);
	}
}
