/*
 * Delegate shapes of ISPLoader's ProgressChanged and ErrorReceived events.
 */
namespace BradaTia.Tool.ISP
{
    public delegate void ISPProgressEventHandler(object sender, ISPProgressEventArgs e);

    public delegate void ISPErrorReceivedEventHandler(object sender, ISPErrorReceivedEventArgs e);
}
