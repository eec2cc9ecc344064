// Stand-in for a CDP pressure module (iCDP): the text commands of the scan and of Update (OTYPE holding
// the serial number, OVER "CDP V...", read at 4800 8N2), and its LSD flash bootloader (LsdFlash; iCDP's
// frames carry a trailing 00, which the text side skips as an empty command).
// Configure: NAME=VALUE words set Values; the word refuse-handshake makes the bootloader refuse the handshake.
namespace Stubs.Devices
{
    public class CdpDevice : DpgDevice
    {
        public CdpDevice()
        {
            Values["OTYPE"] = "170000001";
            Values.Remove("OCODE");
            Values["OVER"] = "CDP V1.7.0";
        }
    }
}
