// Stand-in for the LSD flash bootloader inside the DPG, DPGw and CDP instruments: the device side of the
// binary frames that iDPG, iDPGw and iCDP send (reset, handshake, erase, write flash, run application),
// with a flash memory that erase and write really change.
using System;
using System.Collections.Generic;
using System.Text;

namespace Stubs.Devices
{
    public class LsdFlash
    {
        const byte Ack = 0x10;

        /// <summary>The flash cells written since the last erase; an address not held here reads erased (0xFF).</summary>
        public readonly Dictionary<uint, byte> Flash = new Dictionary<uint, byte>();

        /// <summary>When set, the handshake gets no answer.</summary>
        public bool RefuseHandshake;

        /// <summary>Set by a reset (the instrument restarts into its bootloader), cleared by run application.</summary>
        bool bootloader;

        /// <summary>Set by a good handshake; erase, write and run are only answered while it holds.</summary>
        bool unlocked;

        public byte Read(uint address)
        {
            byte value;
            return Flash.TryGetValue(address, out value) ? value : (byte)0xFF;
        }

        /// <summary>Restarts into the bootloader, which then waits for the handshake.</summary>
        public void Reset()
        {
            bootloader = true;
            unlocked = false;
        }

        /// <summary>
        /// Reads the rest of the frame that starts with first through next (a byte, or less than 0 when
        /// none comes), and answers it through send.
        /// </summary>
        public void Answer(int first, Func<int> next, Action<byte[]> send)
        {
            if (first == 0x88)
            {
                // Reset: 88 01 55 66 77 (iCDP adds a 00, which the text side skips as an empty command).
                byte[] rest = ReadBytes(next, 4);
                if (rest == null || rest[0] != 0x01 || rest[1] != 0x55 || rest[2] != 0x66 || rest[3] != 0x77)
                    return;
                Reset();
                send(new byte[] { 0, 0, 0, 0, 0, 0, Ack, 0 });
                return;
            }
            if (first != 0x80)
                return;

            // 80 7F len ~len payload[len] xor
            byte[] head = ReadBytes(next, 3);
            if (head == null || head[0] != 0x7F || head[2] != (byte)~head[1] || head[1] < 2)
                return;
            byte[] payload = ReadBytes(next, head[1] + 1);
            if (payload == null)
                return;
            byte xor = (byte)(first ^ head[0] ^ head[1] ^ head[2]);
            for (int i = 0; i < head[1]; i++)
                xor ^= payload[i];
            if (xor != payload[head[1]] || !bootloader)
                return;

            int len = head[1];
            if (payload[0] == 0x22 && payload[1] == 0x45)
            {
                if (RefuseHandshake)
                    return;
                unlocked = true;
                send(Encoding.ASCII.GetBytes("UPDATE\r\n"));
            }
            else if (!unlocked)
            {
                return;
            }
            else if (payload[0] == 0x3A && payload[1] == 0x69)
            {
                Flash.Clear();
                send(AckFrame(0x30));
            }
            else if (payload[0] == 0xE5 && payload[1] == 0xC6)
            {
                bootloader = unlocked = false;
                send(AckFrame(0x70));
            }
            else if (payload[0] == 0x4D && payload[1] == 0xA5 && len >= 4)
            {
                // 16-bit address, low byte first (iDPG, iCDP).
                Program((uint)(payload[2] | payload[3] << 8), payload, 4, len - 4);
                send(AckFrame(0x40));
            }
            else if (payload[0] == 0x5D && payload[1] == 0xA5 && len >= 6)
            {
                // 32-bit address, little-endian (iDPGw).
                Program((uint)(payload[2] | payload[3] << 8 | payload[4] << 16 | payload[5] << 24), payload, 6, len - 6);
                send(AckFrame(0x40));
            }
        }

        /// <summary>Programming flash can only clear bits, so a cell takes old AND new.</summary>
        void Program(uint address, byte[] data, int offset, int count)
        {
            for (int i = 0; i < count; i++)
                Flash[address + (uint)i] = (byte)(Read(address + (uint)i) & data[offset + i]);
        }

        /// <summary>A 12-byte frame 80 7F 07 F8 10 00 00 00 00 00 code xor.</summary>
        static byte[] AckFrame(byte code)
        {
            byte[] frame = { 0x80, 0x7F, 0x07, 0xF8, Ack, 0, 0, 0, 0, 0, code, 0 };
            for (int i = 0; i < frame.Length - 1; i++)
                frame[frame.Length - 1] ^= frame[i];
            return frame;
        }

        static byte[] ReadBytes(Func<int> next, int count)
        {
            byte[] bytes = new byte[count];
            for (int n = 0; n < count; n++)
            {
                int b = next();
                if (b < 0)
                    return null;
                bytes[n] = (byte)b;
            }
            return bytes;
        }
    }
}
