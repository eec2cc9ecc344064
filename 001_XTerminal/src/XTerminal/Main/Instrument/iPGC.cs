/*
 * Drives a serial-connected calibrator. It reads the model, serial number and firmware version
 * through text queries, and upgrades firmware by handing its serial port to the external FM.EXE
 * program and then reading that program's log.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using XTerminal.Properties;

namespace XTerminal.Main.Instrument
{
    public class iPGC : iInstrument
    {
        public iPGC(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            IsAvailable = true;
        }

        #region Properties

        public override Type InstrumentType
        {
            get { return typeof(IPGCInstrument); }
        }

        public override Image Image
        {
            get { return Resources.iPCalibrator; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The model can be replaced by a non-empty Model entry in the Service section of the PGC
        /// profile under the startup folder, only if that file exists. The version is upper-cased
        /// with CONST removed, so 1.2const becomes 1.2. Returns true whatever the replies.
        /// </summary>
        public override bool Update()
        {
            string data = SendCommand("255:R:OTYPE", "\0", 3);
            string[] result;

            if (data.Contains("F:OTYPE"))
            {
                result = data.Split(':');
                if ((result != null) && (result.Length > 3))
                {
                    Model = result[3];
                    string path = string.Format(@"{0}\ServicePack\PGC\Profile", Application.StartupPath);
                    if (File.Exists(path))
                    {
                        string model = new Profile(path).GetValue("Service", "Model");
                        if (model != string.Empty)
                            Model = model;
                    }
                }
            }

            data = SendCommand("255:R:OCODE", "\0", 3);
            if (data.Contains("F:OCODE"))
            {
                result = data.Split(':');
                if ((result != null) && (result.Length > 3))
                {
                    SerialNumber = result[3];
                }
            }

            data = SendCommand("255:R:OVER", "\0", 3);
            if (data.Contains("F:OVER"))
            {
                result = data.Split(':');
                if ((result != null) && (result.Length > 3))
                {
                    FwVersion.Text = result[3].ToUpper().Replace("CONST", string.Empty);
                }
            }

            return true;
        }

        public bool Upgrade(string fileName)
        {
            int port = this.PortNumber;
            // The flasher's log file, in the FM folder beside the program.
            string logFile = Application.StartupPath + @"\FM\Log.txt";
            // {0} takes the port number, {1} the image file for both HEXFILE and VERIFY, {2} the
            // fixed 115200 baud, and {3} the log path.
            string argFormat = @"COM({0}, {2}) DEVICE(LPC2138, 16.000000) ERASE(DEVICE, PROTECTISP) HEXFILE({1}, NOCHECKSUMS, NOFILL, PROTECTISP) VERIFY({1}, NOCHECKSUMS) QUIET({3})";
            string arguments = string.Format(argFormat, port, fileName, 115200, logFile);
            Process process = new Process();
            // This relative path resolves against the working directory, while the log path is
            // built from the startup folder.
            process.StartInfo.FileName = @"FM\FM.EXE";
            process.StartInfo.Arguments = arguments;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.UseShellExecute = true;

            // A log left from an earlier run must not be read as this run's result.
            if (File.Exists(logFile)) File.Delete(logFile);
            // The port is closed so the external program can open it, and it is reopened in
            // finally even when starting the process throws.
            Close();
            try
            {
                process.Start();

                // Blocks the caller with no timeout until the program exits.
                process.WaitForExit();
            }
            finally
            {
                process.Close();

                Open();
            }

            // Success is judged only from the log text.
            if (File.Exists(logFile))
            {
                string log = File.ReadAllText(logFile);
                if (log.Contains(@"Verify passed"))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
