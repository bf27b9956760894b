/*
 * Holds one callback's schedule and counters. Update adds the passed milliseconds; for type 2 it
 * runs the callback only once the elapsed time reaches delayMs, keeping any overshoot. IsFinish
 * turns true when the run count reaches exeCounts.
 */
using System;

namespace DraraLio
{
    /// <summary>
    /// One callback scheduled by Call: type 1 runs on every update, type 2 every delayMs;
    /// exeCounts 0 runs until removed.
    /// </summary>
    class CallbackItem : ICallItem
    {
        public Action<ICallItem> cb;

        int m_type;
        int m_doneCount;
        int m_exeCounts;
        int m_delayMs;
        int m_elapsed;
        int m_passTime;
        object m_arg;

        public void Reset(int type, Action<ICallItem> cb, int doneCount, int exeCounts, int delayMs, int elapsed, object arg)
        {
            m_type = type;
            this.cb = cb;
            m_doneCount = doneCount;
            m_exeCounts = exeCounts;
            m_delayMs = delayMs;
            m_elapsed = elapsed;
            m_passTime = 0;
            m_arg = arg;
        }

        public void Update(int passMs)
        {
            m_passTime += passMs;
            if (m_type == 2)
            {
                m_elapsed += passMs;
                if (m_elapsed < m_delayMs)
                {
                    return;
                }
                // For example, with delayMs 200, updates of 150 and then 80 ms give 230, so the
                // callback fires and 30 ms carry over toward the next run.
                m_elapsed -= m_delayMs;
            }

            ++m_doneCount;
            cb(this);
            // passTime is cleared only after the callback has read it, so the callback sees the
            // time since its last run.
            m_passTime = 0;
        }

        public bool IsFinish()
        {
            return m_exeCounts > 0 && m_doneCount >= m_exeCounts;
        }

        public int passTime
        {
            get { return m_passTime; }
        }

        public object arg
        {
            get { return m_arg; }
        }
    }
}
