using Gt2.Serialization;

/// <summary>
/// The bonus game's state, in each bonus ack: stage, tries left, the last pick's item, the win so far and the
/// next status (2 while the round goes on).
/// </summary>
public class iG17_BonusInfo : Serializable {
	public int	m_iCurBonusLevel;
	public int	m_iRemainingBonusTimes;
	public int	m_iBonusItem;
	public int	m_iAccumulateBonusWin;
	public int	m_iNextStatus;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() => this.m_iCurBonusLevel);
		info.AddValue<int>(	() => this.m_iRemainingBonusTimes);
		info.AddValue<int>(	() => this.m_iBonusItem);
		info.AddValue<int>(	() => this.m_iAccumulateBonusWin);
		info.AddValue<int>(	() => this.m_iNextStatus);
	}
}
