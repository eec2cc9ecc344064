// Stand-in for the HART DD library memory of a calibrator (APC with "W", DPC with "T"):
// "HARTDD:0:<count>:<ver>" starts an upload, "HARTDD:1:<base64>" appends a 45-byte block and
// "HARTDD:2:<crc>" keeps it when the decimal CRC16CCITT of the blocks matches.
using System;
using System.CRC;
using System.IO;

namespace Stubs.Devices
{
    public class HartLibrary
    {
        /// <summary>The library held: its header value (HART version / DD count), version and body.</summary>
        public int Count = 0;
        public string Version = "V1.0";
        public byte[] Data = new byte[0];

        /// <summary>A memory that takes no upload.</summary>
        public bool Locked;

        private MemoryStream pending;
        private int pendingCount;
        private string pendingVersion;

        /// <summary>Takes the fields after HARTDD; true when the step is accepted.</summary>
        public bool Take(string[] args)
        {
            if (Locked || args.Length < 2)
                return false;
            switch (args[0])
            {
                case "0":
                    if (args.Length < 3 || !int.TryParse(args[1], out pendingCount))
                        return false;
                    pendingVersion = args[2].TrimEnd('\0');
                    pending = new MemoryStream();
                    return true;
                case "1":
                    if (pending == null)
                        return false;
                    try
                    {
                        byte[] block = Convert.FromBase64String(args[1]);
                        pending.Write(block, 0, block.Length);
                        return true;
                    }
                    catch (FormatException)
                    {
                        return false;
                    }
                case "2":
                    ushort crc;
                    if (pending == null || !ushort.TryParse(args[1], out crc))
                        return false;
                    byte[] data = pending.ToArray();
                    pending = null;
                    if ((ushort)new CRCEntity(CRCCoding.CRC16CCITT).Sum(data) != crc)
                        return false;
                    Count = pendingCount;
                    Version = pendingVersion;
                    Data = data;
                    return true;
            }
            return false;
        }
    }
}
