// Stand-in for a DPGw pressure gauge (iDPGw): the text commands of the scan and of Update (OTYPE, OCODE,
// OVER with DPG1, read at 8N2), the text reset ORPP that restarts it into its LSD flash bootloader, and that
// bootloader (LsdFlash, 32-bit write frames 5D A5).
// Configure: NAME=VALUE words set Values; the word refuse-handshake makes the bootloader refuse the handshake.
namespace Stubs.Devices
{
    public class DpgwDevice : DpgDevice
    {
        public DpgwDevice()
        {
            Values["OTYPE"] = "DPGw";
            Values["OCODE"] = "212000001";
            Values["OVER"] = "DPG1 V1.00";
        }

        protected override string Answer(string addr, string op, string name, string[] args)
        {
            if (op == "W" && name == "ORPP")
            {
                Lsd.Reset();
                return addr + ":F:" + name + ":OK";
            }
            return base.Answer(addr, op, name, args);
        }
    }
}
