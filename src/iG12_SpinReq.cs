using Gt2.Serialization;

/// <summary>
/// A spin request: the total bet and the lines played.
/// </summary>
public class iG12_SpinReq : Serializable {
	public int	m_iTotalBet;
	public int	m_iLineNum;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() => this.m_iTotalBet);
		info.AddValue<int>(	() => this.m_iLineNum);
	}
}
