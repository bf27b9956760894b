using Gt2.Serialization;

/// <summary>
/// A spin's result: the win information, the total win (lines, free symbols and jackpot), the jackpot won and the
/// free games left.
/// </summary>
public class Laura_SpinAck : Serializable {
	public Laura_MWinInfo	m_sMWinInfo		= new Laura_MWinInfo();
	public int				m_iTotalWin;
	public int				m_winJPValue;
	public int				m_iFreeCount;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<Laura_MWinInfo>(	() => this.m_sMWinInfo);
		info.AddValue<int>(				() => this.m_iTotalWin);
		info.AddValue<int>(				() => this.m_winJPValue);
		info.AddValue<int>(				() => this.m_iFreeCount);
	}
}
