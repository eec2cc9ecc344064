/*
 * Writes time-stamped text lines to a daily log file under the program's startup folder through
 * one shared instance. A single lock guards both creating that instance and each append, so lines
 * written from several threads of this process do not interleave.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace XTerminal.Main
{
    /// <summary>
    /// Appends time-stamped lines to Log\yyyyMMdd.log in the program's folder.
    /// </summary>
    public class Log
    {
        private static Log log;
        private static readonly object syncObject = new object();

        public static Log GetLog()
        {
            lock (syncObject)
            {
                if (log == null)
                    log = new Log();
                return log;
            }
        }

        public void WriteLine(string text)
        {
            lock (syncObject)
            {
                string folder = string.Format("{0}\\Log", Application.StartupPath);
                // CreateDirectory does nothing when the folder already exists, so it can run on
                // every write.
                Directory.CreateDirectory(folder);
                File.AppendAllText(string.Format("{0}\\{1:yyyyMMdd}.log", folder, DateTime.Now),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}\r\n", DateTime.Now, text));
            }
        }
    }
}
