/*
 * Runs a serial-port text protocol for in-system programming. Each command is written with a CRLF
 * terminator, and the reply is read one character at a time, waiting up to 4000 ms for data and
 * switching to a 50 ms timeout once a line end begins, so that a short silence ends the reply.
 * ISPHandshake comes first. The command methods then format short commands, send them through
 * SendCommand, and count an exact "0" reply as success. Open must succeed first, because both Send
 * overloads return null on a closed port. The isEcho field tells Send whether to skip an echoed
 * command line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;

namespace BradaTia.Tool.ISP
{
    public class ISPInstrument
    {
        /// <summary>
        /// Every constructor sets it; only the SerialPort overload could leave it null, and Open
        /// and both Send overloads check for that.
        /// </summary>
        private SerialPort serialPort = null;

        /// <summary>
        /// Appended to every command, and used as a character set for splitting and trimming
        /// replies, so CR and LF are each handled as separate characters.
        /// </summary>
        private readonly string terminator = "\r\n";

        /// <summary>
        /// Used twice in ISPHandshake: as the text searched for in replies to "?", and as the
        /// command sent in the second step.
        /// </summary>
        private const string synchronized = "Synchronized";

        /// <summary>
        /// Only computed in the constructors and floored at 2 ms; nothing reads it.
        /// </summary>
        private int pollingTime = 10;

        /// <summary>
        /// Starts true and changes only on a successful SetEcho; SendCommand passes it to Send, and
        /// AbortCommand uses it to decide whether a null reply is a failure.
        /// </summary>
        private bool isEcho = true;

        /// <summary>
        /// SetCommTimeouts Structure.
        /// </summary>
        public struct SerialTimeouts
        {
            public Int32 ReadIntervalTimeout;
            public Int32 ReadTotalTimeoutMultiplier;
            public Int32 ReadTotalTimeoutConstant;
            public Int32 WriteTotalTimeoutMultiplier;
            public Int32 WriteTotalTimeoutConstant;
        }

        /// <summary>
        /// SetCommTimeouts.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetCommTimeouts(
                                                   IntPtr hFile,                  // handle to comm device
                                                   ref SerialTimeouts lpCommTimeouts  // time-out values
                                                   );

        #region -- Public method: Constructor, Method...

        public ISPInstrument(string portName)
        {
            // Defaults to 115200 baud, no parity, 8 data bits and one stop bit; the port is not
            // opened here.
            serialPort = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            // Integer division: at 115200 baud this gives 0, which is raised to 2, and at 9600 it
            // gives 10.
            pollingTime = 100000 / serialPort.BaudRate;
            if (pollingTime < 2)
                pollingTime = 2;
        }

        public ISPInstrument(string portName, Int32 baudRate, Parity parity, Int32 dataBits, StopBits stopBits)
        {
            serialPort = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
            pollingTime = 100000 / serialPort.BaudRate;
            if (pollingTime < 2)
                pollingTime = 2;
        }

        public ISPInstrument(SerialPort port)
        {
            // The given port is used as it is, open or not; it must not be null, because BaudRate
            // is read next.
            serialPort = port;
            pollingTime = 100000 / serialPort.BaudRate;
            if (pollingTime < 2)
                pollingTime = 2;
        }

        #region Synchronized Object
        /// <summary>
        /// Static, so one lock serializes exchanges across all instances, even on different ports.
        /// </summary>
        private static readonly object syncObject = new Object();
        #endregion

        // Define an AutoResetEvent object.
        private static readonly AutoResetEvent autoEvent = new AutoResetEvent(false);

        public string Terminator
        {
            get
            {
                return terminator;
            }
        }

        /// <summary>
        /// Any exception from closing is swallowed, so Close never reports a failure.
        /// </summary>
        public void Close()
        {
            try
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false on a null port or when opening throws; on a port that is already open it
        /// just returns true.
        /// </summary>
        public bool Open()
        {
            try
            {
                if (null == serialPort)
                    return false;
                if (!serialPort.IsOpen)
                    serialPort.Open();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sleeps in slices of milliSeconds and pumps the Windows Forms message loop after each
        /// slice, until at least that much wall-clock time has passed; with a positive value the
        /// first slice usually suffices.
        /// </summary>
        private void Sleep(int milliSeconds)
        {
            DateTime startTime = DateTime.Now;
            while (true)
            {
                Thread.Sleep(milliSeconds);
                System.Windows.Forms.Application.DoEvents();

                if ((DateTime.Now - startTime).TotalMilliseconds >= milliSeconds)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Send command to device and get reply.
        /// </summary>
        /// <param name="command">Command.</param>
        /// <param name="isEcho">Is need echo?</param>
        /// <param name="responseLine">Response line count.</param>
        /// <returns>Reply text.</returns>
        public string Send(string command, Boolean isEcho, int responseLine)
        {
            // The lock is held for the whole write and read, so another thread's Send cannot
            // consume this command's reply.
            lock (syncObject)
            {
                if (null == serialPort)
                    return null;
                if (!serialPort.IsOpen)
                    return null;

                StringBuilder responseSB = new StringBuilder(64);
                // Drops bytes left over from earlier replies so they are not read as part of this
                // one.
                serialPort.DiscardInBuffer();

                //Send command.
                string data = string.Format("{0}{1}", command, Terminator);
                // The 4000 ms covers the wait for the device to start answering; it is narrowed to
                // 50 ms once a '\r' arrives.
                serialPort.WriteTimeout = 4000;
                serialPort.ReadTimeout = 4000;
                try
                {
                    serialPort.Write(data);
                }
                catch (TimeoutException te)
                {
                    throw te;
                }

                //解决LPC2138的Echo '/r'后立即发送'/n'引起的问题
                //老化机对一块LCP2138和IXXAT以115200binary/s速率通信时，
                //平均通信时间是35ms(约7.9ms/Line)，平均收到'/r'和'/n'不超过1ms。
                //目前采用50ms作为收完'/r'与'/n'的界定值，处理20~80行返回值
                //适用Echo不带命令返回行数不定
                if (isEcho)
                {
                    try
                    {
                        // Skips the echoed command. Characters are discarded until a '\r'; then
                        // the first following character that is not another '\r' (normally the
                        // '\n') is kept and ends the loop, and it is trimmed off later if it is a
                        // line end.
                        while (true)
                        {
                            //read echo.
                            int recByte = serialPort.ReadChar();
                            if (recByte == '\r')
                            {
                                serialPort.ReadTimeout = 50;
                            }
                            else if (50 == serialPort.ReadTimeout)
                            {
                                responseSB.Append((char)recByte);
                                break;
                            }
                        }
                    }
                    catch (TimeoutException te)
                    {
                        // A timeout after the echo's '\r' only means nothing followed; a timeout
                        // before any '\r' reaches the caller as a TimeoutException.
                        if (50 != serialPort.ReadTimeout)
                            throw te;
                    }
                }

                //Response reply.
                if (responseLine > 0)
                {
                    try
                    {
                        int count = 0;
                        // Each line gets a fresh 4000 ms wait for its first character, because the
                        // previous line's '\r' left the timeout at 50 ms.
                        while (count++ < responseLine)
                        {
                            if (4000 != serialPort.ReadTimeout)
                            {
                                serialPort.ReadTimeout = 4000;
                            }

                            while (true)
                            {
                                int intCh = serialPort.ReadChar();
                                //Response line
                                if (intCh == '\r')
                                {
                                    // If the '\n' does not follow within 50 ms, the timeout ends
                                    // reading for all remaining lines without an error, so fewer
                                    // lines than requested may come back.
                                    serialPort.ReadTimeout = 50;
                                    responseSB.Append((char)intCh);
                                }
                                else if (intCh == '\n')
                                {
                                    responseSB.Append((char)intCh);
                                    break;
                                }
                                else
                                {
                                    responseSB.Append((char)intCh);
                                }
                            }
                        }
                    }
                    catch (TimeoutException te)
                    {
                        // Only a timeout while still on the 4000 ms wait is passed on.
                        if (50 != serialPort.ReadTimeout)
                            throw te;
                    }
                }

                // Inner line breaks stay so callers can split multi-line replies; for example
                // "\n0\r\n" becomes "0". With responseLine 0 the result is only what the echo loop
                // kept, which is usually empty after trimming.
                return responseSB.ToString().TrimStart(new char[] { '\r', '\n' }).TrimEnd(new char[] { '\r', '\n' });
            }
        }

        /// <summary>
        /// Reads without a line count, taking everything up to the first 50 ms silence after the
        /// first character and ignoring isEcho; ISPHandshake uses this overload for its first two
        /// steps.
        /// </summary>
        public string Send(string command)
        {
            lock (syncObject)
            {
                if (null == serialPort)
                    return null;
                if (!serialPort.IsOpen)
                    return null;

                StringBuilder responseSB = new StringBuilder(64);
                serialPort.DiscardInBuffer();

                //Send command.
                string data = string.Format("{0}{1}", command, Terminator);
                serialPort.WriteTimeout = 4000;
                serialPort.ReadTimeout = 4000;
                try
                {
                    serialPort.Write(data);
                }
                catch (TimeoutException te)
                {
                    throw te;
                }

                //解决LPC2138的Echo '/r'后立即发送'/n'引起的问题
                //老化机对一块LCP2138和IXXAT以115200binary/s速率通信时，
                //平均通信时间是35ms(约7.9ms/Line)，平均收到'/r'和'/n'不超过1ms。
                //目前采用50ms作为收完'/r'与'/n'的界定值，处理20~80行返回值
                //适用Echo不带命令返回行数不定
                try
                {
                    while (true)
                    {
                        //read echo.
                        int recByte = serialPort.ReadChar();
                        // The first character narrows the timeout, so the reply ends at the first
                        // 50 ms gap.
                        if (50 != serialPort.ReadTimeout)
                            serialPort.ReadTimeout = 50;

                        responseSB.Append((char)recByte);
                    }
                }
                catch (TimeoutException te)
                {
                    // A timeout is passed on only when nothing at all arrived within 4000 ms.
                    if ((50 != serialPort.ReadTimeout) && (responseSB.Length <= 0))
                        throw te;
                }

                if (responseSB.Length > 0)
                {
                    string str = responseSB.ToString().TrimEnd(Terminator.ToCharArray()).TrimStart(Terminator.ToCharArray());
                    // TrimStart with the command's characters removes any leading run of those
                    // characters, not the command as a prefix. For "Synchronized", the reply
                    // "Synchronized\r\nOK" becomes "\r\nOK" and then "OK".
                    return str.TrimStart(command.ToCharArray()).TrimStart(Terminator.ToCharArray());
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Uses the stored echo setting, so every command method below follows the last successful
        /// SetEcho.
        /// </summary>
        public string SendCommand(string command, int resLine)
        {
            return Send(command, this.isEcho, resLine);
        }

        public bool IsCommandSuccess(string reply)
        {
            // Only the exact reply "0" counts; a null reply, or "0" with extra text, fails.
            return "0".Equals(reply);
        }

        /// <summary>
        /// Has three steps, and any timeout fails at once. First, up to 15 "?" probes 100 ms apart,
        /// until a reply contains "Synchronized" or starts with "1". Then up to 3 "Synchronized"
        /// commands, until a reply contains "OK" or starts with "1". Finally the kHz value in
        /// decimal, which must be answered with exactly "OK" or with something starting with "1".
        /// </summary>
        public bool ISPHandshake(UInt64 kHz)
        {
            //Step 1:
            Int32 count = 0;
            String reply = null;
            for (count = 0; count < 15; count++)
            {
                try
                {
                    reply = Send("?");
                }
                catch (TimeoutException)
                {
                    return false;
                }

                // A null reply comes only from a missing or closed port; the probe is then retried
                // at once, without the 100 ms pause.
                if (null == reply)
                    continue;

                if (string.IsNullOrEmpty(reply) ||
                    (reply.IndexOf(ISPInstrument.synchronized) < 0 &&
                     !reply.Equals("1") &&
                     reply.IndexOf("1") != 0))
                {
                    Thread.Sleep(100);
                    continue;
                }
                break;
            }
            // A count of 15 means none of the probes got an accepted reply.
            if (count >= 15)
                return false;

            //Step 2:
            for (count = 0; count < 3; count++)
            {
                try
                {
                    reply = Send(ISPInstrument.synchronized);
                }
                catch (TimeoutException)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(reply) ||
                    ((reply.IndexOf("OK") < 0) &&
                     !reply.Equals("1") &&
                     (reply.IndexOf("1") != 0)))
                {
                    Thread.Sleep(100);
                    continue;
                }
                break;
            }
            if (count >= 3)
                return false;

            //Step 3:
            try
            {
                // Sent through SendCommand, so the echo is handled according to isEcho and one
                // reply line is read; for example 12000 is sent as "12000".
                reply = SendCommand(string.Format("{0:d}", kHz), 1);
            }
            catch (TimeoutException)
            {
                return false;
            }
            if (string.IsNullOrEmpty(reply) ||
                (!reply.Equals("OK") &&
                 !reply.Equals("1") &&
                 (reply.IndexOf("1") != 0)))
                return false;

            return true;
        }

        public bool Unlock()
        {
            string reply = null;
            try
            {
                reply = SendCommand("U 23130", 1);
            }
            catch (TimeoutException)
            {
                return false;
            }
            return IsCommandSuccess(reply);
        }

        public bool ReadSignature(out string id)
        {
            string reply = null;
            try
            {
                // Two reply lines are read: a status line and the identifier.
                reply = SendCommand("J", 2);
            }
            catch (TimeoutException)
            {
                id = null;
                return false;
            }

            id = null;
            if (string.IsNullOrEmpty(reply))
                return false;
            // A reply starting with "1", such as a nonzero status code, is rejected before
            // splitting.
            if (reply.IndexOf("1") == 0)
                return false;
            // Splitting on '\r' and '\n' separately leaves empty entries between them, which the
            // loop drops. For example, "0\r\n12345" gives "0", "", "12345" and then "0", "12345".
            string[] replies = reply.Split(Terminator.ToCharArray());
            List<string> replyTmp = new List<string>(replies.Length);
            foreach (string s in replies)
            {
                if (!string.IsNullOrEmpty(s))
                    replyTmp.Add(s);
            }
            string[] replies2 = replyTmp.ToArray();
            // Exactly two non-empty lines are required, with the status "0" first.
            if (2 != replies2.Length)
                return false;
            if (!IsCommandSuccess(replies2[0]))
                return false;

            id = replies2[1];
            return true;
        }

        public bool SetEcho(bool isToEcho)
        {
            // Sends "A 1" or "A 0". The reply is read under the old echo setting, and isEcho
            // changes only when the device answers "0".
            string command = string.Format("A {0:d}", isToEcho ? 1 : 0);

            string reply = null;
            try
            {
                reply = SendCommand(command, 1);
            }
            catch (TimeoutException)
            {
                return false;
            }

            if (IsCommandSuccess(reply))
            {
                this.isEcho = isToEcho;
                return true;
            }
            else
                return false;
        }

        public bool PrepareSectors(byte startSector, byte endSector)
        {
            // Sector numbers are sent in decimal, without checking them against any device range.
            string command = string.Format("P {0:d} {1:d}", startSector, endSector);

            string reply = null;
            try
            {
                reply = SendCommand(command, 1);
            }
            catch (TimeoutException)
            {
                return false;
            }
            if (IsCommandSuccess(reply))
                return true;
            else
                return false;
        }

        public bool EraseSectors(byte startSector, byte endSector)
        {
            string command = string.Format("E {0:d} {1:d}", startSector, endSector);

            string reply = null;
            try
            {
                reply = SendCommand(command, 1);
            }
            catch (TimeoutException)
            {
                return false;
            }
            if (IsCommandSuccess(reply))
                return true;
            else
                return false;
        }

        public bool WriteRAM(UInt64 startAddress, UInt64 size)
        {
            // Only sends the command and checks its status; this method writes no data bytes.
            string command = string.Format("W {0:d} {1:d}", startAddress, size);

            string reply = null;
            try
            {
                reply = SendCommand(command, 1);
            }
            catch (TimeoutException)
            {
                return false;
            }
            if (IsCommandSuccess(reply))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Copy RAM to flash.
        /// </summary>
        /// <param name="flashAddress">Flash address.</param>
        /// <param name="ramAddress">RAM address.</param>
        /// <param name="size">Size byte.</param>
        /// <returns>Is successed?</returns>
        public bool CopyRAMToFlash(UInt64 flashAddress, UInt64 ramAddress, UInt64 size)
        {
            // The line holds the flash address, the RAM address and the size, in that order, all
            // in decimal.
            string command = string.Format("C {0:d} {1:d} {2:d}", flashAddress, ramAddress, size);

            string reply = null;
            try
            {
                reply = SendCommand(command, 1);
            }
            catch (TimeoutException)
            {
                return false;
            }
            if (IsCommandSuccess(reply))
                return true;
            else
                return false;
        }

        public bool ToRun(UInt64 address, Byte mode)
        {
            string command = string.Format("G {0:d} ", address);
            // Mode 0 appends "T" and any other value appends "A"; for example, address 512 with
            // mode 1 gives "G 512 A".
            if (mode == 0)
                command += "T";
            else
                command += "A";

            string reply = null;
            try
            {
                reply = SendCommand(command, 1);
            }
            catch (TimeoutException)
            {
                return false;
            }
            if (IsCommandSuccess(reply))
                return true;
            else
                return false;
        }

        public bool WriteData(string uuData)
        {
            try
            {
                // No reply lines are read, so the outcome is not checked; only a timeout, such as
                // a missing echo while echo is on, makes it fail.
                SendCommand(uuData, 0);
            }
            catch (TimeoutException)
            {
                return false;
            }

            return true;
        }

        public bool OK()
        {
            try
            {
                // Follows the same pattern as WriteData with a fixed word: no reply line is read,
                // and only a timeout fails.
                this.SendCommand("OK", 0);
            }
            catch (TimeoutException)
            {
                return false;
            }

            return true;
        }

        public bool Resend()
        {
            try
            {
                this.SendCommand("RESEND", 0);
            }
            catch (TimeoutException)
            {
                return false;
            }

            return true;
        }

        public bool ReadFlash(UInt64 startAddress, UInt64 size, out string[] uuDatas, out UInt64 checkSum)
        {
            // Used only to estimate how many reply lines to read.
            const UInt64 BYTES_PER_LINE = 45;
            Int32 startIndex = 0;
            string command = string.Format("R {0:d} {1:d}", startAddress, size);
            string reply = null;
            bool isTimeOut = false;
            uuDatas = null;
            checkSum = 0;

            try
            {
                // The line count is one status line, one line per 45 bytes rounded up, and one
                // checksum line; for size 100 that is 1 + 3 + 1 = 5.
                reply = SendCommand(command, (Int32)(1 + ((size + BYTES_PER_LINE - 1) / BYTES_PER_LINE) + 1));
            }
            catch (TimeoutException)
            {
                isTimeOut = true;
            }
            // After a first timeout the whole command is sent once more; a second timeout fails.
            if (isTimeOut)
            {
                try
                {
                    reply = SendCommand(command, (Int32)(1 + ((size + BYTES_PER_LINE - 1) / BYTES_PER_LINE) + 1));
                }
                catch (TimeoutException)
                {
                    return false;
                }
            }
            if (string.IsNullOrEmpty(reply))
                return false;
            string[] replies = reply.Split(Terminator.ToCharArray());
            List<string> replyTmp = new List<string>(replies.Length);
            foreach (string s in replies)
            {
                if (!string.IsNullOrEmpty(s))
                    replyTmp.Add(s);
            }
            string[] replies2 = replyTmp.ToArray();
            // A one-character first line is taken as the status and must be "0"; otherwise the
            // data starts at the first line.
            if (replies2[0].Length == 1)
            {
                if (!IsCommandSuccess(replies2[0]))
                    return false;
                startIndex = 1;
            }

            try
            {
                // The last line must parse as an unsigned decimal checksum, or the call fails.
                checkSum = UInt64.Parse(replies2[replies2.Length - 1]);
            }
            catch (Exception)
            {
                return false;
            }

            // The data lines are everything between the status line, if there is one, and the
            // checksum line.
            uuDatas = new string[replies2.Length - 1 - startIndex];
            Array.Copy(replies2, startIndex, uuDatas, 0, uuDatas.Length);

            return true;
        }
        #endregion

        public bool AbortCommand()
        {
            string strFeedback = null;
            try
            {
                strFeedback = SendCommand("ESC", 1);
            }
            catch (TimeoutException)
            {
                return false;
            }

            // With echo on, a null reply, which comes only from a missing or closed port, is a
            // failure; with echo off, only a timeout fails.
            if (isEcho)
            {
                if (null == strFeedback)
                    return false;
            }

            return true;
        }
    }
}
