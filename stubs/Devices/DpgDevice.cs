// Stand-in for a DPG pressure gauge (iDPG): the text commands of the scan and of Update (OTYPE ConST211,
// OCODE, OVER), and its LSD flash bootloader (LsdFlash, 16-bit write frames 4D A5).
// Configure: NAME=VALUE words set Values; the word refuse-handshake makes the bootloader refuse the handshake.
using System.Linq;

namespace Stubs.Devices
{
    public class DpgDevice : InstrumentDevice
    {
        public LsdFlash Lsd = new LsdFlash();

        public DpgDevice()
        {
            Values["OTYPE"] = "ConST211";
            Values["OCODE"] = "211000001";
            Values["OVER"] = "DPGMV1.0.0";
        }

        public override void Configure(string[] args)
        {
            base.Configure(args);
            Lsd.RefuseHandshake = args.Contains("refuse-handshake");
        }

        /// <summary>LSD frames start with 88 (reset) or 80; anything else is the display module's.</summary>
        protected override void Binary(int first)
        {
            if (first == 0x88 || first == 0x80)
                Lsd.Answer(first, () => Next(1000), Write);
            else
                base.Binary(first);
        }
    }
}
