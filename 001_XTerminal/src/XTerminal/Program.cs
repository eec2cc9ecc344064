/*
 * Applies the UI culture named in the profile's Globalization section, then runs the Windows Forms
 * message loop on FormEntry.
 */
using System;
using System.Windows.Forms;

namespace XTerminal
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            string culture = new XTerminal.Main.Instrument.Profile().GetValue("Globalization", "Culture");
            try
            {
                // An empty setting keeps the system culture; an unknown name throws and is
                // ignored.
                if (culture != string.Empty)
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
            }
            catch { }

            // Turns off the debugger check for control access from non-UI threads.
            Control.CheckForIllegalCrossThreadCalls = false;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main.FormEntry());
        }
    }
}
