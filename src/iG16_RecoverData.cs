using System.Collections.Generic;
using Gt2.Serialization;

namespace iGame16
{
    /// <summary>
    /// Sent at join: where the player left off. The game state (AS_GameState), the last face of the seven
    /// wheels, and for an unfinished feature its line bet, free games left, win so far, and the Sun Temple level
    /// (0-2, 3 = reward due) with its symbols' states.
    /// </summary>
    public class iG16_RecoverData : Serializable
    {
        public int m_iGameState;
        public List<int> m_vecLastMainSymbols = new List<int>();
        public int m_iLastLineBet;
        public int m_iRemainingTimes;
        public int m_iLastTotalWin;
        public int m_iSunTempleLevel;
        public List<int> m_vecSunTempleButton = new List<int>();

        public void GetObjectData(SerializationInfo info)
        {
            info.AddValue<int>(() => this.m_iGameState);
            info.AddValue<List<int>>(() => this.m_vecLastMainSymbols);
            info.AddValue<int>(() => this.m_iLastLineBet);
            info.AddValue<int>(() => this.m_iRemainingTimes);
            info.AddValue<int>(() => this.m_iLastTotalWin);
            info.AddValue<int>(() => this.m_iSunTempleLevel);
            info.AddValue<List<int>>(() => this.m_vecSunTempleButton);
        }
    }
}
