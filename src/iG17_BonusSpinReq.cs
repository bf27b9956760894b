using Gt2.Serialization;

/// <summary>
/// A pick in the bonus game: the map spot.
/// </summary>
public class iG17_BonusSpinReq : Serializable {
	public int	m_iSlot;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() => this.m_iSlot);
	}
}
