using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The join data: the line bets, the strip each reel shows while it spins, and the face the reels
/// start on (15 cells, row by row).
/// </summary>
public class Pirate_JoinInfo : Serializable
{
    public List<int> m_vecLineBet = new List<int>();
    public List<List<sbyte>> m_vecReelView = new List<List<sbyte>>();
    public List<int> m_vecFace = new List<int>();

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue<List<int>>(() => this.m_vecLineBet);
        info.AddValue<List<List<sbyte>>>(() => this.m_vecReelView);
        info.AddValue<List<int>>(() => this.m_vecFace);
    }
}
