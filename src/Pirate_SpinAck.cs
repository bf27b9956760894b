using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// A spin's result: the face the reels stop on and the main face it pays on (bombs turned wild),
/// 15 cells row by row, the winning lines and the total win paid at the settle.
/// </summary>
public class Pirate_SpinAck : Serializable
{
    public List<int> m_vecReelFace = new List<int>();
    public List<int> m_vecMainFace = new List<int>();
    public List<Pirate_WinLine> m_vecWinLines = new List<Pirate_WinLine>();
    public int m_iTotalWin;

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue<List<int>>(() => this.m_vecReelFace);
        info.AddValue<List<int>>(() => this.m_vecMainFace);
        info.AddValue<List<Pirate_WinLine>>(() => this.m_vecWinLines);
        info.AddValue<int>(() => this.m_iTotalWin);
    }
}
