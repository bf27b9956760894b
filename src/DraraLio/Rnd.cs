/*
 * Returns doubles from 0 up to but not including 1, from one System.Random created on first use.
 */
using System;

namespace DraraLio
{
    class Rnd
    {
        private static System.Random m_instance;
        
        public Rnd()
        {

        }
        
        /// <summary>
        /// 返回0~1之间的值
        /// </summary>
        /// <returns>The next.</returns>
        public static double Next()
        {
            if(m_instance == null)
            {
                m_instance = new System.Random();
            }

            return m_instance.NextDouble();
        }
    }
}
