using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// One of the 15 lines after a spin: its win (0 when it does not win) and a flag for each of its five cells, reel
/// by reel (1 where the cell is in the winning run).
/// </summary>
public class Laura_LineInfo : Serializable {
	public int			m_iLWinIs;
	public List<sbyte>	m_cLSymWinIs	= new List<sbyte>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() => this.m_iLWinIs);
		info.AddValue<List<sbyte>>(	() => this.m_cLSymWinIs);
	}
}
