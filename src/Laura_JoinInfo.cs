using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// Laura's join data: the line bets, the five reels' strips and the face to show (15 cells, row by row).
/// </summary>
public class Laura_JoinInfo : Serializable {
	public List<int>			m_vecLineBetRange	= new List<int>();
	public List<List<sbyte>>	m_vecStrip			= new List<List<sbyte>>();
	public List<sbyte>			m_vecReelFace		= new List<sbyte>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<int>>(			() => this.m_vecLineBetRange);
		info.AddValue<List<List<sbyte>>>(	() => this.m_vecStrip);
		info.AddValue<List<sbyte>>(			() => this.m_vecReelFace);
	}
}
