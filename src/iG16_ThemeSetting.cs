using System.Collections.Generic;
using Gt2.Serialization;

namespace iGame16
{
    /// <summary>
    /// Sent at join: the line bets offered (in server units, times m_iRatio for the client), and the balance
    /// range within which a spin is allowed (m_iMaxGate 0 = no upper gate).
    /// </summary>
    public class iG16_ThemeSetting : Serializable
    {
        public List<int> m_vecLineBetRange = new List<int>();
        public int m_iRatio;
        public int m_iMinGate;
        public int m_iMaxGate;

        public void GetObjectData(SerializationInfo info)
        {
            info.AddValue<List<int>>(() => this.m_vecLineBetRange);
            info.AddValue<int>(() => this.m_iRatio);
            info.AddValue<int>(() => this.m_iMinGate);
            info.AddValue<int>(() => this.m_iMaxGate);
        }
    }
}
