using System;
using System.Windows.Forms;
using System.CRC;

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
            // Results of this hex string and CRC are never used; both are computed and discarded
            // at startup.
            string msg = "DPGMV";
            char[] chars = msg.ToCharArray();
            string result = string.Empty;
            for (int i = 0; i < chars.Length; i++)
            {
                result += " " + ((int)chars[i]).ToString("x").PadLeft(2, '0');
            }
            result = result.ToUpper();

            CRCEntity c = new CRCEntity(CRCCoding.CRC16CCITT);
            ulong crc = c.Sum(new byte[] { 0x01, 0x04, 0x01, 0x02, 0x03, 0x04 });

            // An empty Culture entry keeps the system UI culture; an invalid name is ignored by
            // the catch.
            string culture = new XTerminal.Main.Instrument.Profile().GetValue("Globalization", "Culture");
            try
            {
                if (culture != string.Empty)
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
            }
            catch { }

            // Disables the Windows Forms check so controls may be touched from worker threads.
            Control.CheckForIllegalCrossThreadCalls = false;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main.FormEntry());
        }
    }
}
