/*
 * Drives an LPC-based instrument over the serial link from iInstrument. Colon-separated ASCII
 * commands read its identity and read and set its model and manufacturing date. Upgrade flashes
 * new firmware by handing the COM port to the external FM.EXE programmer and judging the result
 * from that program's log file.
 */
using System;
using System.IO.Ports;
using System.Diagnostics;
using System.IO;

namespace XTerminal.Main.Instrument
{
    public class iLPC : iInstrument
    {
        public iLPC(string portName,
                    int baudRate,
                    Parity parity,
                    int dataBits,
                    StopBits stopBits)
            : base(portName,
                   baudRate,
                   parity,
                   dataBits,
                   stopBits)
        {
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof(IlpcInstrument); }
        }

        public override System.Drawing.Image Image
        {
            get { return XTerminal.Properties.Resources.iLPC; }
        }

        public override bool Update()
        {
            // Each reply is split on ':' and field 3 taken; a missing tag or short reply leaves
            // the property as it was, and the method returns true regardless.
            string tMsg = SendCommand("255:R:OMODEL", "\0", 3);
            if (tMsg.Contains("F:OMODEL"))
            {
                string[] line = tMsg.Split(':');
                if (line != null && line.Length > 3)
                {
                    Model = line[3];
                }
            }
            string tCode = SendCommand("255:R:OCODE", "\0", 3);
            if (tCode.Contains("F:OCODE"))
            {
                string[] line = tCode.Split(':');
                if (line != null && line.Length > 3)
                {
                    SerialNumber = line[3];
                }
            }
            string tVer = SendCommand("255:R:OVER", "\0", 3);
            if (tVer.Contains("F:OVER"))
            {
                string[] line = tVer.Split(':');
                if (line != null && line.Length > 3)
                {
                    FwVersion.Text = line[3];
                }
            }

            return true;
        }

        public bool SetModel(string value)
        {
            // Success requires the reply to contain F:OMODEL:OK; the value is inserted as given,
            // so any ':' in it becomes extra fields.
            string tMsg = SendCommand(string.Format("255:W:OMODEL:{0}", value), "\0", 3);
            return tMsg.Contains("F:OMODEL:OK");
        }

        public bool Reset()
        {
            string tMsg = SendCommand("255:W:OFIRE", "\0", 3);
            if (tMsg.IndexOf("OK") != -1)
                return true;
            else
                return false;
        }

        public bool GetMFRDate(out DateTime value)
        {
            // On any failure value stays default(DateTime) and false is returned.
            value = new DateTime();
            string tMsg = SendCommand("255:R:OMDATE", "\0", 3);
            if (tMsg.Contains("F:OMDATE"))
            {
                string[] line = tMsg.Split(':');
                if (line.Length >= 4)
                {
                    // Parsed with the current culture's date rules.
                    if (DateTime.TryParse(line[3], out value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool SetMFRDate(DateTime value)
        {
            // Year, month and day go as separate unpadded fields, so month 3 is sent as 3, not 03.
            string tMsg = SendCommand(string.Format("255:W:OMDATE:{0}:{1}:{2}", value.Year, value.Month, value.Day), "\0", 3);
            return tMsg.Contains("F:OMDATE:OK");
        }

        public bool Upgrade(string fileName)
        {
            int port = this.PortNumber;
            // The flasher's log file, in the FM folder beside the program.
            string logFile = System.Windows.Forms.Application.StartupPath + @"\FM\Log.txt";
            // Placeholders: {0} COM port number, {1} image file, {2} baud rate 115200, {3} log
            // file.
            string args = @"COM({0}, {2}) DEVICE(LPC2138, 11.0592) ERASE(DEVICE, PROTECTISP) HEXFILE({1}, NOCHECKSUMS, NOFILL, PROTECTISP) VERIFY({1}, NOCHECKSUMS) QUIET({3})";
            string fullArgs = string.Format(args, port, fileName, 115200, logFile);

            Process process = new Process();
            // A relative path, resolved against the working directory, while the log path is built
            // from StartupPath.
            process.StartInfo.FileName = @"FM\FM.EXE";
            process.StartInfo.Arguments = fullArgs;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.UseShellExecute = true;
            // A log left from an earlier run must not be read as this run's result.
            if (File.Exists(logFile)) File.Delete(logFile);
            // The port is released so the flasher can open it; the finally block reopens it even
            // if the flasher fails to start.
            this.Close();
            try
            {
                process.Start();
                // Blocks the calling thread until the flasher exits.
                process.WaitForExit();
            }
            finally
            {
                process.Close();
                this.Open();
            }

            // Success is judged only by "Verify passed" in the log; the process exit code is not
            // read.
            if (File.Exists(logFile))
            {
                string content = File.ReadAllText(logFile);
                if(content.Contains("Verify passed"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
