/*
 * Parses version strings into numeric parts and drives a serial-connected CDP instrument, both
 * through its text query protocol and through a binary bootloader protocol used to reflash it.
 * Update sends colon-delimited text queries and copies the fourth field of each matching reply
 * into the serial number and firmware version. Each LSD method clears the input buffer, writes one
 * fixed or computed frame, then polls the port every 100 ms, gathering bytes until a reply pattern
 * matches or a deadline passes. LSDLoadFirmware parses an '@'-addressed hex text file into
 * segments and feeds them to LSDWriteFlash in chunks of at most 62 bytes, raising a progress event
 * after each chunk. GetServicePackVersion reads a version marker out of the same kind of file
 * without using the port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// Holds a version text and its parsed pieces, which are recomputed every time Text is
    /// assigned, so Category and Token always follow the latest text.
    /// </summary>
    public class IVersion
    {
        private string _Text = string.Empty;
        private string category = string.Empty;
        private int[] token = null;

        /// <summary>
        /// Assigning through the Text setter rather than the field makes Token an empty array
        /// rather than null from the start.
        /// </summary>
        public IVersion()
        {
            Text = string.Empty;
        }

        public IVersion(string text)
        {
            Text = text;
        }

        public string Text
        {
            get { return _Text; }
            // Expects a category word, a space, then a dotted number with 'V' letters stripped, so
            // "CDP V1.7.0" gives Category "CDP" and Token {1, 7, 0}. Only the first two
            // space-separated words count, so text without a space leaves both Category and Token
            // empty. A part that fails to parse stays 0: "CDP V1.x" gives {1, 0}. Only upper-case
            // 'V' is removed, so a lower-case 'v' makes its part read 0.
            set
            {
                _Text = value;
                //V1.7.0
                category = "";
                token = new int[0];
                if (string.IsNullOrEmpty(value))
                    return;
                string[] volType = value.Split(' ');
                if (volType != null && volType.Length > 1)
                {
                    category = volType[0];
                    string[] volToken = volType[1].Replace(" ", string.Empty).Replace("V", string.Empty).Split('.');
                    if (volToken != null && volToken.Length > 0)
                    {
                        token = new int[volToken.Length];
                        for (int i = 0; i < volToken.Length; i++)
                        {
                            int part = 0;
                            if (Int32.TryParse(volToken[i], out part))
                            {
                                token[i] = part;
                            }
                        }
                    }
                }
            }
        }

        public string Category
        {
            get { return category; }
        }

        public int[] Token
        {
            get { return token; }
        }

        /// <summary>
        /// A missing part reports -1, so "CDP V1.7" has Build and Revision of -1.
        /// </summary>
        public int Major
        {
            get
            {
                if (token != null && token.Length > 0)
                    return token[0];
                return -1;
            }
        }

        public int Minor
        {
            get
            {
                if (token != null && token.Length > 1)
                    return token[1];
                return -1;
            }
        }

        public int Build
        {
            get
            {
                if (token != null && token.Length > 2)
                    return token[2];
                return -1;
            }
        }

        /// <summary>
        /// Parts past the fourth stay in Token but are not compared by Equals.
        /// </summary>
        public int Revision
        {
            get
            {
                if (token != null && token.Length > 3)
                    return token[3];
                return -1;
            }
        }


        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Two versions match when their categories match ignoring case and all four parts match,
        /// with absent parts counting as -1 on both sides. So "cdp V1.7" equals "CDP V1.7" but not
        /// "CDP V1.7.0", whose Build is 0 rather than -1. An object that is not an IVersion,
        /// including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is IVersion)
            {
                IVersion v = (IVersion)obj;
                if (Category.Equals(v.Category, StringComparison.OrdinalIgnoreCase) && Major == v.Major && Minor == v.Minor && Build == v.Build && Revision == v.Revision)
                    return true;
            }
            return false;
        }
    }

    public class iCDP : iInstrument
    {
        /// <summary>
        /// Passes the serial settings to the base and marks the instrument available; no command is
        /// sent here.
        /// </summary>
        public iCDP(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof(CDPInstrument); }
        }

        public override System.Drawing.Image Image
        {
            get { return global::XTerminal.Properties.Resources.PM; }
        }

        //update the connection
        public override bool Update()
        {
            // The model name is set unconditionally, while the serial number and firmware version
            // change only when the matching reply arrives. A reply such as "255:F:OTYPE:ABC"
            // splits into four fields and yields "ABC". The method returns true whether or not
            // either reply matched.
            Model = "CDP";

            string resp = SendCommand("255:R:OTYPE", "\0", 3);
            if (resp.Contains("F:OTYPE"))
            {
                string[] fields = resp.Split(':');
                if (fields != null && fields.Length > 3)
                    SerialNumber = fields[3];
            }

            resp = SendCommand("255:R:OVER", "\0", 3);
            if (resp.Contains("F:OVER"))
            {
                string[] fields = resp.Split(':');
                if (fields != null && fields.Length > 3)
                    FwVersion.Text = fields[3];
            }
            return true;
        }


        /// <summary>
        /// XORs every byte except the last, so the result can go into a frame's final slot without
        /// covering that slot. The fixed LSD commands store it in the second-to-last byte instead;
        /// that byte is still 0 when this runs, so it drops out of the XOR and the last byte stays
        /// 0x00. The array must not be empty.
        /// </summary>
        private byte Xor(byte[] bytes)
        {
            byte xor = bytes[0];
            for (int i = 1; i < bytes.Length - 1; i++)
                xor ^= bytes[i];
            return xor;
        }

        /// <summary>
        /// Sends a fixed six-byte frame with no computed checksum. It succeeds only when exactly
        /// eight bytes have gathered with 0x10 at index 6 within 2000 ms.
        /// </summary>
        public bool LSDReset()
        {
            byte[] data = new byte[] { 0x88, 0x01, 0x55, 0x66, 0x77, 0x00 };

            DiscardInBuffer();
            base.Write(data, 0, data.Length);

            // Replies arrive in arbitrary pieces, so bytes are gathered across polls and judged on
            // the running total. If one read carries the total past eight, the equality test can
            // never match again, and the call waits out the deadline and fails.
            List<byte> lstBytes = new List<byte>();

            DateTime dtStart = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int iSize = BytesToRead;
                if (iSize > 0)
                {
                    byte[] resp = new byte[iSize];

                    base.Read(resp, 0, iSize);
                    lstBytes.AddRange(resp);
                    if (lstBytes.Count == 8)
                    {
                        //ACC Handshake
                        if (lstBytes[6] == 0x10)
                            return true;
                    }
                }
                // The deadline is tested after the read, so a reply that lands during the last
                // sleep is still examined before giving up.
                if ((DateTime.Now - dtStart).TotalMilliseconds >= 2000)
                    break;
            }

            return false;
        }

        /// <summary>
        /// The checksum goes into index 6 and index 7 stays 0x00. Success is textual rather than
        /// positional: the whole buffer is decoded as ASCII again on every poll, so "UPDATE" is
        /// found in any letter case, even when split across reads and surrounded by other bytes.
        /// The deadline is 4000 ms.
        /// </summary>
        public bool LSDHandshake()
        {
            byte[] data = new byte[] { 0x80, 0x7F, 0x02, 0xFD, 0x22, 0x45, 0x00, 0x00 };
            data[data.Length - 2] = Xor(data);

            DiscardInBuffer();
            base.Write(data, 0, data.Length);

            List<byte> lstBytes = new List<byte>();

            DateTime dtStart = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int iSize = BytesToRead;
                if (iSize > 0)
                {
                    byte[] resp = new byte[iSize];

                    base.Read(resp, 0, iSize);
                    lstBytes.AddRange(resp);

                    string strData = Encoding.ASCII.GetString(lstBytes.ToArray());
                    if (strData.ToUpper().Contains("UPDATE"))
                    {
                        return true;
                    }
                }
                if ((DateTime.Now - dtStart).TotalMilliseconds >= 4000)
                    break;
            }

            return false;
        }


        /// <summary>
        /// Same frame layout and 4000 ms deadline as LSDHandshake with a different command pair.
        /// Success needs exactly twelve gathered bytes with 0x10 at index 4 and 0x70 at index 10.
        /// </summary>
        public bool LSDRunApp()
        {
            byte[] data = new byte[] { 0x80, 0x7F, 0x02, 0xFD, 0xE5, 0xC6, 0x00, 0x00 };
            data[data.Length - 2] = Xor(data);

            DiscardInBuffer();
            base.Write(data, 0, data.Length);

            List<byte> lstBytes = new List<byte>();

            DateTime dtStart = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int iSize = BytesToRead;
                if (iSize > 0)
                {
                    byte[] resp = new byte[iSize];

                    base.Read(resp, 0, iSize);
                    lstBytes.AddRange(resp);
                    if (lstBytes.Count == 12)
                    {
                        //ACC RunApp
                        if (lstBytes[4] == 0x10 && lstBytes[10] == 0x70)
                            return true;
                    }
                }
                if ((DateTime.Now - dtStart).TotalMilliseconds >= 4000)
                    break;
            }

            return false;
        }

        /// <summary>
        /// Same exchange as LSDRunApp, except that index 10 of the twelve-byte reply must be 0x30.
        /// </summary>
        public bool LSDEraseChip()
        {
            byte[] data = new byte[] { 0x80, 0x7F, 0x02, 0xFD, 0x3A, 0x69, 0x00, 0x00 };
            data[data.Length - 2] = Xor(data);

            DiscardInBuffer();
            base.Write(data, 0, data.Length);

            List<byte> lstBytes = new List<byte>();

            DateTime dtStart = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int iSize = BytesToRead;
                if (iSize > 0)
                {
                    byte[] resp = new byte[iSize];

                    base.Read(resp, 0, iSize);
                    lstBytes.AddRange(resp);
                    if (lstBytes.Count == 12)
                    {
                        if (lstBytes[4] == 0x10 && lstBytes[10] == 0x30)
                        {
                            return true;
                        }
                    }
                }
                if ((DateTime.Now - dtStart).TotalMilliseconds >= 4000)
                    break;
            }

            return false;
        }

        /// <summary>
        /// Sends one chunk to the given address and waits up to 2000 ms for a twelve-byte reply
        /// with 0x10 at index 4 and 0x40 at index 10. The length byte is a cast, so the padded data
        /// plus four must fit in a byte; the 62-byte chunks from LSDLoadFirmware fit easily.
        /// </summary>
        private bool LSDWriteFlash(ushort address, byte[] data)
        {
            //Ensure data array length is even
            byte[] processedData = data;
            // An odd chunk gets one 0xFF byte appended, so five data bytes go out as six. Segments
            // are cut into even 62-byte chunks, so only a segment's final chunk can be odd, and
            // the pad lands just past that segment's data.
            if ((data.Length % 2) != 0)
            {
                processedData = new byte[data.Length + 1];
                Array.Copy(data, processedData, data.Length);
                processedData[processedData.Length - 1] = 0xFF;
            }

            //Allocate and fill the sendMsg array with the 
            //good old fashioned 'CS_struct' structure.
            byte length = (byte)(processedData.Length + 4);
            // The frame holds the four leading bytes, then the four counted by the length (index,
            // password and two address bytes), then the data and one checksum. For 62 data bytes
            // that gives a length of 66 (0x42), an inverted length of 0xBD and a 71-byte frame.
            byte[] sendMsg = new byte[(processedData.Length + 4) + 5];
            sendMsg[0] = 0x80;                          //StartByte
            sendMsg[1] = 0x7F;                          //IDByte
            sendMsg[2] = length;                        //Length
            sendMsg[3] = (byte)~length;                 //~Length
            sendMsg[4] = 0x4D;                          //Message Index
            sendMsg[5] = 0xA5;                          //32-Bit Password
            // The address goes out low byte first, so 0x1234 becomes 0x34 then 0x12.
            sendMsg[6] = (byte)(address >> 0);          //16-Bit Address
            sendMsg[7] = (byte)(address >> 8);
            Array.Copy(processedData, 0, sendMsg, 8, processedData.Length);

            //Apply an xor checksum
            byte xor = sendMsg[0];
            // Unlike the fixed LSD commands, this frame keeps its checksum in the last byte,
            // computed over every byte before it.
            for (int i = 1; i < (sendMsg.Length - 1); i++)
                xor ^= sendMsg[i];
            sendMsg[sendMsg.Length - 1] = xor;

            //Send the data out towards the device and wait for a reply
            DiscardInBuffer();
            base.Write(sendMsg, 0, sendMsg.Length);

            //Parse the response array...
            List<byte> lstBytes = new List<byte>();

            DateTime dtStart = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int iSize = BytesToRead;
                if (iSize > 0)
                {
                    byte[] resp = new byte[iSize];

                    base.Read(resp, 0, iSize);
                    lstBytes.AddRange(resp);
                    if (lstBytes.Count == 12)
                    {
                        if (lstBytes[4] == 0x10 && lstBytes[10] == 0x40)
                        {
                            return true;
                        }
                    }
                }
                if ((DateTime.Now - dtStart).TotalMilliseconds >= 2000)
                    break;
            }

            return false;
        }

        /// <summary>
        /// Returns false when the file yields no segments or a write is not acknowledged. A failed
        /// write stops the load at once with no retry, leaving later chunks unsent. File read
        /// errors are not caught here.
        /// </summary>
        public bool LSDLoadFirmware(string fileName)
        {
            //Load the prg file into a string variable
            string prgFileContent = File.ReadAllText(fileName);

            //Here is the prg's file record format
            //
            //Under the new bootloader, there are no S0 records.
            //
            //Address[2]<LF>data[0]<LF>data[1]<LF>data[2]<LF>data[3]<LF><@Address2><LF>data[0]<LF>data[1]<LF>data[2]<LF>data[3]<LF>....
            //

            //Parse the file content records, removing the return carriages and trailing q... a quirk with the Java code...
            prgFileContent = prgFileContent.Replace("\r", string.Empty).TrimEnd(new char[] {'\n', 'q'});
            
            //Split the contents by the address tag, don't forget to remove the first empty token...
            string[] tokens = prgFileContent.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            // Splitting on '@' with empty entries removed gives one token per address record. Any
            // text before the first '@' becomes a token of its own.
            if (tokens == null || tokens.Length <= 0)
            {
                return false;
            }
            List<LSDFlashSegment> fileContentsByAddress = new List<LSDFlashSegment>();
            for (int i = 0; i < tokens.Length; i++)
            {
                //Split the token into address and data...
                string[] tokenAndData = tokens[i].Trim().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // A token that is only whitespace, such as the gap in "@ @", trims to nothing and
                // aborts the whole load.
                if ((tokenAndData == null) || (tokenAndData.Length <= 0))
                {
                    return false;
                }
                
                //The first element is always the address
                ushort address = 0;
                // The address line is parsed as hex without a "0x" prefix. A record whose first
                // line does not parse is skipped silently rather than failing the load.
                if ((UInt16.TryParse(tokenAndData[0], System.Globalization.NumberStyles.HexNumber, null, out address)) && (tokenAndData.Length > 0))
                {
                    //Add element to our content list by address
                    LSDFlashSegment flashBlock = new LSDFlashSegment();
                    flashBlock.Address = address;

                    //Convert the rest of the elements into bytes to use as the payload...
                    string[] tokenData = string.Join(" ", tokenAndData, 1, tokenAndData.Length - 1).Split(new char[] { ' ' });
                    // The data lines are joined with spaces and split again, so bytes may sit one
                    // or several to a line. Pieces that do not parse as a hex value up to FF are
                    // dropped rather than reported, including empty ones from doubled spaces. A
                    // record with only an address line still adds a segment with no data.
                    if(tokenData != null && tokenData.Length > 0)
                    {
                        //Convert the rest of the elements into bytes to use as the payload...
                        for (int j = 0; j < tokenData.Length; j++)
                        {
                            byte value = 0;
                            if (byte.TryParse(tokenData[j], System.Globalization.NumberStyles.HexNumber, null, out value))
                            {
                                flashBlock.Block.Add(value);
                            }
                        }

                        //Add our block to our content list
                        fileContentsByAddress.Add(flashBlock);
                    }
                }
            }

            //There should be a max of 64 bytes per packet. The
            //first two bytes of the packet consists of the
            //packet index and 32-Bit Password. This leaves 62
            //for data...
            byte packetDataByteLength = 62;

            //Get the total amounts of bytes to write...
            int totalPackets = 0;
            // Each segment needs one packet per started 62 bytes: 130 bytes give (129 / 62) + 1 =
            // 3 packets of 62, 62 and 6 bytes. The total is computed before writing because the
            // blocks are consumed as they go out.
            int writtenPackets = 0;
            foreach (LSDFlashSegment flashBlock in fileContentsByAddress)
            {
                //Add to the total packets counter
                totalPackets += (((flashBlock.Block.Count - 1) / packetDataByteLength) + 1);
            }

            //Now write the blocks to the flash memory...
            for (int i = 0; i < fileContentsByAddress.Count; i++)
            {
                // Segments are written in file order, each starting at its own address. The
                // address advances by each chunk's unpadded length, so 130 bytes at 0x1000 go to
                // 0x1000, 0x103E and 0x107C. The ushort arithmetic wraps past 0xFFFF.
                ushort currentAddressStart = fileContentsByAddress[i].Address;
                while (fileContentsByAddress[i].Block.Count > 0)
                {
                    //Grab some bytes to write to the LSD
                    byte[] dataToWrite = null;
                    if (fileContentsByAddress[i].Block.Count >= packetDataByteLength)
                    {
                        dataToWrite = new byte[packetDataByteLength];
                    }
                    else
                    {
                        dataToWrite = new byte[fileContentsByAddress[i].Block.Count];
                    }

                    //Copy the data and remove it from the array to write...
                    fileContentsByAddress[i].Block.CopyTo(0, dataToWrite, 0, dataToWrite.Length);
                    // Removing the copied bytes is what moves the loop forward; the segment ends
                    // once its list is empty, so the parsed contents are used up after this loop.
                    fileContentsByAddress[i].Block.RemoveRange(0, dataToWrite.Length);

                    //Send the data to the LSD
                    if (!LSDWriteFlash(currentAddressStart, dataToWrite))
                    {
                        return false;
                    }

                    //Increment the address that hold where the flash should start the next write at
                    currentAddressStart += (ushort)dataToWrite.Length;

                    //Increment the progress
                    if (OnLoadingProgressChanged != null)
                    {
                        // The share of packets written so far, this one included: the last
                        // report is 100.
                        float percentage = ((float)(++writtenPackets) / totalPackets) * 100.0f;
                        // Handlers get the instrument and a float percentage; with 3 packets the
                        // reports run about 33.3, 66.7 and 100.
                        OnLoadingProgressChanged(this, percentage);
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Works on the file alone, without the port. Any exception is swallowed, such as a missing
        /// file, a match too close to the end of the content or a non-hex digit in the range taken.
        /// Both that case and a missing marker return "???".
        /// </summary>
        public static string GetServicePackVersion(string fileName)
        {
            //This detects the service pack version from the 
            //provided service pack application file. 
            try
            {
                string prgFileContent = File.ReadAllText(fileName);
                // Removing line breaks and spaces joins the file's hex byte text into one
                // continuous string, so the marker is found even when its bytes span lines.
                prgFileContent = prgFileContent.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty);

                //CDPV is the header which shows the service pack version
                string tempData = "CDPV";

                //Convert the tempData into hex format...
                string tempHex = string.Empty;
                // "CDPV" becomes "43445056", each character's code in two hex digits. It is
                // uppercased because the search that follows is case-sensitive, so only upper-case
                // hex in the file matches.
                for (int i = 0; i < tempData.Length; i++)
                    tempHex += ((Int32)tempData[i]).ToString("x").PadLeft(2, '0');
                tempHex = tempHex.ToUpper();

                if (prgFileContent.Contains(tempHex))
                {
                    int selectedIndex = prgFileContent.IndexOf(tempHex);
                    // Takes the first match plus the ten hex digits after it, 18 digits in all.
                    // These decode to nine ASCII characters: the four marker letters followed by
                    // the next five bytes.
                    string versionHex = prgFileContent.Substring(selectedIndex, tempHex.Length + 10);

                    //Parse the version from hex format to ASCII format...
                    byte[] verBytes = new byte[versionHex.Length / 2];
                    for (int i = 0; i < (versionHex.Length / 2); i++)
                        verBytes[i] = Byte.Parse(versionHex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);

                    return Encoding.ASCII.GetString(verBytes);
                }
            }
            catch
            {
                return "???";
            }

            return "???";
        }

        /// <summary>
        /// Raised by LSDLoadFirmware after each acknowledged chunk. A handler is optional, because
        /// the event is checked for null before it is raised.
        /// </summary>
        public event OnPMLoadingProgressChangedEventHandler OnLoadingProgressChanged;
    }
}
