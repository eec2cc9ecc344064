// Stand-in device program: Devices.exe KIND PATH [ARGS], where PATH is the device's end of a pty pair
// (socat pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link=/tmp/dev0) and KIND a device class.
using System;
using System.IO;
using System.Linq;

namespace Stubs.Devices
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Devices.exe KIND PATH [ARGS]");
                return 2;
            }
            Device device = Device.Create(args[0]);
            device.Configure(args.Skip(2).ToArray());
            using (Stream port = new PtyStream(args[1]))
                device.Serve(port);
            return 0;
        }
    }
}
