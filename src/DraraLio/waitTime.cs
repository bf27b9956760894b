using UnityEngine;

namespace DraraLio
{
    /// <summary>
    /// Yield instruction of a psJob: waits the given milliseconds.
    /// </summary>
    class waitTime : CustomYieldInstruction
    {
        float m_until;

        public waitTime(int ms)
        {
            m_until = Time.time + ms / 1000f;
        }

        public override bool keepWaiting
        {
            get { return Time.time + 0.0001f < m_until; }
        }
    }
}
