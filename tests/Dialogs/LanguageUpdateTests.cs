/*
 * Runs the language update against a local http server. The LanguageServer fixture builds a Root
 * folder with list.txt and two zips, serves it with python, and is shared by every test in the
 * class. One test points the shipped profile at that server, fires the form's update menu handler
 * and checks that each listed zip is unpacked into its own folder. The other two call the
 * downloader and the unzip helper directly, on a missing file and on a file that is not a zip.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using XTerminal.Main;
using XTerminal.Main.Instrument;
using XTerminal.Main.Zip;
using Xunit;
using static XTerminal.Tests.Common.Handlers;
using Timer = System.Windows.Forms.Timer;

namespace XTerminal.Tests.Dialogs
{
    /// <summary>
    /// The language-package server stand-in: python's static http server on a free localhost
    /// port, serving list.txt and two zips made by python's zipfile.
    /// </summary>
    public sealed class LanguageServer : IDisposable
    {
        public string Url { get; }
        public string Root { get; }
        private readonly Process server;

        public LanguageServer()
        {
            Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Root);
            File.WriteAllText(Path.Combine(Root, "text.lua"), "lang");
            foreach (string name in new[] { "09_01.zip", "09_02.zip" })
                Run("python3", "-m zipfile -c " + name + " text.lua").WaitForExit();
            File.WriteAllText(Path.Combine(Root, "list.txt"), "09_01.zip\n09_02.zip\n");

            // Binding to port 0 lets the system pick a free port; the listener is stopped again so
            // python can bind that number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Run("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + Root);
            Url = "http://127.0.0.1:" + port;
            // Polls up to 100 times at 50 ms, about five seconds, until the server accepts a
            // connection; if none ever does, it goes on silently.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(50); }
            }
        }

        private Process Run(string file, string args)
        {
            return Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, WorkingDirectory = Root, RedirectStandardError = true, RedirectStandardOutput = true });
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    public class LanguageUpdateTests : IClassFixture<LanguageServer>
    {
        private readonly LanguageServer server;

        public LanguageUpdateTests(LanguageServer server)
        {
            this.server = server;
        }

        [Fact]
        public void EveryListedPackageIsDownloadedAndUnpacked()
        {
            string pack = Path.Combine(Application.StartupPath, "ServicePack", "APC");
            string profile = Path.Combine(pack, "Profile");
            // The test edits the profile the program ships, so its text is kept here and written
            // back in finally.
            string saved = File.ReadAllText(profile);
            string[] unpacked = { Path.Combine(pack, "Language", "09_01", "text.lua"), Path.Combine(pack, "Language", "09_02", "text.lua") };
            try
            {
                new Profile(profile).SetValue("Language", "URL", server.Url);
                using (FormEntry form = new FormEntry())
                {
                    // The update handler shows modal boxes and blocks; the forms timer still ticks
                    // inside their message loop and closes each box with OK.
                    Timer answer = AnswerMessageBoxes("Telveria", DialogResult.OK);
                    Call(form, "menuUpdateLanguge_Click");
                    answer.Stop();
                }
                Assert.Equal("lang", File.ReadAllText(unpacked[0]));
                Assert.Equal("lang", File.ReadAllText(unpacked[1]));
            }
            finally
            {
                File.WriteAllText(profile, saved);
                foreach (string file in unpacked)
                    if (File.Exists(file))
                        Directory.Delete(Path.GetDirectoryName(file), true);
                // File.Delete does nothing for a missing file, so this cleanup also runs after an
                // early failure.
                foreach (string zip in new[] { "09_01.ZIP", "09_02.ZIP" })
                    File.Delete(Path.Combine(pack, "Language", zip));
            }
        }

        [Fact]
        public void PackageMissingOnServerIsNotDownloaded()
        {
            // The server holds no 09_09.zip and answers with an error status, so Download must
            // report false.
            Assert.False(WebLoader.Download(server.Url + "/09_09.zip", Path.GetTempFileName()));
        }

        [Fact]
        public void FileThatIsNotZipIsRefusedWithReason()
        {
            string file = Path.Combine(server.Root, "list.txt");
            string message;
            Assert.False(new ZipHelper().UnZipFile(file, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), out message));
            Assert.NotEmpty(message);
        }
    }
}
