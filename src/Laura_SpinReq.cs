using Gt2.Serialization;

/// <summary>
/// A spin request: the total bet.
/// </summary>
public class Laura_SpinReq : Serializable {
	public int	m_iTotalBet;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() => this.m_iTotalBet);
	}
}
