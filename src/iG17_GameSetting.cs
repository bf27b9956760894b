using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The bonus game's odds, in the join data.
/// </summary>
public class iG17_GameSetting : Serializable {
	// Odds of the five animals, lion first
	public List<int>	m_vecBonusSymbolOdds	= new List<int>();
	// Multiplier of each of the ten stages
	public List<int>	m_vecBonusLevelOdds		= new List<int>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<int>>(	() => this.m_vecBonusSymbolOdds);
		info.AddValue<List<int>>(	() => this.m_vecBonusLevelOdds);
	}
}
