using System;
using System.Collections;

namespace DraraLio
{
    /// <summary>
    /// A coroutine job on the frame loop (run by the iG_AfterCall object); it may yield nested
    /// IEnumerators and waitTime.
    /// </summary>
    class psJob
    {
        IEnumerator m_routine;

        public static psJob AddJob(IEnumerator routine, bool startNow)
        {
            psJob job = new psJob();
            job.m_routine = routine;
            if (startNow)
            {
                iG_AfterCall.Instance.StartCoroutine(routine);
            }
            return job;
        }

        // Callers pass null before any job was added.
        public static void RemoveJob(psJob job)
        {
            if (job != null)
            {
                iG_AfterCall.Instance.StopCoroutine(job.m_routine);
            }
        }
    }
}
