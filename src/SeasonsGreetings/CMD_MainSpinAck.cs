using System.Collections.Generic;
using Gt2.Serialization;

namespace SeasonsGreetings {
    /// <summary>
    /// The server's answer to a main-game spin: the prize type (0 none, 1 line win, 4 to 6 the free-game
    /// prize), the 15 cells' symbols, the winning lines and their total.
    /// </summary>
    class CMD_MainSpinAck : Serializable {
        public int m_prizeType;
        public List<byte> m_mainReelFace = new List<byte>();
        public List<CMD_LineInfo> m_lineInfo = new List<CMD_LineInfo>();
        public int m_totalWin;

        public void GetObjectData(SerializationInfo info) {
            info.AddValue(() => m_prizeType);
            info.AddValue(() => m_mainReelFace);
            info.AddValue(() => m_lineInfo);
            info.AddValue(() => m_totalWin);
        }
    }
}
