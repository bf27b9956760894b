using Gt2.Serialization;

namespace SeasonsGreetings {
    /// <summary>
    /// One winning line of a spin: its number (from 1), how many cells from the left win, and its win.
    /// </summary>
    class CMD_LineInfo : Serializable {
        public int m_lineNo;
        public int m_lineLen;
        public int m_lineWin;

        public void GetObjectData(SerializationInfo info) {
            info.AddValue(() => m_lineNo);
            info.AddValue(() => m_lineLen);
            info.AddValue(() => m_lineWin);
        }
    }
}
