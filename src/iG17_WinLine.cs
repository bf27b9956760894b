using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// One of the 50 lines after a spin, in line order.
/// </summary>
public class iG17_WinLine : Serializable {
	public int			m_iLineIndex;
	public int			m_iLineWinValue;
	// The face cell of each reel on the win, 255 for a reel off it
	public List<byte>	m_vecSymbolWin	= new List<byte>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() => this.m_iLineIndex);
		info.AddValue<int>(			() => this.m_iLineWinValue);
		info.AddValue<List<byte>>(	() => this.m_vecSymbolWin);
	}
}
