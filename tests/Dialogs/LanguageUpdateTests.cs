using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using XTerminal.Main;
using XTerminal.Main.Zip;
using Xunit;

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
            foreach (string name in new[] { "05_03.zip", "05_04.zip" })
                Run("python3", "-m zipfile -c " + name + " text.lua").WaitForExit();
            File.WriteAllText(Path.Combine(Root, "list.txt"), "05_03.zip\n05_04.zip\n");

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Run("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + Root);
            Url = "http://127.0.0.1:" + port;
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
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string[] packages = ADT761LangPackage.GetAllPackages(server.Url + "/");
            Assert.Equal(new[] { server.Url + "/05_03.zip", server.Url + "/05_04.zip" }, packages);

            foreach (string url in packages)
            {
                string name = url.Substring(url.LastIndexOf('/') + 1).ToUpper();
                string zip = Path.Combine(dir, name);
                string message;
                Assert.True(WebLoader.Download(url, zip));
                Assert.True(new ZipHelper().UnZipFile(zip, Path.Combine(dir, name.Replace(".ZIP", "")), out message));
            }
            Assert.Equal("lang", File.ReadAllText(Path.Combine(dir, "05_03", "text.lua")));
            Assert.Equal("lang", File.ReadAllText(Path.Combine(dir, "05_04", "text.lua")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PackageMissingOnServerIsNotDownloaded()
        {
            Assert.False(WebLoader.Download(server.Url + "/05_09.zip", Path.GetTempFileName()));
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
