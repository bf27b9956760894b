using System.Collections.Generic;
using Gt2.Serialization;

namespace iGame16
{
    /// <summary>
    /// A main spin, in its ack and again in its settle ack: the seven cells, the three scatter symbols (for a
    /// sun in the centre), the symbol held on all seven cells (-1 = none), the win and its lines, the game state
    /// that follows (AS_GameState) and the free games it gives.
    /// </summary>
    public class iG16_MainGameSpin : Serializable
    {
        public List<int> m_vecMainSymbols = new List<int>();
        public List<int> m_vecSpecialSymbols = new List<int>();
        public int m_iHoldSymbol;
        public int m_iWin;
        public int m_iNextGameState;
        public List<iG16_WinLine> m_vecWinLines = new List<iG16_WinLine>();
        public int m_iBonusTotalTimes;

        public void GetObjectData(SerializationInfo info)
        {
            info.AddValue<List<int>>(() => this.m_vecMainSymbols);
            info.AddValue<List<int>>(() => this.m_vecSpecialSymbols);
            info.AddValue<int>(() => this.m_iHoldSymbol);
            info.AddValue<int>(() => this.m_iWin);
            info.AddValue<int>(() => this.m_iNextGameState);
            info.AddValue<List<iG16_WinLine>>(() => this.m_vecWinLines);
            info.AddValue<int>(() => this.m_iBonusTotalTimes);
        }
    }
}
