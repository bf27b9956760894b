using System.Collections.Generic;
using Gt2.Serialization;

namespace SeasonsGreetings {
    /// <summary>
    /// The server's join data: the line bets offered and the face the cells show.
    /// </summary>
    class CMD_JoinAck : Serializable {
        public List<int> m_lineBets = new List<int>();
        public List<byte> m_face = new List<byte>();

        public void GetObjectData(SerializationInfo info) {
            info.AddValue(() => m_lineBets);
            info.AddValue(() => m_face);
        }
    }
}
