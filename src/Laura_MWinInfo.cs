using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// A spin's win information, 15 cells row by row (cell = row * 5 + reel): the free symbols on the face, the free
/// symbols' odds (0 unless they pay), the winning cells, the face before and after the dinosaur's bombs, and the
/// 15 lines.
/// </summary>
public class Laura_MWinInfo : Serializable {
	public List<sbyte>			m_cFreeScattorIs	= new List<sbyte>();
	public int					m_iFreeScattorOdds;
	public List<sbyte>			m_cSymWinIs			= new List<sbyte>();
	public List<int>			m_iSymPreWild		= new List<int>();
	public List<int>			m_iSymFinalWild		= new List<int>();
	public List<Laura_LineInfo>	m_sLineInfo			= new List<Laura_LineInfo>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<sbyte>>(				() => this.m_cFreeScattorIs);
		info.AddValue<int>(						() => this.m_iFreeScattorOdds);
		info.AddValue<List<sbyte>>(				() => this.m_cSymWinIs);
		info.AddValue<List<int>>(				() => this.m_iSymPreWild);
		info.AddValue<List<int>>(				() => this.m_iSymFinalWild);
		info.AddValue<List<Laura_LineInfo>>(	() => this.m_sLineInfo);
	}
}
