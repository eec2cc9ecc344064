// Stand-in for an APC calibrator (XTerminal iAPC): the text commands, the low-pressure module
// behind it (address 130), the language files sent raw after ORESETLANGUE, the HART DD upload
// ("W"), and the boot loader of the firmware load ("Update" -> '!', "#" -> '#', the image, then
// <filler> AA 55 crcHi crcLo 55 AA).
// Start: Devices.exe Apc PATH [NAME=VALUE ...], e.g. ODEVSN=A0000002 OHARDVER="APC-HP V03.04.03.02".
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.Devices
{
    public class ApcDevice : InstrumentDevice
    {
        /// <summary>The last firmware image loaded.</summary>
        public byte[] Firmware;

        /// <summary>The ORESETLANGUE bit mask and the language files that followed it, in order.</summary>
        public int LanguageMask;
        public List<byte[]> LanguageFiles = new List<byte[]>();

        public HartLibrary Hart = new HartLibrary();

        /// <summary>Set by "Update": the boot loader is waiting for "#".</summary>
        public bool Bootloader;

        /// <summary>No working firmware (a load that did not finish): only the boot loader answers, until a load.</summary>
        public bool NoFirmware;

        /// <summary>A flash that garbles the first byte of each load, so the CRC frame tells of another image.</summary>
        public bool Corrupt;

        private string pendingRange;

        public ApcDevice()
        {
            Values["OTYPE"] = "APC-6363";
            Values["ODEVSN"] = "A0000001";
            Values["OSOFTVER"] = "APC V05.03";
            Values["OHARDVER"] = "APC-LP V03.04.03.02";
            Values["OLCDVER"] = "LCD V1.00";
            Values["OMFRDATE"] = "2023-04-05";
            Values["OLANGINDEX"] = "0";
            Values["OENABLEABS"] = "0";
            Values["OIPMBAUD"] = "0";
            Values["ORANH"] = "0.000:700.000:BAR";
            Values["ORANL"] = "0.000:2.600:BAR";
            Values["130:OTYPE"] = "LP000001";
            Values["130:ORAN"] = "0.000kPa:250.000kPa:G";
            Values["130:OSRAN"] = "1";
        }

        protected override string Answer(string addr, string op, string name, string[] args)
        {
            string ok = addr + ":F:" + name + ":OK", error = addr + ":E:" + name;
            if (NoFirmware)
                return "";
            if (addr == "255" && op == "W")
            {
                switch (name)
                {
                    case "OMFRDATE":
                        // Written as YYYYMMDD, read as YYYY-MM-DD.
                        if (args.Length < 1 || !Regex.IsMatch(args[0], @"^\d{8}$"))
                            return error;
                        Values[name] = args[0].Substring(0, 4) + "-" + args[0].Substring(4, 2) + "-" + args[0].Substring(6, 2);
                        return ok;
                    case "ORESET":
                        return ok;
                    case "ORESETLANGUE":
                        if (args.Length < 1 || !int.TryParse(args[0], out LanguageMask))
                            return error;
                        Send(ok);
                        LoadLanguageFiles();
                        return "";
                    case "HARTDD":
                        return Hart.Take(args) ? ok : error;
                    case "OIPMBAUD":
                        if (args.Length < 1 || (args[0] != "0" && args[0] != "1"))
                            return error;
                        Values[name] = args[0];
                        return addr + ":F:" + name + ":" + args[0] + ":OK:1";
                }
            }
            if (addr == "130" && op == "W")
            {
                switch (name)
                {
                    case "OSRAN":
                        // 0 opens the range for OCRAN, 1 takes the range written.
                        if (args.Length < 1 || (args[0] != "0" && args[0] != "1"))
                            return error;
                        if (args[0] == "1" && pendingRange != null)
                            Values["130:ORAN"] = pendingRange;
                        pendingRange = null;
                        Values["130:OSRAN"] = args[0];
                        return ok;
                    case "OCRAN":
                        float lower, upper;
                        if (Values["130:OSRAN"] != "0" || args.Length < 3 || !float.TryParse(args[0], out lower) || !float.TryParse(args[1], out upper))
                            return error;
                        pendingRange = args[0] + args[2] + ":" + args[1] + args[2] + ":" + Values["130:ORAN"].Split(':')[2];
                        return ok;
                }
            }
            return base.Answer(addr, op, name, args);
        }

        /// <summary>One raw file for each bit of the mask, each ended by the line going idle.</summary>
        private void LoadLanguageFiles()
        {
            LanguageFiles.Clear();
            for (uint mask = (uint)LanguageMask; mask != 0; mask &= mask - 1)
            {
                byte[] file = Sink(5000, 600);
                if (file.Length == 0)
                    break;
                LanguageFiles.Add(file);
            }
        }

        protected override void Binary(int first)
        {
            if (first != 'U' && first != '#')
            {
                base.Binary(first);
                return;
            }
            StringBuilder line = new StringBuilder().Append((char)first);
            int b;
            while ((b = Next(1000)) >= 0 && b != '\n')
                line.Append((char)b);
            string command = line.ToString().TrimEnd('\r');
            if (command == "Update")
            {
                Bootloader = true;
                Write(new[] { (byte)'!' });
            }
            else if (command == "#" && Bootloader)
            {
                Bootloader = false;
                Write(new[] { (byte)'#' });
                LoadFirmware();
            }
        }

        /// <summary>The image after "#", ended by the line going idle; answered with its CRC frame.</summary>
        private void LoadFirmware()
        {
            Firmware = Sink(10000, 1000);
            if (Corrupt && Firmware.Length > 0)
                Firmware[0] ^= 0xFF;
            NoFirmware = false;
            MemoryStream checksummed = new MemoryStream();
            checksummed.Write(Firmware, 0, System.Math.Min(255, Firmware.Length));
            if (Firmware.Length > 4352)
                checksummed.Write(Firmware, 4352, Firmware.Length - 4352);
            ushort crc = Crc(checksummed.ToArray());
            Write(new byte[] { 0x00, 0xAA, 0x55, (byte)(crc >> 8), (byte)crc, 0x55, 0xAA });
            Match version = Regex.Match(Encoding.ASCII.GetString(Firmware), @"APC V\d{2}\.\d{2}");
            if (version.Success)
                Values["OSOFTVER"] = version.Value;
        }
    }
}
