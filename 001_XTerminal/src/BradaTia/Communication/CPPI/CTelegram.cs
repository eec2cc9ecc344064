/*
 * Builds an outgoing CPPI frame in the layout CDatagram parses: header, address, control,
 * big-endian code, big-endian data length, data, big-endian CRC16-CCITT, trailer. Both public
 * constructors do all the work, so an instance only holds the finished frame.
 */
using System;
using System.Collections.Generic;
using System.CRC;

namespace BradaTia.Communication.CPPI
{
    public class CTelegram
    {
        public byte[] Telegram
        {
            get { return telegram; }
        }

        private readonly byte[] Header = new byte[] { 0xAA, 0xBB, 0xCC, 0xDD };
        /// <summary>
        /// Reversed header, which is what CDatagram checks in the last four bytes.
        /// </summary>
        private readonly byte[] Trailer = new byte[] { 0xDD, 0xCC, 0xBB, 0xAA };
        private byte[] telegram = null;

        private CTelegram() { }

        public CTelegram(byte address,
            UInt16 code, byte[] data)
        {
            telegram = CreateTelegram(address, code, data);
        }

        public CTelegram(byte address,
            UInt16 code)
        {
            telegram = CreateTelegram(address, code, null);
        }

        private byte[] CreateTelegram(byte address,
            UInt16 code, byte[] data)
        {
            List<byte> telegramList = new List<byte>();
            telegramList.AddRange(Header);
            telegramList.Add(address);
            // The control byte is fixed at 0x02 for every request.
            telegramList.Add(0x02);
            telegramList.Add((byte)(code >> 8));
            telegramList.Add((byte)code);
            int dataLength = data == null ? 0 : data.Length;
            telegramList.Add((byte)(dataLength >> 8));
            telegramList.Add((byte)dataLength);
            if (data != null)
            {
                telegramList.AddRange(data);
            }

            // The CRC covers address, control, code, length and data, i.e. dataLength + 6 bytes
            // starting after the 4-byte header; with no data that is 6 bytes and the whole frame
            // is 16.
            byte[] buffer = new byte[dataLength + 6];
            Array.Copy(telegramList.ToArray(), 4, buffer, 0, buffer.Length);
            UInt16 crc = (UInt16)(new CRCEntity(CRCCoding.CRC16CCITT)).Sum(buffer);
            telegramList.Add((byte)(crc >> 8));
            telegramList.Add((byte)crc);
            telegramList.AddRange(Trailer);

            return telegramList.ToArray();
        }
    }
}
