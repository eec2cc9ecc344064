/*
 * Two progress handler signatures that differ only in sender type, iDPGw or iDPG.
 */
using System.Windows.Forms;


namespace XTerminal.Main.Instrument
{
    public delegate void OniDPGwLoadingProgressChangedEventHandler(iDPGw sender, float percent);
    public delegate void OnLoadingProgressChangedEventHandler(iDPG sender, float percent);


}
