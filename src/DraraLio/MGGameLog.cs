/*
 * Static front for one shared HtmlLog, created when the class is first used. Each message goes to
 * the Unity console and DebugConsole at once, and to the HTML file only after Open has set a path.
 */
using UnityEngine;

namespace DraraLio
{
    class MGGameLog
    {
        public MGGameLog()
        {
        }

        static HtmlLog m_log = new HtmlLog();

        public static void Open(string path)
        {
            m_log.Open(path);
        }

        public static void Log(string msg)
        {
            m_log.Log(msg);
        }

        public static void Warning(string msg)
        {
            m_log.Warning(msg);
        }

        public static void Error(string msg)
        {
            m_log.Error(msg);
        }

        public static bool beOpened 
        {
            get
            {
                return m_log.beOpened;
            }
        }
    }
}
