/*
 * Three handler signatures: float progress from an iCDP sender, float progress from any object,
 * and status text.
 */
using System.Windows.Forms;


namespace XTerminal.Main.Instrument
{
    public delegate void OnPMLoadingProgressChangedEventHandler(iCDP sender, float percent);
    public delegate void OnUpdatingProgressChangedEventHandler(object sender, float progress);
    public delegate void OnUpdateStatusChangedEventHandler(object sender, string message);
}
