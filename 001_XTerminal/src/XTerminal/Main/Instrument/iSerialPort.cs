using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BradaTia.Communication.CPPI;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// A serial port that speaks the instruments' text commands and CPPI telegrams. Text maps bytes
    /// 1:1 to chars (Latin-1), so binary replies compare with their byte values. Timeouts are in
    /// seconds.
    /// </summary>
    public class iSerialPort : SerialPort
    {
        /// <summary>The last reply of SendCommand.</summary>
        public string Reecived { get; set; } = string.Empty;

        /// <summary>The number n of "COMn" (the trailing digits of the port name).</summary>
        public int PortNumber
        {
            get
            {
                Match match = Regex.Match(PortName, @"(\d+)$");
                return match.Success ? int.Parse(match.Groups[1].Value) : 0;
            }
        }

        public iSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            Encoding = Encoding.GetEncoding(28591);
        }

        public new bool Open()
        {
            try
            {
                base.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Waits ms milliseconds, pumping the UI messages when called on the UI thread.
        /// </summary>
        public static void Sleep(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Thread.Sleep(Math.Max(0, Math.Min(20, (int)(end - DateTime.Now).TotalMilliseconds)));
                if (Application.MessageLoop)
                    Application.DoEvents();
            } while (DateTime.Now < end);
        }

        /// <summary>
        /// Sends the command ended by flag and returns the reply up to the flag, or what arrived
        /// within timeout seconds; never null.
        /// </summary>
        public string SendCommand(string command, string flag = "\0", int timeout = 3)
        {
            string reply = string.Empty;
            try
            {
                DiscardInBuffer();
                Write(command + flag);
                DateTime end = DateTime.Now.AddSeconds(timeout);
                while (DateTime.Now < end)
                {
                    if (BytesToRead > 0)
                    {
                        reply = (reply + ReadExisting()).TrimStart(flag.ToCharArray());
                        int index = reply.IndexOf(flag);
                        if (index >= 0)
                        {
                            reply = reply.Substring(0, index);
                            break;
                        }
                    }
                    else
                    {
                        Sleep(10);
                    }
                }
            }
            catch (Exception)
            {
            }
            Reecived = reply;
            return reply;
        }

        /// <summary>
        /// Sends the telegram and returns the one frame that answers it within timeout seconds.
        /// </summary>
        public CDatagram SendTelegram(CTelegram telegram, int timeout)
        {
            List<byte> buffer = new List<byte>();
            try
            {
                DiscardInBuffer();
                Write(telegram.Telegram, 0, telegram.Telegram.Length);
                DateTime end = DateTime.Now.AddSeconds(timeout);
                // A frame is 16 bytes plus the data length given in bytes 8 and 9.
                while (DateTime.Now < end && (buffer.Count < 10 || buffer.Count < 16 + (buffer[8] << 8 | buffer[9])))
                {
                    int count = BytesToRead;
                    if (count > 0)
                    {
                        byte[] bytes = new byte[count];
                        count = Read(bytes, 0, count);
                        for (int i = 0; i < count; i++)
                            buffer.Add(bytes[i]);
                    }
                    else
                    {
                        Sleep(10);
                    }
                }
            }
            catch (Exception)
            {
            }
            return new CDatagram(buffer.ToArray());
        }
    }
}
