/*
 * Handler signature that receives the clicked iInstrumentItem as sender and plain EventArgs.
 */
using System;

namespace XTerminal.Main.Instrument
{
    public delegate void OnInstrumentItemClickEventHandler(iInstrumentItem sender, EventArgs e);
}
