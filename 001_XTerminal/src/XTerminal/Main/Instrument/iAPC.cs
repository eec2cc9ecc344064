/*
 * Drives an instrument through the serial port that it inherits from iInstrument, using
 * colon-separated text commands such as "255:R:OTYPE". Replies are accepted by a substring test,
 * split on ':', and the value is taken from field index 3. Update reads the model, serial number,
 * firmware, hardware and HMI versions, in that order, into shared base state. HART library,
 * firmware image and language file transfers cut their data into blocks and report progress and
 * status through the two handler fields. Each transfer ends with a CRC or acknowledgement check.
 * LoadFirmware switches the port to 115200 baud and two stop bits, and its finally block restores
 * the original settings.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.CRC;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// iAPC
    /// </summary>
    public class iAPC : iInstrument
    {
        /// <summary>
        /// 固件升级时连接超时，默认60秒
        /// </summary>
        public int UpdateConnectionTimeout { get { return _UpdateConnectionTimeout; } set { _UpdateConnectionTimeout = value; } }
        /// <summary>
        /// Seconds that LoadFirmware keeps resending its "Update" request before it throws a
        /// connect timeout. The value is read on each loop pass, so a change takes effect on the
        /// next load.
        /// </summary>
        private int _UpdateConnectionTimeout = 60;
        //
        string aHMIversion = string.Empty;

        //
        OnUpdateStatusChangedEventHandler OnUpdateStatusChangedEvent = null;
        /// <summary>
        /// Backing delegate for OnWritingBufferProgressChanged. LoadHartLibrary, LoadFirmware and
        /// LoadLanguageFiles call it with a percentage after each block, guarded by a null check,
        /// so no subscriber is required.
        /// </summary>
        OnUpdatingProgressChangedEventHandler OnWritingBufferProgressChangedEvent = null;
        //

        #region constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public iAPC(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            // Marks the instrument available as soon as it is built, without waiting for any reply
            // from the device.
            this.IsAvailable = true;
        }

        #endregion

        /// <summary>
        /// 仪器类型
        /// </summary>
        public override Type InstrumentType
        {
            // Reports IapcInstrument as the instrument type rather than this class.
            get { return typeof(IapcInstrument); }
        }

        /// <summary>
        /// picturebox.image
        /// </summary>
        public override System.Drawing.Image Image
        {
            get { return Properties.Resources.iAPC; }
        }

        /// <summary>
        /// HMI name
        /// </summary>
        public string HMIVersion
        {
            // Empty before the first Update. Update sets "???" first; reaching the OLCDVER read
            // then gives the fourth reply field, or "Unknow" when the reply lacks the tag.
            get { return aHMIversion; }
        }

        /// <summary>
        /// 255:R:OTYPE
        /// 255:F:OTYPE::APC-6330
        /// </summary>
        /// <returns></returns>
        public string GetMode()
        {
            //255:F:OTYPE:::APC-2000
            string reply = this.SendCommand("255:R:OTYPE");
            // A reply without F:OTYPE, or with fewer than four colon-separated fields, yields an
            // empty string.
            if (reply.Contains("F:OTYPE"))
            {
                string[] items = reply.Split(':');
                if (items != null && items.Length > 3)
                {
                    return items[3];
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 读取所有信息
        /// </summary>
        /// <returns></returns>
        public override bool Update()
        {
            // Only the OTYPE, ODEVSN and OSOFTVER reads can make Update return false. Each one
            // stops at the first reply missing its tag, leaving the later values unread, while
            // OHARDVER and OLCDVER failures are tolerated.
            string reply;
            string[] items;
            string recVal, ver, hardver, hmiver;
            // Model, serial number, firmware text and HMI version start as "???", so an early
            // return leaves placeholders rather than values from an earlier call.
            this.aHMIversion = this.SerialNumber = Model = FwVersion.Text = "???";
            //OTYPE
            reply = this.SendCommand("255:R:OTYPE");
            if (reply.Contains("F:OTYPE"))
            {
                items = reply.Split(':');
                if (items != null && items.Length > 3)
                {
                    Model = items[3];
                }
            }
            else
            {
                return false;
            }

            //ODEVSN
            recVal = this.SendCommand("255:R:ODEVSN");
            if (recVal.Contains("F:ODEVSN"))
            {
                items = recVal.Split(':');
                if (items != null && items.Length > 3)
                {
                    SerialNumber = items[3];
                }
            }
            else
            {
                return false;
            }

            //OSOFTVER
            ver = this.SendCommand("255:R:OSOFTVER");
            if (ver.Contains("F:OSOFTVER"))
            {
                items = ver.Split(':');
                if (items != null && items.Length > 3)
                {
                    FwVersion.Text = items[3];
                }
            }
            else
            {
                return false;
            }

            // HwVersion is cleared first, so it stays null when OHARDVER does not answer with its
            // tag or has too few fields.
            HwVersion = null;
            hardver = this.SendCommand("255:R:OHARDVER");
            if (hardver.Contains("F:OHARDVER"))
            {
                items = hardver.Split(':');
                if (items != null && items.Length > 3)
                {
                    HwVersion = new IVersion(items[3]);
                }
            }

            hmiver = this.SendCommand("255:R:OLCDVER");
            if (hmiver.Contains("F:OLCDVER"))
            {
                items = hmiver.Split(':');
                if (items != null && items.Length >= 4)
                {
                    aHMIversion = items[3];
                }
            }
            else
            {
                // An OLCDVER reply without its tag still lets Update succeed, with the HMI version
                // reported as "Unknow".
                this.aHMIversion = "Unknow";
            }

            return true;
        }

        #region[读取相关信息]

        /// <summary>
        /// 读取固件Ver
        /// </summary>
        /// <returns></returns>
        public bool GetFirmwareVersion(out string value)
        {
            // Performs the same OSOFTVER read as Update but leaves FwVersion untouched and returns
            // the text through value, which stays empty on failure.
            value = string.Empty;
            string reply = this.SendCommand("255:R:OSOFTVER");
            if (reply.Contains("F:OSOFTVER"))
            {
                string[] items = reply.Split(':');
                if (items != null && items.Length > 3)
                {
                    value = items[3];
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region[Setupz]

        /// <summary>
        /// 255:W:OTYPE:"model  name"
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetModel(string value)
        {
            //255:W:OTYPE:APC-6363\0
            string reply = SendCommand(string.Format("255:W:OTYPE:{0}", value));
            // Any reply containing "OK" anywhere counts as success. The value is sent exactly as
            // given.
            if (reply.Contains("OK"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 读取出场日期
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetMFRDate(out DateTime value)
        {
            // value stays the default DateTime unless every check below passes.
            value = new DateTime();

            string reply = SendCommand("255:R:OMFRDATE");
            if (reply.Contains("F:OMFRDATE"))
            {
                string[] items = reply.Split(':');
                if (items != null && items.Length >= 4)
                {
                    // The fourth field must be year, month and day separated by '-', in that
                    // order. Parts after the third are ignored.
                    string[] dateParts = items[3].Split('-');

                    if (dateParts != null && dateParts.Length >= 3)
                    {
                        int year, mounth, day;
                        if (Int32.TryParse(dateParts[0], out year) && Int32.TryParse(dateParts[1], out mounth) && Int32.TryParse(dateParts[2], out day))
                        {
                            try
                            {
                                // The DateTime constructor throws on out-of-range parts such as
                                // month 13 or day 31 in a 30-day month, and the empty catch turns
                                // that into a false return.
                                value = new DateTime(year, mounth, day);
                                return true;
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 255:W:ODEVSN:"Instrument Serial"
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public bool SetSerialNumber(string serialNumber)
        {
            string reply = SendCommand(string.Format("255:W:ODEVSN:{0}", serialNumber));
            return reply.Contains("OK");
        }

        /// <summary>
        /// 255:W:OMFRDATE:"MFR DATE"
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetMFRDate(DateTime value)
        {
            // Zero-pads to a four-digit year and a two-digit month and day, joined without
            // separators. Only the date part of value is sent.
            string reply = SendCommand(string.Format("255:W:OMFRDATE:{0:D4}{1:D2}{2:D2}", value.Year, value.Month, value.Day));
            if (reply.Contains("OK"))
                return true;
            else
                return false;
        }

        #endregion

        #region[Multi-Language]
        /// <summary>
        /// 255:W:ORESETLANGUE:"id arrary"
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetLanguageIdArray(int value)
        {

            // The integer is sent in decimal; LoadLanguageFiles passes the bitmask built by
            // GetLanguageIdArray.
            string reply = this.SendCommand(string.Format("255:W:ORESETLANGUE:{0}",value));
            if (reply.Contains("OK"))
            {
                return true;
            }
            
            return false;
        }
        #endregion

        #region[HART]
        /// <summary>
        /// Uploads a HART library file in three phases: header versions, Base64 data blocks, then a
        /// CRC over the data. Any failure raises OnUpdateStatusChanged with a resource message
        /// filled from the base member Reecived and returns false.
        /// </summary>
        public bool LoadHartLibrary(string fileName)
        {
            //文件是否存在
            if (File.Exists(fileName))
            {
                // Clears attributes such as read-only before opening. A missing file reports
                // APC_HARTDD_FileNotFound and returns false.
                File.SetAttributes(fileName, FileAttributes.Normal);
            }
            else
            {
                if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, aResource.GetString("APC_HARTDD_FileNotFound"));
                return false;
            }

            //原始数据结构：| 2Bytes 哈特版本 | 13Bytes 设备描述文件版本 | 49Bytes 参考手册版本 | 1024 Bytes(8192别) PC按字节发送 | 设备描述文件 |		
            FileStream stream = new FileStream(fileName, FileMode.Open);
            byte[] data_org = new byte[stream.Length];
            stream.Read(data_org, 0, data_org.Length);
            stream.Close();

            //去除参考手册版本信息
            byte[] data = new byte[data_org.Length - 64];
            // data keeps everything after the 64-byte header. The version fields below are read
            // from data_org, which still has the header.
            Array.Copy(data_org, 64, data, 0, data.Length);

            // Big-endian: header bytes 0x01 and 0x02 give 0x0102 = 258.
            int hartVersion = (data_org[0] << 8) | data_org[1];
            byte[] buffer = new byte[13];
            Array.Copy(data_org, 2, buffer, 0, buffer.Length);
            // Only the first four of the 13 ASCII bytes are sent as the description version.
            string ddVersion = System.Text.ASCIIEncoding.ASCII.GetString(buffer).Substring(0,4);
            string reply = SendCommand(string.Format("255:W:HARTDD:0:{0}:{1}", hartVersion,ddVersion));
            if (!reply.Contains("OK"))
            {
                if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, string.Format(aResource.GetString("APC_HARTDD_SetDDVersionFailed"), Reecived));
                return false;
            }

            Sleep(1000);
            //步骤一：写入HART协议
            int blockSize = 45;
            // Ceiling division: 100 bytes with blockSize 45 gives n = 3 and blocks of 45, 45 and
            // 10 bytes. Each full 45-byte block becomes 60 Base64 characters.
            int n = (data.Length + blockSize - 1) / blockSize;
            byte[] data_small;
            string b64_String;
            bool sucess;
            for (int i = 0; i < n; i++)
            {
                // Every block except the last is full size; the last takes what is left, from 1 to
                // 45 bytes.
                if (i < n - 1)
                {
                    data_small = new byte[blockSize];
                    Array.Copy(data, blockSize * i, data_small, 0, data_small.Length);
                }
                else
                {
                    data_small = new byte[data.Length - blockSize * i];
                    Array.Copy(data, blockSize * i, data_small, 0, data_small.Length);
                }

                //copy to buffer
                b64_String = System.Convert.ToBase64String(data_small);

                //try three times
                sucess = false;
                // Each block is sent up to three times, with a one-second pause after each failed
                // try. The index i in the failure message is zero-based.
                for (int m = 0; m < 3; m++)
                {
                    reply = SendCommand(string.Format("255:W:HARTDD:1:{0}", b64_String), "\0", 5);
                    if (reply.Contains("OK"))
                    {
                        sucess = true;
                        break;
                    }
                    Sleep(1000);
                }
                
                if (!sucess)
                {
                    if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, string.Format(aResource.GetString("APC_HARTDD_LoadFailed"), i, Reecived));
                    return false;
                }

                Sleep(500);
                // Progress after block i is (i+1)/n as a percentage, so with n = 3 the events
                // carry about 33.3, 66.7 and 100.
                if (OnWritingBufferProgressChangedEvent != null) OnWritingBufferProgressChangedEvent(this, 100.0f * (i + 1) / n);
            }

            Sleep(1000);
            CRCEntity crc = new CRCEntity(CRCCoding.CRC16CCITT);
            // The CRC covers data, that is the file without its header, and only its low 16 bits
            // are sent, in decimal.
            ulong sum = crc.Sum(data);
            //步骤二：写入方式 1 CRC校验
            reply = SendCommand(string.Format("255:W:HARTDD:2:{0}", (ushort)sum), "\0", 5);
            if (!reply.Contains("OK"))
            {
                if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, string.Format(aResource.GetString("APC_HARTDD_CRCFailed"), Reecived));
                return false;
            }

            return true;
        }
        #endregion

        #region[firmware]

        /// <summary>
        /// 升级固件
        /// 1、设置波特率为115200bps,设置停止位2
        /// 2、发送Update ,触发进入update模式，发送一个#回车换行给仪器，仪器会重新分析ROM
        /// 3、数据写入
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool LoadFirmware(string fileName)
        {
            // retVal becomes true only after a CRC match, so every timeout, exception or mismatch
            // returns false.
            bool retVal = false;
            // The current port settings are saved so the finally block can restore them whatever
            // happens.
            int defaultBaudrate = this.BaudRate;
            StopBits defaultStopBits = this.StopBits;
            try
            {
                this.BaudRate = 115200;
                this.StopBits = StopBits.Two;
                // Buffers are discarded so that stale bytes cannot be taken for the instrument's
                // '!' or '#' replies.
                this.DiscardInBuffer();
                this.DiscardOutBuffer();
                Sleep(200);

                //连接仪器
                if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, aResource.GetString("APC_Firmware_Restart"));
                DateTime StartTime = DateTime.Now;
                string temp;
                // Sends "Update" about every 20 ms until a single ReadExisting returns text
                // containing '!'. Each read replaces temp, so the mark must arrive within one
                // read, and Application.DoEvents keeps the window responsive while waiting.
                while (true)
                {
                    this.Write("Update\r\n");
                    Sleep(20);
                    Application.DoEvents();
                    temp = this.ReadExisting();
                    if (temp.Contains("!"))
                    {
                        if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, aResource.GetString("APC_Firmware_Connected"));
                        break;
                    }

                    // Measured in seconds from the first send against UpdateConnectionTimeout. The
                    // XException thrown here is reported by the catch below.
                    if ((DateTime.Now - StartTime).TotalSeconds > this.UpdateConnectionTimeout)
                    {
                        throw new XException(string.Format(aResource.GetString("APC_Firmware_Exception_ConnectTimeout"), this.UpdateConnectionTimeout));
                    }
                }
                Sleep(200);

                //格式化ROM
                Write("#\r\n");
                StartTime = DateTime.Now;

                // Polls every 100 ms for a '#' echo after the format request, with a fixed
                // five-second limit.
                while (true)
                {
                    Sleep(100);
                    Application.DoEvents();
                    temp = this.ReadExisting();
                    if (temp.Contains("#"))
                    {
                        //format sucessfully
                        break;
                    }
                    if ((DateTime.Now - StartTime).TotalSeconds > 5)
                    {
                        throw new XException(aResource.GetString("APC_Firmware_Exception_FormatROMTimeout"));
                    }
                }

                if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, aResource.GetString("APC_Firmware_Loading"));
                byte[] data = System.IO.File.ReadAllBytes(fileName);
                Sleep(500);

                // Ceiling division by 1024: a 2500-byte image gives n = 3 with blocks of 1024,
                // 1024 and 452 bytes. An empty file gives n = 1 and one zero-length write.
                int n = (data.Length - 1) / 1024 + 1;
                for (int i = 0; i < n; i++)
                {
                    int blockLength = (i * 1024 + 1024) <= data.Length ? 1024 : (data.Length - i * 1024);
                    // Blocks are written raw and back to back with no per-block acknowledgement;
                    // only the CRC reply afterwards confirms the transfer.
                    this.Write(data, i * 1024, blockLength);
                    if (OnWritingBufferProgressChangedEvent != null) OnWritingBufferProgressChangedEvent(this, 100.0f * (i + 1) / n);
                }

                Sleep(5000);

                // The local CRC leaves out part of the file (see GetLocalFirmwareCRC), so it is
                // not a CRC of every byte just sent.
                ushort crcLocal = GetLocalFirmwareCRC(fileName);

                //recall
                StartTime = DateTime.Now;
                List<byte> lstRecBuffer = new List<byte>();
                // Collects bytes until at least seven have arrived or ten seconds pass. More than
                // seven can be kept if they arrive in one drain.
                while (true)
                {

                    while (this.BytesToRead > 0)
                    {
                        lstRecBuffer.Add((byte)this.ReadByte());
                    }

                    if (lstRecBuffer.Count >= 7 || (DateTime.Now - StartTime).TotalSeconds > 10)
                    {
                        break;
                    }

                    Application.DoEvents();
                }

                // The reply frame is expected at positions 1 to 6 as AA 55, CRC high byte, CRC low
                // byte, 55 AA. Byte 0 is not checked. A frame that does not match this layout
                // reports nothing and fails the load.
                if (lstRecBuffer.Count >= 7 && lstRecBuffer[1] == 0xAA && lstRecBuffer[2] == 0x55 && lstRecBuffer[5] == 0x55 && lstRecBuffer[6] == 0xAA)
                {
                    // The device CRC arrives high byte first: bytes 0x12 then 0x34 compare as
                    // 0x1234.
                    if (((lstRecBuffer[3] << 8) | (lstRecBuffer[4])) == crcLocal)
                    {
                        if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, aResource.GetString("APC_Firmeare_CRCSuccess"));
                        retVal = true;
                    }
                    else
                    {
                        if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, aResource.GetString("APC_Firmeare_CRCFailed"));
                    }
                }

                // Only a reply frame whose CRC matches the local one makes the load succeed.
            }
            catch (Exception ex)
            {
                // Only XException messages reach OnUpdateStatusChanged. Any other exception, such
                // as an unreadable file, ends the load with false and no status message.
                if (ex is XException)
                {
                    if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, ex.Message);
                }
            }
            finally
            {
                // Restored even after an exception, so later text commands run at the original
                // settings.
                this.BaudRate = defaultBaudrate;
                this.StopBits = defaultStopBits;
            }

            return retVal;
        }

        /// <summary>
        /// CRC16 Standard for Industry
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static ushort CRC16(byte[] buffer, int size)
        {
            // Bitwise reflected CRC-16 with polynomial 0xA001, initial value 0xFFFF and no final
            // XOR. Only the first size bytes are used, and size 0 returns 0xFFFF.
            ushort cw = 0xFFFF; //Preset the data register to all 1's.

            for (int n = 0; n < size; n++)
            {
                cw ^= buffer[n]; //Exclusive OR the 1st 8-bit byte of the
                //message with the low order byte of the 
                //data register.
                for (int l_bit = 8; l_bit != 0; l_bit--)
                {
                    // Each of the eight steps shifts out the low bit; when that bit was 1, the
                    // shifted value is XORed with 0xA001.
                    if ((cw & 0x0001) != 0) //Exclusive OR the data register with the
                    {
                        cw = (ushort)(cw >> 1);
                        cw ^= 0xA001;
                    }
                    else
                    {
                        cw = (ushort)(cw >> 1);
                    }
                }
            }

            return cw; //The CRC16 value is returned.
        }

        /// <summary>
        /// 获取固件校验码
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private ushort GetLocalFirmwareCRC(string fileName)
        {
            byte[] data = System.IO.File.ReadAllBytes(fileName);
            CRCEntity entity = new CRCEntity(CRCCoding.CRC16CCITT);

            // Keeps bytes 0 to 254 and everything from offset 4352 to the end, dropping bytes 255
            // to 4351. A 5000-byte file gives 255 + 648 = 903 bytes.
            byte[] firmware = new byte[data.Length - 4352 + 255];
            Array.Copy(data, 0, firmware, 0, 255);
            Array.Copy(data, 4352, firmware, 255, data.Length - 4352);

            // The CRC16CCITT sum is cut to 16 bits to compare with the two CRC bytes in the
            // instrument reply.
            return (ushort)entity.Sum(firmware);
        }

        /// <summary>
        /// 重新启动设备
        /// </summary>
        /// <returns></returns>
        public bool Restart()
        {
            // Success needs "OK" in the reply. This call passes "\0" and 10 to SendCommand, a
            // larger last argument than the 5 or 6 used by most commands here.
            string reply = SendCommand("255:W:ORESET", "\0", 10);
            if (reply.Contains("OK"))
                return true;
            else
                return false;
        }

        #endregion

        #region[language]
        /// <summary>
        /// 255:W:OLANGINDEX:"id"
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool SetLanguageSelectedID(int id)
        {
            string reply = this.SendCommand(string.Format("255:W:OLANGINDEX:{0}", id), "\0", 5);
            if (reply.Contains("OK"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 255:W:OLANGUPDATE字符串
        /// 255:W:OLANGUPDATE:22222222:200
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public bool LoadLanguageFiles(List<string> files)
        {
            // The outer catch turns any exception, including a file that cannot be read, into
            // false without a status event.
            try
            {
                //First step
                int langID = this.GetLanguageIdArray(files);
                if (!this.SetLanguageIdArray(langID))
                {
                    if (OnUpdateStatusChangedEvent != null) OnUpdateStatusChangedEvent(this, string.Format("Set language id array failed. Error message: {0}", Reecived));
                    return false;
                }
                // Progress 2 marks the ID array as accepted before any file data is sent.
                if (OnWritingBufferProgressChangedEvent != null) OnWritingBufferProgressChangedEvent(this, 2);

                // Each file is read here only to count blocks and read again below to send it, so
                // the total covers all files: sizes 1500 and 1024 give 2 + 1 = 3 blocks.
                int totalBlockCount = 0;
                for (int i = 0; i < files.Count; i++)
                {
                    byte[] bytes = File.ReadAllBytes(files[i]);
                    totalBlockCount += (bytes.Length - 1) / 1024 + 1;
                }

                int blockNumber = 1;
                for (int i = 0; i < files.Count; i++)
                {
                    byte[] bytes = File.ReadAllBytes(files[i]);
                    int blockCount = (bytes.Length - 1) / 1024 + 1;
                    for (int m = 0; m < blockCount; m++)
                    {
                        // Full 1024-byte blocks except the last, which carries the remainder.
                        int blockLength = m * 1024 + 1024 <= bytes.Length ? 1024 : bytes.Length - m * 1024;
                        try
                        {
                            // A failed write of one block ends the transfer as failed.
                            this.Write(bytes, m * 1024, blockLength);
                        }
                        catch
                        { return false; }

                        // blockNumber runs across all files and is used before it is incremented,
                        // so with three blocks in total the events report 33.3, 66.7 and 100.
                        if (OnWritingBufferProgressChangedEvent != null) OnWritingBufferProgressChangedEvent(this, 100.0f * (blockNumber++) / totalBlockCount);
                        // Pauses 100 ms between blocks and one second between files; no reply is
                        // read for the data.
                        System.Threading.Thread.Sleep(100);
                    }
                    System.Threading.Thread.Sleep(1000);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a 32-bit mask from the leading number of each file name, the part before the
        /// first '_' once the extension is removed. IDs 0 to 31 set bit ID, and larger IDs or names
        /// without a number are skipped.
        /// </summary>
        private int GetLanguageIdArray(List<string> files)
        {
            //Get bit array
            byte[] bits = new byte[32]; //最大支持255门语言，实际值 (0-31)*8 = 248
            foreach (string file in files)
            {
                FileInfo info = new FileInfo(file);
                string fileName = info.Name.Replace(info.Extension, String.Empty);
                string[] nameParts = fileName.Split('_');
                if (nameParts != null && nameParts.Length > 0)
                {
                    int languageId = 0;
                    if (Int32.TryParse(nameParts[0], out languageId))
                    {
                        if (languageId < bits.Length)
                        {
                            // bits is filled from the end and read below with index 0 as the most
                            // significant digit, so ID k becomes bit k: files 0_a and 3_b give
                            // binary 1001 = 9.
                            bits[bits.Length - 1 - languageId] = 1;
                        }
                    }
                }
            }

            string strbinary = string.Empty;
            for (int i = 0; i < bits.Length; i++)
            {
                strbinary += bits[i].ToString();
            }
            return Convert.ToInt32(strbinary, 2);
        }

        /// <summary>
        /// Orders file names by their leading number before '_'. The split uses the name with its
        /// extension, so a name such as 3.bin without '_' does not parse, and any pair that fails
        /// to parse compares as equal.
        /// </summary>
        private int ComparisonServiceLangPack(string fileName1, string fileName2)
        {
            int i1 = 0;
            int i2 = 0;

            FileInfo info1 = new FileInfo(fileName1);
            FileInfo info2 = new FileInfo(fileName2);

            string[] compareString1 = info1.Name.Split('_');
            string[] compareString2 = info2.Name.Split('_');
            if (compareString1 != null && compareString2 != null && compareString1.Length > 0 && compareString2.Length > 0)
            {
                if (Int32.TryParse(compareString1[0], out i1) && Int32.TryParse(compareString2[0], out i2))
                {
                    if (i1 == i2)
                    {
                        return 0;
                    }
                    else if (i1 < i2)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }

        #endregion

        #region[Range]

        /// <summary>
        /// 255:W:OENABLEABS:1
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns></returns>
        public bool SetAbsEnabled(bool enabled)
        {
            // Sends 1 to enable and 0 to disable; success needs "OK" in the reply.
            string reply = this.SendCommand(string.Format("255:W:OENABLEABS:{0}", enabled ? 1 : 0), "\0", 5);
            if (reply.Contains("OK"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 255:F:ORANH:::0.807 0:2:BAR
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <returns></returns>
        public bool GetHighPressureModuleRange(out float lower, out float upper)
        {
            // Makes up to three reads. The reply needs at least six colon-separated fields, with
            // lower and upper at indexes 3 and 4, parsed with invariant culture so '.' is the
            // decimal mark under any system locale.
            lower = upper = 0;

            int retry = 0;
            while (retry < 3)
            {
                string reply = this.SendCommand("255:R:ORANH\0", "\0", 5);
                if (reply.Contains("F:ORANH"))
                {
                    string[] items = reply.Split(':');
                    if (items != null && items.Length > 5)
                    {
                        if (Single.TryParse(items[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lower) && Single.TryParse(items[4].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out upper))
                        {
                            return true;
                        }
                        
                    }
                }

                // A failed try can leave lower set by its parse while upper failed, so after three
                // failures the outputs are not guaranteed to be zero.
                retry++;
            }

            return false;
        }

        /// <summary>
        /// 255:F:ORANL:::0.807 0:2:BAR
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <returns></returns>
        public bool GetLowPressureModuleRange(out float lower, out float upper)
        {
            // Uses the same three-try read and parse as GetHighPressureModuleRange, with the ORANL
            // command instead.
            lower = upper = 0;

            int retry = 0;
            while (retry < 3)
            {
                string reply = this.SendCommand("255:R:ORANL\0", "\0", 5);
                if (reply.Contains("F:ORANL"))
                {
                    string[] items = reply.Split(':');
                    if (items != null && items.Length > 5)
                    {
                        if (Single.TryParse(items[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lower) && Single.TryParse(items[4].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out upper))
                        {
                            return true;
                        }

                    }
                }

                retry++;
            }

            return false;
        }

        /// <summary>
        /// 130:F:OTYPE::::sn
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public bool GetLowPressureModuleDeviceSN(out string sn)
        {
            sn = string.Empty;

            // Reads OTYPE with prefix 130 rather than 255 and returns its fourth field as sn, with
            // no retry.
            string reply = this.SendCommand("130:R:OTYPE\0", "\0", 5);
            if (reply.Contains("F:OTYPE"))
            {
                string[] items = reply.Split(':');
                if (items != null && items.Length >= 4)
                {
                    sn = items[3];
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// 130:R:ORAN
        /// 130:F:ORAN:::0.000:2.600:BAR:미똑
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="unit"></param>
        /// <param name="pType"></param>
        /// <returns></returns>
        public bool GetLowPressureModuleInnerRange(out float lower, out float upper,out string unit,out string pType)
        {
            // Makes three tries like the range readers, but each limit field holds a number
            // followed by a unit, split by ParseNumberAndUnit. Both units must match ignoring
            // case, and field 5 becomes pType.
            lower = upper = 0;
            unit = string.Empty;
            pType = string.Empty;

            string lowerstr = string.Empty;
            string higherstr = string.Empty;
            string unit1 = string.Empty;
            string unit2 = string.Empty;
            
            int retry = 0;
            while (retry < 3)
            {
                string reply = this.SendCommand("130:R:ORAN\0", "\0", 5);
                if (reply.Contains("F:ORAN"))
                {
                    string[] items = reply.Split(':');
                    if (items != null && items.Length > 5)
                    {
                        ParseNumberAndUnit(items[3],out lowerstr,out unit1);
                        ParseNumberAndUnit(items[4],out higherstr,out unit2);

                        // A limit field with no character above '9' leaves both parts empty, so
                        // its TryParse fails and the try counts as failed.
                        if (Single.TryParse(lowerstr.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lower) && Single.TryParse(higherstr.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out upper) && unit1.Equals(unit2,StringComparison.OrdinalIgnoreCase))
                        {
                            unit = unit1.Trim();
                            pType = items[5].Trim();
                            return true;
                        }

                    }
                }

                retry++;
            }

            return false;
        }

        /// <summary>
        /// compount string
        /// </summary>
        /// <param name="compoundStr"></param>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        private void ParseNumberAndUnit(string compoundStr, out string value, out string unit)
        {
            value = String.Empty;
            unit = string.Empty;

            // The first character above '9' starts the unit; digits, '.', '-', '+' and spaces are
            // below '9' and stay in the number. "2.600BAR" gives "2.600" and "BAR", and with no
            // such character both outputs stay empty.
            for (int i = 0; i < compoundStr.Length; i++)
            {
                if (compoundStr[i] > '9')
                {
                    value = compoundStr.Substring(0, i);
                    unit = compoundStr.Substring(i);
                    return;
                }
            }
        }

        /// <summary>
        /// 130:W:OSRAN:“模式”
        /// 130:W:OCRAN:“下限”:“上限”:“测量单位”
        /// 130:W:OSRAN:“模式”
        /// </summary>
        /// <param name="lrv"></param>
        /// <param name="urv"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public bool SetLowRessureModuleRange(float lrv, float urv, string unit)
        {
            // Sends three commands in order: OSRAN:0, OCRAN with the limits, then OSRAN:1. step
            // tracks which one is next, and a reply containing "OK" advances it.
            string reply = string.Empty;
            int step = 0;

            for(int sendCount = 0;sendCount < 3;sendCount++)
            {
                switch (step)
                {
                    case 0:
                        // step 0
                        reply = SendCommand("130:W:OSRAN:0\0", "\0", 6);
                        if (reply.Contains("OK"))
                        {
                            step = 1;
                            // The loop's increment follows this reset to 0, so step 0 gets three
                            // attempts while steps 1 and 2 get two each. Running out returns false
                            // without sending the remaining commands.
                            sendCount = 0;
                        }
                        break;
                    case 1:
                        //step 1
                        reply = SendCommand(string.Format(CultureInfo.InvariantCulture, "130:W:OCRAN:{0}:{1}:{2}\0", lrv, urv, unit.ToUpper()), "\0", 6);
                        if (reply.Contains("OK"))
                        {
                            step = 2;
                            sendCount = 0;
                        }
                        break;
                    case 2:
                        //step 2
                        reply = SendCommand("130:W:OSRAN:1\0", "\0", 6);
                        if (reply.Contains("OK"))
                        {
                            return true;
                        }
                        break;
                    default:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// 设置IPM波特率
        /// </summary>
        /// <param name="baud"></param>
        /// <returns></returns>
        public bool ChangeIPMBaudrate(int baud)
        {
            // Succeeds only when the reply has exactly six fields and the last one is "1". Any
            // other reply, even one carrying the tag, returns false.
            string reply = this.SendCommand(string.Format("255:W:OIPMBAUD:{0}\0", baud), "\0", 50);
            if (reply.Contains("F:OIPMBAUD"))
            {
                string[] items = reply.Split(':');
                if (items != null && items.Length == 6 && items[5].Equals("1"))
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region [Port and Function]

        /// <summary>
        /// 读取固件版本
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <returns></returns>
        public static IVersion GetLocalFirmwareVersion(string fileFullName)
        {
            // Scans the whole file as ASCII text; Text stays "Unknow" when nothing matches.
            IVersion retVal = new IVersion();
            retVal.Text = "Unknow";

            byte[] data = File.ReadAllBytes(fileFullName);
            string value = System.Text.ASCIIEncoding.ASCII.GetString(data);

            // Matches three letters from A, P and C, whitespace, V, two digits, any character, two
            // digits, then one character that is not '.', which is trimmed below: "APC V01.23 "
            // gives "APC V01.23".
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[APC]{3}[\s]V[\d]{2}.[\d]{2}[^.]");
            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(value);
            if (matches.Count > 0)
            {
                //固件版本
                for (int i = 0; i < matches.Count; i++)
                {
                    string temp = matches[i].Value;
                    if (temp[temp.Length - 1] == '.')
                    {
                        continue;
                    }
                    else
                    {
                        retVal.Text = temp.Substring(0, temp.Length - 1);
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// 硬件版本只有3位
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <returns></returns>
        public static IVersion GetLocalHardwareVersion(string fileFullName)
        {
            IVersion retVal = new IVersion();
            retVal.Text = "Unknow";

            byte[] data = File.ReadAllBytes(fileFullName);
            string value = System.Text.ASCIIEncoding.ASCII.GetString(data);

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[APC-]{4}.{0,3}[\s]V[\d]{2}.[\d]{2}.[\d]{2}.[\d]{2}");
            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(value);
            if (matches.Count > 0)
            {
                //硬件版本
                // The whole first match is used, including its prefix.
                retVal.Text = matches[0].Value;
            }

            return retVal;
        }
        #endregion

        #region [Event]

        /// <summary>
        /// 固件升级状态切换.
        /// </summary>
        public event OnUpdateStatusChangedEventHandler OnUpdateStatusChanged
        {
            // Synchronized add and remove take a lock on the instance, so subscriptions made from
            // different threads do not overwrite each other's change to the delegate field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { OnUpdateStatusChangedEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { OnUpdateStatusChangedEvent -= value; }
        }

        /// <summary>
        /// update updating progress
        /// </summary>
        public event OnUpdatingProgressChangedEventHandler OnWritingBufferProgressChanged
        {
            // Uses the same instance locking as OnUpdateStatusChanged; its handlers receive the
            // block progress percentages.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { OnWritingBufferProgressChangedEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { OnWritingBufferProgressChangedEvent -= value; }
        }

        #endregion

        
    }
}
