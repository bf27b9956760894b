using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// One winning line: its index (from 0), a flag for each of the 15 cells (1 where the cell wins on this line)
/// and its win.
/// </summary>
public class iG12_WinLine : Serializable {
	public int			m_iLineIndex;
	public List<byte>	m_isSymbolWin	= new List<byte>();
	public int			m_lineWin;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() => this.m_iLineIndex);
		info.AddValue<List<byte>>(	() => this.m_isSymbolWin);
		info.AddValue<int>(			() => this.m_lineWin);
	}
}
