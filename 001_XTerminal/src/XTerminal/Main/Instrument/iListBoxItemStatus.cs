using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// Ready is zero and the default; reordering changes stored numeric values.
    /// </summary>
    public enum iListBoxItemStatus { Ready, Loading, Loaded, Verifying, VerifyPass, VerifyFailed, VerifyNoRespone, Stoped };
}
