using Gt2.Serialization;

/// <summary>
/// A spin request: the bet per line and the lines played.
/// </summary>
public class iG17_SpinReq : Serializable {
	public int	m_iLineBet;
	public int	m_iLineNum;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() => this.m_iLineBet);
		info.AddValue<int>(	() => this.m_iLineNum);
	}
}
