using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using XTerminal.Main.Instrument;

namespace XTerminal.Main
{
    /// <summary>
    /// The language packages on the server named by ServicePack\APC\Profile [Language] URL. The
    /// server lists them in the file list.txt of that folder, one package file name per line.
    /// </summary>
    public static class ADT761LangPackage
    {
        private const string ListFile = "list.txt";

        public static string[] GetAllPackages()
        {
            Profile profile = new Profile(string.Format("{0}\\ServicePack\\APC\\Profile", Application.StartupPath));
            return GetAllPackages(profile.GetValue("Language", "URL"));
        }

        /// <summary>
        /// The URL of every package listed at url, or null when the list cannot be had.
        /// </summary>
        private static string[] GetAllPackages(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            url = url.TrimEnd('/');
            try
            {
                string list;
                using (WebClient client = new WebClient())
                {
                    list = client.DownloadString(url + "/" + ListFile);
                }
                List<string> packages = new List<string>();
                foreach (string line in list.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.Trim().Length > 0)
                        packages.Add(url + "/" + line.Trim());
                }
                return packages.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
