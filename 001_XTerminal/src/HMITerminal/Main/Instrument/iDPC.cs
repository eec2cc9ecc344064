/*
 * Drives one instrument over the serial link inherited from iInstrument. Most operations send a
 * colon-separated text command through SendCommand and judge success by looking for a tag such as
 * "F:OTYPE" or "OK" in the reply. Language formatting and language package transfer instead use
 * binary CTelegram exchanges through SendTelegram. Update caches model, serial number and firmware
 * text, and GetLanguageNames relies on that firmware version to decide whether to query the device
 * at all. Language packages and HART libraries are read whole from disk and sent as an opening
 * message, body chunks and a closing message, in that order. Firmware upgrade runs either an
 * in-process ISP loader or an external FM.EXE tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.IO;
using System.Diagnostics;
using BradaTia.Communication.CPPI;
using XTerminal.Main.Instrument;

namespace HMITerminal.Main.Instrument
{
    /// <summary>
    /// Serial-link instrument class whose virtual Update and GoIspMode are replaced in
    /// iDPC_Const316 for devices that use other command names.
    /// </summary>
    public class iDPC : iInstrument
    {
        public iDPC(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            IsAvailable = true;
            // IsUpdated starts false so the first Update call queries the device instead of
            // returning cached fields.
            IsUpdated = false;
        }

        public override Type InstrumentType
        {
            get
            {
                return typeof(IdpcInstrument);
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.iDPC;
            }
        }

        /// <summary>
        /// Set by Update only after a firmware version other than "???" was read; while it is
        /// false, each Update call queries the device again.
        /// </summary>
        private bool isUpdated = false;
        public bool IsUpdated
        {
            get { return isUpdated; }
            set { isUpdated = value; }
        }

        /// <summary>
        /// Treats any reply holding "F:OTYPE" as a live device; the returned value itself is not
        /// inspected, and a reply without the tag gives false.
        /// </summary>
        public bool Ping()
        {
            string rslt = SendCommand("255:R:OTYPE", "\0", 3);
            if (rslt.Contains("F:OTYPE"))
            {
                return true;
            }

            return false;
        }

        public override bool Update()
        {
            // Returns at once when a version is already cached; an empty or "???" version text
            // forces a fresh query even if IsUpdated is true.
            if (IsUpdated && !string.IsNullOrEmpty(FwVersion.Text) && !FwVersion.Text.Equals("???")) return true;
            //-----------------------------------------------------------------------------
            string rsltModel = SendCommand("255:R:OMODEL", "\0", 3);
            if (rsltModel.Contains("F:OMODEL"))
            {
                // Index 3 is the fourth colon-separated field of the reply; when the tag is
                // present but there are fewer than four fields, Model keeps its previous value
                // instead of becoming "???".
                string[] fields = rsltModel.Split(':');
                if (fields != null && fields.Length > 3 )
                {
                    Model = fields[3];
                }
            }
            else
            {
                Model = "???";
            }

            // The serial number follows the same pattern: the fourth field on success, "???" when
            // the tag is missing.
            string rsltSn = SendCommand("255:R:OCODE", "\0", 3);
            if (rsltSn.Contains("F:OCODE"))
            {
                string[] fields = rsltSn.Split(':');
                if (fields != null && fields.Length > 3)
                {
                    SerialNumber = fields[3];
                }
            }
            else
            {
                SerialNumber = "???";
            }

			// The firmware text read here is what the early return above checks and what
			// GetLanguageNames relies on through FwVersion.Major and Minor.
			string rsltFw = SendCommand("255:R:VERSION", "\0", 3);
			if (rsltFw.Contains("F:VERSION"))
            {
				string[] fields = rsltFw.Split(':');
				if (fields != null && fields.Length > 3)
				{
					FwVersion.Text = fields[3];
				}
			}
			else
			{
				FwVersion.Text = "???";
			}
            // Only a known version marks the data as cached; the method returns true even when
            // every query failed, so callers see failure only through the "???" values.
            if(!FwVersion.Text.Equals("???")) IsUpdated = true;
            return true;
        }

        /// <summary>
        /// Virtual so iDPC_Const316 can send another command; success is any reply containing "OK",
        /// found with IndexOf.
        /// </summary>
        public virtual bool GoIspMode()
        {
            string resp = SendCommand("255:W:INITUPGRADE", "\0", 3);
            if (resp.IndexOf("OK") != -1) return true;
            return false;
        }

        public bool Restart()
        {
            string resp = SendCommand("255:W:ORESTART", "\0", 3);
            if (resp.Contains("OK")) return true;
            return false;
        }

        /// <summary>
        /// Sends the model text as the fifth field and, like Restart, accepts "OK" anywhere in the
        /// reply.
        /// </summary>
        public bool SetModel(string value)
        {
            string resp = SendCommand(string.Format("255:W:OMODEL:{0}", value), "\0", 3);
            if (resp.Contains("OK")) return true;
            return false;
        }

        /// <summary>
        /// Fields 3, 4 and 5 are joined with '-' and parsed by DateTime.TryParse, so parsing
        /// follows the current culture; on any failure value stays default(DateTime) and false is
        /// returned.
        /// </summary>
        public bool GetMFRDate(out DateTime value)
        {
            value = default(DateTime);
            string resp = SendCommand("255:R:OMFGDATE", "\0", 3);
            if (resp.Contains("F:OMFGDATE"))
            {
                string[] fields = resp.Split(':');
                if (fields.Length >= 6)
                {
                    string s = string.Format("{0}-{1}-{2}", fields[3], fields[4], fields[5]);
                    if (DateTime.TryParse(s, out value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool SetMFRDate(DateTime value)
        {
            // Year, month and day are written as plain decimal numbers without zero padding,
            // matching the three fields GetMFRDate reads back.
            string resp = SendCommand(string.Format("255:W:OMFGDATE:{0}:{1}:{2}", value.Year, value.Month, value.Day), "\0", 3);
            // Success needs the full "F:OMFGDATE:OK" reply; SetModel and Restart accept "OK"
            // anywhere in the reply.
            if (resp.Contains("F:OMFGDATE:OK"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends a binary telegram built from 0xff and 131 with no payload; only a CResponse.OK
        /// answer counts as success.
        /// </summary>
        public bool FormatLanguage()
        {
            CDatagram resp = SendTelegram(new CTelegram(0xff, 131), 5);
            if (resp.Response != CResponse.OK)
            {
                return false;
            }
            return true;
        }

        public int[] GetLanguageList()
        {
            // The result is null when the tag is missing or the reply has fewer than four fields,
            // so callers must check for null.
            string resp = SendCommand("255:R:OMULTILINGUAL:0", "\0", 3);
            if (resp.Contains("F:OMULTILINGUAL"))
            {
                // Normalises the reply so every entry after the header parses as bare hex: spaces
                // and trailing colons are removed, and "0x" prefixes are stripped after
                // lower-casing, which also catches "0X".
                resp = resp.Replace(" ", string.Empty).TrimEnd(':').ToLower().Replace("0x", string.Empty);
                string[] fields = resp.Split(':');
                if (fields != null && fields.Length >= 4)
                {
                    List<int> lcids = new List<int>();
                    // Entries start at index 3; for example, normalised fields "0409" and "0804"
                    // give 1033 and 2052, and an entry that is not valid hex is skipped without
                    // affecting the rest.
                    for (int i = 0; i < fields.Length - 3; i++)
                    {
                        int value = 0;
                        if (int.TryParse(fields[i + 3], System.Globalization.NumberStyles.AllowHexSpecifier, null, out value))
                        {
                            lcids.Add(value);
                        }
                    }
                    return lcids.ToArray();
                }
            }
            return null;
        }

        public string[] GetLanguageNames()
        {
            // Starts as an empty array, which is what callers get when the firmware is too old or
            // the device returns no list, so the result is never null.
            string[] names = new string[0];
            //2.30 or newer dpc version support UI language list query
            if (FwVersion.Major > 2 || (FwVersion.Major == 2 && FwVersion.Minor >= 30))
            {
                // Reached only for firmware 2.30 and later: 2.29 skips the query, while 2.30 and
                // 3.0 run it, so this depends on FwVersion already holding the device's version.
                var lcids = GetLanguageList();
                if (lcids != null && lcids.Length > 0)
                {
                    names = new string[lcids.Length];
                    for (int i = 0; i < lcids.Length; i++)
                    {
                        bool hasLocaleName = false;
                        // Linear search of the dpcLangItmes table; the first entry with a matching
                        // ID supplies the name.
                        for (int j = 0; j < dpcLangItmes.Itmes.Length; j++)
                        {
                            if (lcids[i] == dpcLangItmes.Itmes[j].ID)
                            {
                                names[i] = dpcLangItmes.Itmes[j].Name;
                                hasLocaleName = true;
                                break;
                            }
                        }
                        // X4 pads to four upper-case hex digits, so an unknown 0x409 is shown as
                        // "0x0409".
                        if (!hasLocaleName)
                        {
                            // With no matching entry in the table, the numeric ID is shown in hex.
                            names[i] = "0x" + lcids[i].ToString("X4");
                        }
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Reads the whole file only to use its first two bytes as a big-endian number: bytes 0x04
        /// and 0x09 format to "0409" and convert to 1033. A file shorter than two bytes makes the
        /// indexing throw.
        /// </summary>
        public int GetLangFileLcid(string fileName)
        {
            Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            stream.Dispose();

            //echo { byte[0], byte[1] } hex value to UInt16;
            return Convert.ToInt32(string.Format("{0:X2}{1:X2}", buffer[0], buffer[1]), 16);
        }

        /// <summary>
        /// The code is written in decimal, padded to four digits with D4: 1033 gives "1033" and 804
        /// gives "0804". Success needs only the "F:OLANG" tag, not an "OK".
        /// </summary>
        public bool SetMUILanguageByLcid(int lcid)
        {
            string resp = SendCommand(string.Format("255:W:OLANG:{0:D4}", lcid), "\0", 6);
            if (resp.Contains("F:OLANG"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same command and success test as SetMUILanguageByLcid, but the index is sent unpadded,
        /// e.g. 3 gives "255:W:OLANG:3".
        /// </summary>
        public bool SetMUILanguageByIndex(int idx)
        {
            string resp = SendCommand(string.Format("255:W:OLANG:{0:D}", idx), "\0", 6);
            if (resp.Contains("F:OLANG"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other methods, this one reports failure by throwing: a missing file, a
        /// rejected header, any rejected body packet or a rejected submit each raise an Exception,
        /// so true is the only value it returns.
        /// </summary>
        public bool LoadLanguagePackage(string fullFileName)
        {
            if (!File.Exists(fullFileName))
            {
                throw new Exception("File does not exist.");
            }
            
            // Clears attributes such as read-only, because the FileStream below is opened with the
            // default read/write access.
            File.SetAttributes(fullFileName, FileAttributes.Normal);

            byte[] bytes = null;
            //Upload 头2 字节标识语言包索引位置
            List<byte> head = new List<byte>();
            Stream stream = new FileStream(fullFileName, FileMode.Open);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            stream.Dispose();

            //	uint16	唯一ID
            head.AddRange(new byte[] { 0, buffer[0], buffer[1] });

            //	char	区域名称（32个字符）
            for (int i = 2; i < 36; i++)
            {
                // Name bytes are copied up to and including the first zero byte, so the header
                // length varies with the name; without a zero, the whole range is copied.
                head.Add(buffer[i]);
                if (buffer[i] == 0) break;
            }
            //	char	语言名称（28个字符）
            for (int i = 36; i < 64; i++)
            {
                // The second name field ends the same way, at its zero byte or at offset 63; the
                // body sent below starts at offset 64 whatever was copied here.
                head.Add(buffer[i]);
                if (buffer[i] == 0) break;
            }

            //1	Header
            CDatagram resp = SendTelegram(new CTelegram(255, 130, head.ToArray()), 5);
            // The header goes first; body packets are sent only after the device accepts it.
            if (resp.Response != CResponse.OK)
            {
                throw new Exception("Handshake datagram failed.");
            }

            // Ceiling division of the body (everything from offset 64) into 255-byte payloads: a
            // 600-byte body gives 599 / 255 + 1 = 3 packets of 255, 255 and 90 bytes.
            int packages = (buffer.Length - 64 - 1) / 255 + 1;
            for (int i = 0; i < packages; i++)
            {
                if (i < packages - 1)
                {
                    bytes = new byte[256];
                    // Each body packet starts with the marker byte 1 followed by its payload, so
                    // full packets are 256 bytes.
                    bytes[0] = 1;
                    Array.Copy(buffer, 64 + 255 * i, bytes, 1, 255);
                }
                else
                {
                    // The last packet holds the rest of the body, 1 to 255 bytes.
                    bytes = new byte[(buffer.Length - 64 - 255 * i) + 1];
                    bytes[0] = 1;
                    Array.Copy(buffer, 64 + 255 * i, bytes, 1, (buffer.Length - 64 - 255 * i));
                }
                resp = SendTelegram(new CTelegram(255, 130, bytes), 5);
                if (resp.Response != CResponse.OK)
                {
                    throw new Exception(string.Format("Download package failed at index [{0}]", i));
                }
            }

            //Submit
            bytes = new byte[] { 2, (byte)((buffer.Length - 64) >> 8), (byte)((buffer.Length - 64) >> 0) };
            // The closing message carries marker 2 and the body length as two big-endian bytes,
            // e.g. a 1000-byte body sends 2, 3, 232; only the low 16 bits of the length fit.
            resp = SendTelegram(new CTelegram(255, 130, bytes), 5);
            if (resp.Response != CResponse.OK)
            {
                throw new Exception("Submit failed.");
            }
            return true;
        }

        /// <summary>
        /// Programs the firmware in-process. It opens its own SerialPort on the same port name at a
        /// fixed 115200 baud, 8 data bits, no parity and one stop bit, then runs OpenHexFile,
        /// Download and Verify in that order. The first step that fails ends the attempt, and false
        /// is returned.
        /// </summary>
        public bool Upgrade(string fileName, BradaTia.Tool.ISP.ISPProgressEventHandler loaderProgressChanged, BradaTia.Tool.ISP.ISPErrorReceivedEventHandler loaderErrorReceived)
        {
            // The saved baud rate and stop bits are written back on both the success path and the
            // failure path below.
            int backupRate = this.BaudRate;
            StopBits backStopbit = this.StopBits;
            {
                SerialPort port = new SerialPort(this.PortName, 115200, Parity.None, 8, StopBits.One);
                port.Open();
                BradaTia.Tool.ISP.ISPLoader loader = new BradaTia.Tool.ISP.ISPLoader(port);
                loader.Device = new BradaTia.Tool.ISP.Devices.LPC2138();
                // Handlers are attached only when given, and they are detached again on both exit
                // paths, along with closing the port.
                if (loaderErrorReceived != null) loader.ErrorReceived += loaderErrorReceived;
                if (loaderProgressChanged != null) loader.ProgressChanged += loaderProgressChanged;
                if (loader.OpenHexFile(fileName))
                {
                    if (loader.Download())
                    {
                        //download success
                        if (loader.Verify())
                        {
                            this.BaudRate = backupRate;
                            this.StopBits = backStopbit;
                            port.Close();

                            if (loaderErrorReceived != null) loader.ErrorReceived -= loaderErrorReceived;
                            if (loaderProgressChanged != null) loader.ProgressChanged -= loaderProgressChanged;
                            return true;
                        }
                    }
                }
                // Failure path, reached when opening the hex file, the download or the verify
                // returns false.
                this.BaudRate = backupRate;
                this.StopBits = backStopbit;
                port.Close();

                if (loaderErrorReceived != null) loader.ErrorReceived -= loaderErrorReceived;
                if (loaderProgressChanged != null) loader.ProgressChanged -= loaderProgressChanged;
            }
                return false;
        }

        /// <summary>
        /// True as soon as any UTF-16 code unit is above 127; an empty string gives false.
        /// </summary>
        private bool IsContainNonASCII(string value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] > 127)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Programs the firmware through the external FM.EXE tool in the application's FM folder
        /// and judges success only from the text the tool writes to the log file, not from its exit
        /// code.
        /// </summary>
        public bool Upgrade(string fileName)
        {
            string localfile = fileName;
            string logfile = string.Format("{0}\\FM\\Log.txt", System.Windows.Forms.Application.StartupPath);

            //包含非Ascii码的文件名，不能升级

            bool isContainNonASCII = IsContainNonASCII(fileName);

            // For non-ASCII paths, the hex file is copied to a random name at the drive root, the
            // log is placed there too, and both are deleted after the run; the one-second sleep
            // follows the copy, before the tool starts.
            if (isContainNonASCII)
            {
                localfile = string.Format("{0}\\{1}", Path.GetPathRoot(fileName), Path.GetRandomFileName());
                logfile = string.Format("{0}\\{1}", Path.GetPathRoot(fileName), Path.GetRandomFileName());
                File.Copy(fileName, localfile);
                System.Threading.Thread.Sleep(1000);
            }

            int port = this.PortNumber;
            string path = string.Format("{0}\\FM\\FM.EXE", System.Windows.Forms.Application.StartupPath);
            // Placeholders: {0} is the port number, {1} the hex file (used for both programming
            // and verifying), {2} the fixed 115200 baud and {3} the log file. The whole string is
            // wrapped in quotes so it reaches the tool as one argument.
            string parameter = "\"COM({0}, {2}) DEVICE(LPC2138, 11.0592) ERASE(DEVICE, PROTECTISP) HEXFILE({1}, NOCHECKSUMS, NOFILL, PROTECTISP) VERIFY({1}, NOCHECKSUMS) QUIET({3})\"";
            string option = string.Format(parameter, port, localfile, 115200, logfile);
            ProcessStartInfo info = new ProcessStartInfo();
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            info.FileName = path;
            info.Arguments = option;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process p = new Process();
            p.StartInfo = info;
            p.Start();
            // Blocks the calling thread until the tool exits, with no time limit.
            p.WaitForExit();
            bool rslt = false;
            if (File.Exists(logfile))
            {
                string log = File.ReadAllText(logfile);
                // Only the text "Verify passed" in the log counts as success; a missing log file
                // gives false.
                if (log.Contains("Verify passed"))
                {
                    rslt = true;
                }
            }

            if (isContainNonASCII)
            {
                File.Delete(localfile);
                File.Delete(logfile);
            }

            return rslt;
        }

        /// <summary>
        /// Field 3 is the library count and field 4 the version text, so at least five fields are
        /// needed. A count that does not parse leaves ddCount at 0, but the method still returns
        /// true.
        /// </summary>
        public bool GetCalibratorHARTLibraryInfo(out string ddLibVersion, out int ddCount)
        {
            ddLibVersion = string.Empty;
            ddCount = 0; 
            string resp = SendCommand("255:R:HARTDD", "\0", 6);
            if (resp.Contains("F:HARTDD"))
            {
                string [] fields = resp.Split(':');
                if(fields.Length >= 5)
                {
                    ddLibVersion = fields[4];
                    int.TryParse(fields[3], out ddCount);
                    return true;
                }
            }
            return false;
        }

        public bool GetLocalHARTLibraryInfo(string fileName, out string ddLibVersion, out int ddCount)
        {
            ddLibVersion = string.Empty;
            ddCount = 0;

            // A missing file gives false instead of an exception; attributes are cleared because
            // the FileStream below is opened for read and write.
            if (File.Exists(fileName)) File.SetAttributes(fileName, FileAttributes.Normal);
            else return false;

            FileStream stream = new FileStream(fileName, FileMode.Open);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();

            byte[] libBuffer = new byte[buffer.Length - 64];
            Array.Copy(buffer, 64, libBuffer, 0, libBuffer.Length);
            // Bytes 0 and 1 form the big-endian library count, e.g. 0x01 and 0x2C give 300. Bytes
            // 2 to 14 are read as ASCII, and only the first four characters are kept as the
            // version.
            ddCount = buffer[0] << 8 | buffer[1];
            byte[] bytVer = new byte[13];
            Array.Copy(buffer, 2, bytVer, 0, bytVer.Length);
            ddLibVersion = Encoding.ASCII.GetString(bytVer).Substring(0, 4);
            return true;
        }

        /// <summary>
        /// Uploads the library body, everything after the 64-byte header, in three stages: stage 0
        /// announces count and version, stage 1 carries each Base64 chunk, and stage 2 sends a CRC
        /// of the body. Progress is reported at 5, rises to 95 across the chunks, then reaches 100.
        /// Any rejected stage returns false without throwing.
        /// </summary>
        public bool LoadHARTLibrary(string fileName)
        {
            if (File.Exists(fileName)) File.SetAttributes(fileName, FileAttributes.Normal);
            else return false;

            FileStream stream = new FileStream(fileName, FileMode.Open);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();

            // Same header layout as in GetLocalHARTLibraryInfo; the count and version read here go
            // into the stage 0 command.
            byte[] libBuffer = new byte[buffer.Length - 64];
            Array.Copy(buffer, 64, libBuffer, 0, libBuffer.Length);
            int ddCount = buffer[0] << 8 | buffer[1];
            byte[] bytVer = new byte[13];
            Array.Copy(buffer, 2, bytVer, 0, bytVer.Length);
            string ddLibVersion = Encoding.ASCII.GetString(bytVer).Substring(0, 4);

            string resp = SendCommand(string.Format("255:T:HARTDD:0:{0}:{1}", ddCount, ddLibVersion), "\0", 3);
            if (resp.Contains("OK"))
            {
                //start progress bar
                if (this.downloadProgressHandler != null) downloadProgressHandler.Invoke(this, 5.0f);
            }
            else
            {
                return false;
            }
            // Pauses after the announcement, before the first chunk is sent.
            iSerialPort.Sleep(1000);
            int step = 45;
            // Ceiling division into 45-byte chunks: a 100-byte body gives (100 + 44) / 45 = 3
            // chunks of 45, 45 and 10 bytes. An empty body gives 0 chunks and goes straight to the
            // checksum.
            int packets = (libBuffer.Length + step - 1) / step;
            for (int i = 0; i < packets; i++)
            {
                byte[] packets_buffer = null;
                if (i < packets - 1)
                {
                    packets_buffer = new byte[step];
                    Array.Copy(libBuffer, step * i, packets_buffer, 0, packets_buffer.Length);
                }
                else
                {
                    packets_buffer = new byte[libBuffer.Length - step * i];
                    Array.Copy(libBuffer, step * i, packets_buffer, 0, packets_buffer.Length);
                }
                // 45 is a multiple of 3, so every full chunk encodes to exactly 60 Base64
                // characters with no padding.
                string packetBase64 = System.Convert.ToBase64String(packets_buffer);
                // Each chunk is tried up to three times, with a pause after every rejected
                // attempt; after the third rejection the whole upload stops with false.
                bool success = false;
                //init transmit 
                for (int j = 0; j < 3; j++)
                {
                    resp = SendCommand(string.Format("255:T:HARTDD:1:{0}", packetBase64), "\0", 5);
                    if (resp.Contains("OK"))
                    {
                        success = true;
                        break;
                    }
                    else
                    {
                        iSerialPort.Sleep(1000);
                    }
                }
                if (!success) return false;
                // Maps chunk progress onto the range 5 to 95: after chunk 2 of 3, 5 + 90 * 2 / 3 =
                // 65.
                if (this.downloadProgressHandler != null) downloadProgressHandler.Invoke(this, 5.0f + 90.0f * (i + 1) / packets);
                iSerialPort.Sleep(500);
            }
            // The CRC16-CCITT covers only the body, not the 64-byte header; it is cast to UInt16
            // and sent as a decimal number in stage 2.
            System.CRC.CRCEntity crc = new System.CRC.CRCEntity(System.CRC.CRCCoding.CRC16CCITT);
            ulong checksum = crc.Sum(libBuffer);

            iSerialPort.Sleep(1000);
            resp = SendCommand(string.Format("255:T:HARTDD:2:{0}", (UInt16)checksum), "\0", 5);
            if (!resp.Contains("OK"))
            {
                return false;
            }
            else
            {
                //end progress bar

                if (this.downloadProgressHandler != null) downloadProgressHandler.Invoke(this, 100);
            }
            return true;
        }

        /// <summary>
        /// The callback receives the sending instrument and a percentage that runs from 5 to 100
        /// during LoadHARTLibrary.
        /// </summary>
        public delegate void OnHARTDDLibDownloadProgressHandler(iDPC dpc, float progress);
        private OnHARTDDLibDownloadProgressHandler downloadProgressHandler = null;
        /// <summary>
        /// The custom add and remove lock on this instance while changing the private delegate that
        /// LoadHARTLibrary invokes.
        /// </summary>
        public event OnHARTDDLibDownloadProgressHandler OnHARTDDLibDownloadProgress
        {
            add
            {
                lock (this)
                {
                    downloadProgressHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    downloadProgressHandler -= value;
                }
            }
        }
    }
}
