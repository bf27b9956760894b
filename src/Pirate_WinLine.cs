using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// One winning line of a spin: the line (0-19), its win, and for each reel the face cell (0-14) of
/// its symbol in the win, 255 for a reel outside the win.
/// </summary>
public class Pirate_WinLine : Serializable
{
    public int m_iLineIndex;
    public int m_iLineWinValue;
    public List<byte> m_vecSymbolWin = new List<byte>();

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue<int>(() => this.m_iLineIndex);
        info.AddValue<int>(() => this.m_iLineWinValue);
        info.AddValue<List<byte>>(() => this.m_vecSymbolWin);
    }
}
