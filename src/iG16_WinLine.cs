using Gt2.Serialization;

namespace iGame16
{
    /// <summary>
    /// A winning line: its index in AmazonStar_Define.LineInfo and what it pays.
    /// </summary>
    public class iG16_WinLine : Serializable
    {
        public int m_lineIndex;
        public int m_lineWin;

        public void GetObjectData(SerializationInfo info)
        {
            info.AddValue<int>(() => this.m_lineIndex);
            info.AddValue<int>(() => this.m_lineWin);
        }
    }
}
