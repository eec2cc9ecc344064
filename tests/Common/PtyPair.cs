extern alias devices;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using devices::Stubs.Devices;

// Tests that scan every serial port must not see another test's ports, and mono's forms crash when
// two threads make forms at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace XTerminal.Tests.Common
{
    /// <summary>
    /// A pty pair made by socat: the program opens HostPath as a serial port, a stand-in device
    /// serves DevicePort (the other end) on a background thread.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        public string HostPath { get; }
        public string DevicePath { get; }
        private readonly Process socat;
        private Stream devicePort;
        private Thread thread;

        public PtyPair(string hostPath = null)
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            HostPath = hostPath ?? "/tmp/xt-host-" + id;
            DevicePath = "/tmp/xt-dev-" + id;
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + HostPath + " pty,raw,echo=0,link=" + DevicePath) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(HostPath) && File.Exists(DevicePath)); i++)
                Thread.Sleep(50);
        }

        /// <summary>Runs serve on the device's end until the pair is disposed.</summary>
        public void Start(Action<Stream> serve)
        {
            devicePort = new PtyStream(DevicePath);
            thread = new Thread(() => { try { serve(devicePort); } catch (Exception) { } }) { IsBackground = true };
            thread.Start();
        }

        public void Dispose()
        {
            try { socat.Kill(); } catch (Exception) { }
            socat.WaitForExit(2000);
            // socat ends by SIGKILL and cannot remove the links it made.
            try { File.Delete(HostPath); File.Delete(DevicePath); } catch (Exception) { }
            try { devicePort?.Dispose(); } catch (Exception) { }
        }
    }
}
