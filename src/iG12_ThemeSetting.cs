using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// Aladdin's theme settings, sent with the join: the credit ratio, the line bets the player steps through
/// and the balance gates (a max gate of 0 or less means none).
/// </summary>
public class iG12_ThemeSetting : Serializable {
	public int			m_iRatio;
	public List<int>	m_vecLineBetRange	= new List<int>();
	public int			m_minGate;
	public int			m_maxGate;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() => this.m_iRatio);
		info.AddValue<List<int>>(	() => this.m_vecLineBetRange);
		info.AddValue<int>(			() => this.m_minGate);
		info.AddValue<int>(			() => this.m_maxGate);
	}
}
