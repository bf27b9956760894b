using System;
using System.IO;

using UnityEngine;

namespace DraraLio
{
    /// <summary>
    /// Html message format 
    /// 
    /// 1> font size: <font size="4"> this is text </font>
    /// 
    /// fond :0 1 2 3 4 5
    /// 
    /// 2> font color : <font color="red" > this is text </font>
    /// 
    /// red,blue,green,black
    /// 
    /// 3> font family <font face="Consolas" >this is text </font>
    ///  
    /// <font face="Gulim">굴림체 - GulimChe</font><br />
    ///
    /// <font face="Gungsuh">궁서체 - GungsuhChe</font><br />
    ///
    /// <font face="Dotum">돋움체 - DotumChe</font><br />
    ///
    /// <font face="Courier New">Courier New<b>Bold</font></b> Regular<br />
    ///
    /// <font face="Mingliu">細明體</font> \n
    ///
    /// <font face="PMingLiU">明朝體</font> \n
    ///
    /// <font face="微軟正黑體">微軟正黑體</font><br /> \n
    ///
    /// <font face="HelveticaRoundedLT-Black">全世界都愛你 - HelveticaRoundedLT-Black</font>
    /// 
    /// 4> font not new lien 
    /// 
    /// <nobr> hello world </nobr> will never wrap if it reaches the edge of the tag
    /// 
    /// 5> bold font 
    /// 
    /// <b> this is bold text </b>
    /// 
    /// <i> this is italic text </i>
    /// 
    /// <big>this is big text</big>
    /// 
    /// <small>this is small text </small>
    /// 
    /// 6> change a line
    /// 
    /// <br>
    /// 
    /// <s> stack through text </s>
    /// 
    /// 7> font normal
    /// 
    /// <normal> this is normal </normal>
    /// </summary>
    class HtmlLog
    {
        string m_path;

        bool m_beOpened;

        string m_fontFace = "Consolas";
        int m_fontSize = 4;
        bool m_beFontBold = true;
        string m_fontColor = "black";

        string m_script = string.Empty;

        public HtmlLog()
        {

        }

        string _GetTimeStamp()
        {
            return string.Format("[{0:00}/{1:00}][{2:00}:{3:00}:{4:00}] " , DateTime.Now.Month , DateTime.Now.Day , DateTime.Now.Hour , 
                                 DateTime.Now.Minute , DateTime.Now.Second);
        }

        /// <summary>
        /// The file is cleared on every Open, so each session starts with a new log.
        /// </summary>
        public void Open(string path)
        {
            //把路徑強制改成HTML檔
            if(Path.HasExtension(path))
            {
                path = Path.ChangeExtension(path , ".html");
            }

            m_beOpened = true;
            m_path = path;
            _ClearLog(m_path);
            // m_script is empty here, so this writes only an empty line.
            _write(m_script);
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
            File.Delete(path);
        }

        public void _log(string log , string preFix = null , string color = "black")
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

            //nobr 為換行作用，如果此段訊息沒有換行，加上此符號，當此段訊息超過頁框寬度，只向下位移一行
            if(!log.Contains("\n"))
            {
                // Messages are not HTML-escaped, so any < or & in them is read as markup.
                log = "<nobr>" + log + "</nobr>";
            }

            if(m_beFontBold)
            {
                log = "<b>" + log + "</b>";
            }

            // Example output: <font size="4" color="Red" face="Consolas" > <b>[03/07][12:00:00]
            // [ERROR] msg</b> </font><br>.
            log = string.Format("<font size=\"{0}\" color=\"{1}\" face=\"{2}\" > {3} </font>" , m_fontSize , color , m_fontFace , log);

            log += "<br>";

            _write(log);
        }

        void _write(string data)
        {
            StreamWriter writer = File.AppendText(m_path);
            writer.WriteLine(data);
            writer.Close();
        }

        public void Log(string msg)
        {
            // Messages also go to the Unity console and DebugConsole, even before Open is called.
            Debug.Log(msg);
            DebugConsole.Log(msg);
            _log(msg , null);
        }

        public void Warning(string msg)
        {
            Debug.LogWarning(msg);
            DebugConsole.LogWarning(msg);
            _log(msg , "[WARNING]" , "DarkViolet");
        }

        public void Error(string msg)
        {
            Debug.LogError(msg);
            DebugConsole.LogError(msg);
            _log(msg , "[ERROR]" , "Red");
        }
    }
}
