/*
 * Identifies and reflashes a PGC calibrator reached over a serial port. Update sends three read
 * commands in a fixed order (type, serial code, firmware version) and keeps the fourth
 * colon-separated field of each matching reply. Upgrade hands the same COM port to an external
 * flashing tool run through cmd.exe, then judges success from the tool's log file.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.IO;
using HMITerminal.Properties;
using System.Drawing;
using System.Diagnostics;
using XTerminal.Main.Instrument;

namespace HMITerminal.Main.Instrument
{
    public class iPGC : iInstrument
    {
        public iPGC(string portName, int baudRate, Parity parity,
            int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof(IPGCInstrument); }
        }

        public override Image Image
        {
            get { return Resources.iPCalibrator; }
        }

        /// <summary>
        /// A reply that lacks its echoed key or has fewer than four fields leaves that property
        /// unchanged, and the method still returns true, so callers cannot tell a silent device
        /// from a good one.
        /// </summary>
        public override bool Update()
        {
            string[] items;

            //OTYPE
            string receiveOTYPE = SendCommand("255:R:OTYPE", "\0", 3);
            if (receiveOTYPE.Contains("F:OTYPE"))
            {
                // For example, a reply "1:F:OTYPE:ABC" splits into four parts, and items[3] gives
                // "ABC".
                items = receiveOTYPE.Split(':');
                if (items != null && items.Length > 3)
                {
                    Model = items[3];
                    // A non-empty Service/Model entry in this local profile replaces the model the
                    // device reported.
                    string profileFile = Application.StartupPath + "\\ServicePack\\PGC\\Profile";
                    if (File.Exists(profileFile))
                    {
                        string localModel = new Profile(profileFile).GetValue("Service", "Model");
                        
                        if (localModel != string.Empty)
                            Model = localModel;
                    }
                }
            }

            //OCODE
            string receiveSerialNumber = SendCommand("255:R:OCODE", "\0", 3);
            if (receiveSerialNumber.Contains("F:OCODE"))
            {
                items = receiveSerialNumber.Split(':');
                if (items != null && items.Length > 3)
                {
                    SerialNumber = items[3];
                }
            }

            //OVER
            string receiveOVER = SendCommand("255:R:OVER", "\0", 3);
            if (receiveOVER.Contains("F:OVER"))
            {
                items = receiveOVER.Split(':');
                if (items != null && items.Length > 3)
                {
                    // The text is upper-cased before the replace, so "1.2const" becomes "1.2".
                    FwVersion.Text = items[3].ToUpper().Replace("CONST", string.Empty);
                }
            }

            return true;
        }

        public bool Upgrade(string fileName)
        {
            // The name is pasted straight into a cmd.exe command line, so names holding shell
            // metacharacters are refused; a null name passes this check.
            if (fileName != null && fileName.IndexOfAny(new char[] { '&', '|', '<', '>', '^', '"', '%' }) >= 0)
                return false;
            // The file name fills both HEXFILE and VERIFY, the port number and the 115200 baud
            // rate fill COM, and the log path fills QUIET.
            string argument = @"/c FM\FM.EXE COM({0}, {2}) DEVICE(LPC2138, 16.000000) ERASE(DEVICE, PROTECTISP) HEXFILE({1}, NOCHECKSUMS, NOFILL, PROTECTISP) VERIFY({1}, NOCHECKSUMS) QUIET({3})";
            argument = string.Format(argument, PortNumber, fileName, 115200,"FM\\Log.txt");
            Process cmd = new Process();
            cmd.StartInfo.FileName = "CMD.exe";  
            cmd.StartInfo.Arguments = argument;
            cmd.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;  
            cmd.StartInfo.UseShellExecute = true;
            // The port is closed first so the flashing tool can open the same COM port, and it is
            // reopened afterwards whatever the tool did. A log left from an earlier run must not be
            // read as this run's result.
            if (File.Exists("FM\\Log.txt")) File.Delete("FM\\Log.txt");
            Close();
            cmd.Start();
            cmd.WaitForExit();  
            cmd.Close();
            Open();
            // The tool's exit code is never read, so a missing log or one without "Verify passed"
            // counts as failure.
            if (File.Exists("FM\\Log.txt"))
            {
                if (File.ReadAllText("FM\\Log.txt").Contains("Verify passed"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
