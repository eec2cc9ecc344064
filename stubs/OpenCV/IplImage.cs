// Stand-in for the OpenCV wrapper's IplImage: a picture held as 3-channel bytes, B, G, R per pixel,
// rows one after the other without padding (width * 3 bytes a row).
using System;

namespace OpenCV
{
    public class IplImage
    {
        public int width;
        public int height;
        /// <summary>width * height * 3 bytes in unmanaged memory, freed by cvlib.CvReleaseImage.</summary>
        public IntPtr imageData;
        public int imageSize;
    }
}
