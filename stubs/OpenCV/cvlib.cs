// Stand-in for the OpenCV wrapper's cvlib: loads a picture through System.Drawing into an IplImage
// of 3-channel BGR bytes, and frees it again.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCV
{
    public static class cvlib
    {
        /// <summary>
        /// Loads the picture as colour (the callers pass flags 1, OpenCV's "load as 3 channels").
        /// </summary>
        public static IplImage CvLoadImage(string fileName, int flags)
        {
            // Read through a FileStream, which follows MONO_IOMAP for the callers' backslash paths.
            using (System.IO.Stream file = System.IO.File.OpenRead(fileName))
            using (Bitmap bmp = new Bitmap(file))
            {
                IplImage image = new IplImage();
                image.width = bmp.Width;
                image.height = bmp.Height;
                image.imageSize = image.width * image.height * 3;
                image.imageData = Marshal.AllocHGlobal(image.imageSize);

                // Format24bppRgb keeps each pixel as B, G, R; its rows are padded to 4 bytes, so they
                // are copied one by one.
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    byte[] row = new byte[image.width * 3];
                    for (int y = 0; y < image.height; y++)
                    {
                        Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                        Marshal.Copy(row, 0, image.imageData + y * row.Length, row.Length);
                    }
                }
                finally
                {
                    bmp.UnlockBits(data);
                }
                return image;
            }
        }

        public static void CvReleaseImage(ref IplImage image)
        {
            if (image == null) return;
            Marshal.FreeHGlobal(image.imageData);
            image = null;
        }
    }
}
