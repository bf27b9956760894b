using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// A spin's faces (15 cells, row by row): the one the reels stop on, and the one after the wild columns grow.
/// </summary>
public class iG17_SpinAck : Serializable {
	public List<int>	m_vecFirstReelFace	= new List<int>();
	public List<int>	m_vecMainReelFace	= new List<int>();
	public int			m_iTotalBet;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<int>>(	() => this.m_vecFirstReelFace);
		info.AddValue<List<int>>(	() => this.m_vecMainReelFace);
		info.AddValue<int>(			() => this.m_iTotalBet);
	}
}
