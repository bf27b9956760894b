using System.Collections.Generic;
using Gt2.Serialization;

namespace iGame16
{
    /// <summary>
    /// A free spin, in its ack and again in its settle ack: the seven cells, the free games left, the symbol
    /// held on all seven cells (-1 = none), the lines, this spin's win, the free games' total and the game
    /// state that follows.
    /// </summary>
    public class iG16_FreeGame : Serializable
    {
        public List<int> m_vecMainSymbols = new List<int>();
        public int m_iRemainingTimes;
        public int m_iHoldSymbol;
        public List<iG16_WinLine> m_vecWinLines = new List<iG16_WinLine>();
        public int m_iTotalWin;
        public int m_iThisWin;
        public int m_iNextGameState;

        public void GetObjectData(SerializationInfo info)
        {
            info.AddValue<List<int>>(() => this.m_vecMainSymbols);
            info.AddValue<int>(() => this.m_iRemainingTimes);
            info.AddValue<int>(() => this.m_iHoldSymbol);
            info.AddValue<List<iG16_WinLine>>(() => this.m_vecWinLines);
            info.AddValue<int>(() => this.m_iTotalWin);
            info.AddValue<int>(() => this.m_iThisWin);
            info.AddValue<int>(() => this.m_iNextGameState);
        }
    }
}
