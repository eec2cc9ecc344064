using System;
using System.IO;
using System.Linq;
using OpenCV;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// Pictures for the display module: which files are pictures (the rest are font libraries),
    /// and a picture's 16-bit colour bytes as aLoadImage sends them.
    /// </summary>
    public static class iImage
    {
        private static readonly string[] Extensions = { ".bmp", ".jpg", ".png" };

        public static bool IsImage(string fileName)
        {
            return Extensions.Contains(Path.GetExtension(fileName).ToLower());
        }

        public static byte[] ImagetoBytes(IplImage image, Rotate rotate)
        {
            return iHMIComponent.aGetImageArray(image, rotate);
        }
    }
}
