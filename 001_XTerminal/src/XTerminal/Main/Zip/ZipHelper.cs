using System;
using System.IO.Compression;

namespace XTerminal.Main.Zip
{
    public class ZipHelper
    {
        /// <summary>
        /// Unpacks zipFile into destDir (made if missing). False, with the reason in message, when
        /// the archive is missing or bad, or a file cannot be written.
        /// </summary>
        public bool UnZipFile(string zipFile, string destDir, out string message)
        {
            message = string.Empty;
            try
            {
                ZipFile.ExtractToDirectory(zipFile, destDir);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }
    }
}
