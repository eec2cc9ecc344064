using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// Ready is zero and so the default.
    /// </summary>
    public enum iListBoxItemStatus { Ready, Loading, Loaded, Verifying, VerifyPass, VerifyFailed, VerifyNoRespone, Stoped };
}
