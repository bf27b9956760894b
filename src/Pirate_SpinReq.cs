using Gt2.Serialization;

/// <summary>
/// A spin request: the line bet on all lines.
/// </summary>
public class Pirate_SpinReq : Serializable
{
    public int m_iLineBet;

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue<int>(() => this.m_iLineBet);
    }
}
