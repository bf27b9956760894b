using System.Collections.Generic;
using Gt2.Serialization;

namespace iGame16
{
    /// <summary>
    /// A Sun Temple pick, in its ack, and the temple's end in the settle ack: the states of the picked level's
    /// symbols with the pick revealed (31 unopened, 32 key or reward, 33-35 prize, 36 game over), what the pick
    /// won (or the gold reward), the temple's total and the game state that follows.
    /// </summary>
    public class iG16_SunTemple : Serializable
    {
        public List<int> m_vecSunTempleButton = new List<int>();
        public int m_iThisWin;
        public int m_iTotalWin;
        public int m_iNextGameState;

        public void GetObjectData(SerializationInfo info)
        {
            info.AddValue<List<int>>(() => this.m_vecSunTempleButton);
            info.AddValue<int>(() => this.m_iThisWin);
            info.AddValue<int>(() => this.m_iTotalWin);
            info.AddValue<int>(() => this.m_iNextGameState);
        }
    }
}
