using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// African Wildlife's theme setting, in the join data.
/// </summary>
public class iG17_ThemeSetting : Serializable {
	public int			m_iRatio;
	// Balance gates for a spin; a max of 0 means none
	public int			m_iMinGate;
	public int			m_iMaxGate;
	public List<int>	m_vecLineBetRange	= new List<int>();
	// Lowest total bet for each JP mode, mode 0 first
	public List<int>	m_pjpLevel			= new List<int>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() => this.m_iRatio);
		info.AddValue<int>(			() => this.m_iMinGate);
		info.AddValue<int>(			() => this.m_iMaxGate);
		info.AddValue<List<int>>(	() => this.m_vecLineBetRange);
		info.AddValue<List<int>>(	() => this.m_pjpLevel);
	}
}
