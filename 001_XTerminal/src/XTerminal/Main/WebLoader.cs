using System;
using System.IO;
using System.Net;

namespace XTerminal.Main
{
    public static class WebLoader
    {
        /// <summary>
        /// Saves the file at url to file. True only when it arrived whole: a server that gives a
        /// Content-Length must have sent exactly that many bytes.
        /// </summary>
        public static bool Download(string url, string file)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream fs = File.Create(file))
                {
                    stream.CopyTo(fs);
                    return response.ContentLength < 0 || fs.Length == response.ContentLength;
                }
            }
            catch (Exception)
            {
                // Not found, no connection or the file cannot be written.
                return false;
            }
        }
    }
}
