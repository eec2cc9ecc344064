// Stand-in for a PGC pressure controller (iPGC): the text commands of the scan and of Update (OTYPE
// ConST273, read at 8N2, OCODE, OVER "ConST273 V..."), and, once the flasher that iPGC.Upgrade starts
// sends the "?" sync, the ISP bootloader of its LPC2138.
// Configure: NAME=VALUE words set Values.
namespace Stubs.Devices
{
    public class PgcDevice : InstrumentDevice
    {
        /// <summary>The chip's ROM bootloader, from the first "?" on.</summary>
        public LpcBootloaderDevice Bootloader;

        public PgcDevice()
        {
            Values["OTYPE"] = "ConST273";
            Values["OCODE"] = "273000001";
            Values["OVER"] = "ConST273 V1.02";
        }

        protected override void Binary(int first)
        {
            if (first == '?')
            {
                Bootloader = new LpcBootloaderDevice("LPC2138");
                Bootloader.Serve(new LpcDevice.HandedPort(first, Next, Write));
            }
            else
                base.Binary(first);
        }
    }
}
