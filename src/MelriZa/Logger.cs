using System;
using System.IO;
using System.Windows.Forms;

namespace MelriZa
{
    /// <summary>
    /// Writes timestamped lines into the day's file in the Log folder beside the executable.
    /// </summary>
    public class Logger
    {
        private static Logger instance;
        private TestingLog log;

        private Logger()
        {
            log = new TestingLog(Path.GetDirectoryName(Application.ExecutablePath), "Updater");
        }

        public static Logger getInstance()
        {
            if (instance == null)
                instance = new Logger();
            return instance;
        }

        public void writeLog(string text, int level)
        {
            log.CreateLogDirectory();
            log.WriteToLogFile(string.Format("{0:yyyy-MM-dd HH:mm:ss},{1},{2}", DateTime.Now, level, text));
        }
    }
}
