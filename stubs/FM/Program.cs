// Stand-in for FM.EXE, the command-line LPC flasher that iLPC.Upgrade, iPGC.Upgrade and the
// HMITerminal iDPC.Upgrade start as FM\FM.EXE. It reads the arguments they pass,
//   COM(n, baud) DEVICE(LPC2138, MHz) ERASE(...) HEXFILE(file, ...) VERIFY(file, ...) QUIET(log)
// (one argument in quotes or several), flashes and verifies the file through
// BradaTia.Tool.ISP.ISPLoader, and writes "Verify passed" into the log only when the verify passed.
// COM(n) opens /dev/ttyUSB<n>; the environment variable FM_PORT_PREFIX replaces "/dev/ttyUSB".
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text.RegularExpressions;
using BradaTia.Tool.ISP;
using BradaTia.Tool.ISP.Devices;

namespace Stubs.FM
{
    static class Program
    {
        static int Main(string[] args)
        {
            // Started as <dir>\FM\FM.EXE, mono takes "<dir>\FM" for a file name and does not look
            // beside this program for the ISP library: it is loaded from here by hand.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string dll = Path.Combine(Path.GetDirectoryName(LocalPath(Assembly.GetEntryAssembly().Location)), new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(dll) ? Assembly.LoadFrom(dll) : null;
            };
            return Run(args);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static int Run(string[] args)
        {
            string line = string.Join(" ", args).Trim('"');
            Match com = Regex.Match(line, @"COM\(\s*(\d+)\s*,\s*(\d+)\s*\)");
            Match device = Regex.Match(line, @"DEVICE\(\s*LPC2138\s*,\s*([\d.]+)\s*\)");
            Match hex = Regex.Match(line, @"HEXFILE\(\s*([^,)]+?)\s*[,)]");
            Match verify = Regex.Match(line, @"VERIFY\(\s*([^,)]+?)\s*[,)]");
            Match quiet = Regex.Match(line, @"QUIET\(\s*([^)]+?)\s*\)");
            string log = quiet.Success ? LocalPath(quiet.Groups[1].Value) : null;
            // Mono starts this program with its arguments parsed the way a shell parses them, which
            // drops unquoted backslashes: the callers' FM\Log.txt arrives as FMLog.txt. That log is
            // FM.EXE's own folder's Log.txt (its location keeps the backslash of FM\FM.EXE).
            if (log != null && log.EndsWith("FMLog.txt"))
                log = Path.Combine(Path.GetDirectoryName(LocalPath(Assembly.GetEntryAssembly().Location)), "Log.txt");
            // A log left from an earlier run must not be read as this run's result.
            if (log != null)
                File.WriteAllText(log, string.Empty);
            Log(log, "Started: " + line);
            if (!com.Success || !device.Success || !hex.Success)
            {
                Log(log, "Bad arguments");
                return 2;
            }

            string prefix = Environment.GetEnvironmentVariable("FM_PORT_PREFIX") ?? "/dev/ttyUSB";
            string portName = prefix + com.Groups[1].Value;
            try
            {
                using (SerialPort port = new SerialPort(portName, int.Parse(com.Groups[2].Value), Parity.None, 8, StopBits.One))
                {
                    port.Open();
                    ISPLoader loader = new ISPLoader(port);
                    loader.ErrorReceived += (sender, e) => Log(log, e.ErrorType + ": " + e.Message);
                    // The crystal is given in MHz; the device takes kHz.
                    loader.Device = new LPC2138((ulong)(double.Parse(device.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) * 1000));
                    if (!loader.OpenHexFile(InputPath(hex.Groups[1].Value)) || !loader.Download())
                    {
                        Log(log, "Download failed on " + portName);
                        return 1;
                    }
                    string verifyFile = verify.Success ? verify.Groups[1].Value : hex.Groups[1].Value;
                    if (!loader.OpenHexFile(InputPath(verifyFile)) || !loader.Verify())
                    {
                        Log(log, "Verify failed on " + portName);
                        return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Log(log, "Error on " + portName + ": " + ex.Message);
                return 1;
            }
            Log(log, "Verify passed");
            return 0;
        }

        /// <summary>The callers write Windows paths (FM\Log.txt).</summary>
        static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>
        /// An input file as given, or else the file whose path lost its unquoted backslashes on the
        /// way here (StartupPath\ServicePack\PGC\OS\x.HEX arrives as StartupPathServicePackPGCOSx.HEX):
        /// the part after the last '/' is matched against the names of the folders below.
        /// </summary>
        static string InputPath(string path)
        {
            path = LocalPath(path);
            if (File.Exists(path))
                return path;
            string full = Path.GetFullPath(path);
            return Find(Path.GetDirectoryName(full), Path.GetFileName(full)) ?? path;
        }

        static string Find(string folder, string rest)
        {
            foreach (string entry in Directory.GetFileSystemEntries(folder))
            {
                string name = Path.GetFileName(entry);
                if (string.Equals(name, rest, StringComparison.OrdinalIgnoreCase) && File.Exists(entry))
                    return entry;
                string found = null;
                if (rest.StartsWith(name, StringComparison.OrdinalIgnoreCase) && Directory.Exists(entry))
                    found = Find(entry, rest.Substring(name.Length));
                if (found != null)
                    return found;
            }
            return null;
        }

        static void Log(string log, string text)
        {
            if (log != null)
                File.AppendAllText(log, text + Environment.NewLine);
            Console.WriteLine(text);
        }
    }
}
