/*
 * Parses one received CPPI frame, in the layout CTelegram builds, into its fields and a CResponse
 * verdict. Framing is checked first: AA BB CC DD at the start, DD CC BB AA at the end and at least
 * 16 bytes. Then a big-endian CRC16-CCITT over the address through the data is checked. Only a
 * frame that passes both fills the fields; otherwise Response names the check that failed.
 */
using System;
using System.Linq;
using System.CRC;

namespace BradaTia.Communication.CPPI
{
    public class CDatagram
    {
        public byte Address
        {
            get { return address; }
        }

        public byte Control
        {
            get { return control; }
        }

        public UInt16 Code
        {
            get { return code; }
        }

        /// <summary>
        /// Counted from the stored block, not from the frame's own length field, which the parser
        /// never reads.
        /// </summary>
        public UInt16 DataLength
        {
            get
            {
                return block == null ? (UInt16)0 : (UInt16)block.Length;
            }
        }

        public byte[] Block
        {
            get { return block; }
        }

        public UInt16 CRC
        {
            get { return crc; }
        }

        public CResponse Response
        {
            get { return response; }
        }

        public byte[] MetaData
        {
            get { return metaData; }
        }

        private byte address = 0x00;
        private byte control = 0x00;
        private UInt16 code = 0x0000;
        private byte[] block = new byte[] { };
        private UInt16 crc = 0x0000;
        /// <summary>
        /// Stays InvalidTelegram for the parameterless constructor and for a null buffer.
        /// </summary>
        private CResponse response = CResponse.InvalidTelegram;
        private byte[] metaData = new byte[] { };

        public CDatagram() { }

        public CDatagram(byte[] buffer)
        {
            if (buffer != null)
            {
                // The raw bytes are kept whether or not the frame passes the checks below.
                metaData = buffer;
                if (buffer.Length >= 16 &&
                    buffer[0] == 0xAA && buffer[1] == 0xBB && buffer[2] == 0xCC && buffer[3] == 0xDD &&
                    buffer[buffer.Length - 1] == 0xAA && buffer[buffer.Length - 2] == 0xBB && buffer[buffer.Length - 3] == 0xCC && buffer[buffer.Length - 4] == 0xDD)
                {
                    // Skips the 4 header bytes and drops 2 CRC plus 4 trailer bytes: a 20-byte
                    // frame gives a 10-byte payload at indices 4..13.
                    byte[] payload = new byte[buffer.Length - 10];
                    // 从Address(包括)开始到CRC前的全部字
                    Array.Copy(buffer, 4, payload, 0, payload.Length);
                    UInt16 crcSum = (UInt16)(new CRCEntity(CRCCoding.CRC16CCITT)).Sum(payload);
                    if (crcSum == ((UInt16)(buffer[buffer.Length - 6] << 8) | buffer[buffer.Length - 5]))
                    {
                        address = buffer[4];
                        control = buffer[5];
                        code = (UInt16)(buffer[6] << 8 | buffer[7]);
                        // Removing the 16 bytes of framing leaves the block: for that 20-byte
                        // frame, 4 data bytes are copied from index 10, after address, control,
                        // code and the 2-byte length field.
                        block = new byte[buffer.Length - 16];
                        Array.Copy(buffer, 10, block, 0, block.Length);
                        crc = crcSum;
                        // Bit 7 of the code's high byte marks the reply as an error, e.g. code
                        // 0x8001 yields CError.
                        if ((buffer[6] >> 7) == 0)
                        {
                            response = CResponse.OK;
                        }
                        else
                        {
                            response = CResponse.CError;
                        }
                    }
                    else
                    {
                        response = CResponse.CRCError;
                    }
                }
                else
                {
                    response = CResponse.InvalidTelegram;
                }
            }
        }
    }
}
