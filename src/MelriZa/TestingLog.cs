/*
 * Keeps a per-day CSV log in a Log folder under the given path, named rootname_yy-MM-dd.csv.
 * CreateLogDirectory creates the folder and an empty file if they are absent, and it sets the path
 * that WriteToLogFile appends lines to.
 */
using System;
using System.Linq;

using System.IO;

namespace MelriZa
{
    public class TestingLog
    {
        public string m_sRootName;
        public string m_sLogFilePath;
        public string m_sDirectPath = "Log";

        public TestingLog(string strLogPath, string strLogName)
        {
            m_sRootName = strLogName;
            m_sDirectPath = string.Format("{0}\\Log", strLogPath);
        }

        public string CreateLogDirectory()
        {
            if (Directory.Exists(m_sDirectPath) == false)
            {
                Directory.CreateDirectory(m_sDirectPath);
            }
            // The date part gives each day its own file. The path is fixed when this runs, so
            // writes after midnight still go to the earlier file until this is called again.
            string strDate = DateTime.Now.ToString("yy-MM-dd");
            m_sLogFilePath = string.Format("{0}\\{1}_{2}.csv", m_sDirectPath, m_sRootName, strDate);
            if (File.Exists(m_sLogFilePath) == false)
            {
                FileStream f = new FileStream(m_sLogFilePath, FileMode.Create, FileAccess.Write);
                f.Close();
            }

            return m_sLogFilePath;
        }
        /// <summary>
        /// If CreateLogDirectory has not run, m_sLogFilePath is null and File.Exists returns false,
        /// so the text is dropped without an error.
        /// </summary>
        public void WriteToLogFile(string sLogText)
        {
            if (File.Exists(m_sLogFilePath))
            {
                FileStream f = new FileStream(m_sLogFilePath, FileMode.Append, FileAccess.Write);
                StreamWriter fd = new StreamWriter(f);
                long len = f.Length;
                f.Seek(len, SeekOrigin.Begin);

                fd.WriteLine(sLogText);
                fd.Close();//关闭流
                f.Close();
            }
        }
    }
}
