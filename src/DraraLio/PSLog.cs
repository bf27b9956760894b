/*
 * Plain-text logger. Open deletes any existing file at the path and writes an opening line. Each
 * Log, Warning or Error call then appends one line with a timestamp and an optional level prefix.
 * The file is opened and closed for every line, and calls made before Open are ignored because no
 * path is set.
 */
using System;
using System.IO;

namespace DraraLio
{
    class PSLog
    {
        string m_path;
        bool m_beOpened;
        
        public PSLog()
        {

        }

        string _GetTimeStamp()
        {
            // Month and day, then hour, minute and second, each as two digits, with no year.
            return string.Format("[{0:00}/{1:00}][{2:00}:{3:00}:{4:00}] " , DateTime.Now.Month , DateTime.Now.Day , DateTime.Now.Hour , 
                                    DateTime.Now.Minute , DateTime.Now.Second);
        }
        
        public void Open(string path)
        {
			m_beOpened = true;
            m_path = path;
            _ClearLog(m_path);
            _log("-------- OPEN LOG --------" , null);
        }

        public bool beOpened
        {
            get
            {
                return m_beOpened;
            }
        }
        
        void _ClearLog(string path)
        {
            // File.Delete does nothing when the file does not exist, so the first Open of a new
            // path succeeds.
            File.Delete(path);
        }
        
        public void _log(string log , string preFix = null)
        {
            if(m_path == null)
            {
                return;
            }

            if(preFix != null)
            {
                log = preFix + " " + log;
            }
            
            string cur_time = _GetTimeStamp();
            log = cur_time + log;
            StreamWriter writer = File.AppendText(m_path);
            writer.WriteLine(log);
            writer.Close();
        }
        
        public void Log(string msg)
        {
            _log(msg , null);
        }
        
        public void Warning(string msg)
        {
            _log(msg , "[WARNING]"); 
        }
        
        public void Error(string msg)
        {
            _log(msg , "[ERROR]");
        }
    }
}
