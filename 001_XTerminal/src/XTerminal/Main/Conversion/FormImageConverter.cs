using System;
using System.IO;
using System.Windows.Forms;
using OpenCV;
using XTerminal.Main.Instrument;

namespace XTerminal.Main.Conversion
{
    /// <summary>
    /// Converts pictures to the display module's 16-bit colour bytes, saved beside each picture
    /// as NAME.bin.
    /// </summary>
    public partial class FormImageConverter : Form
    {
        public FormImageConverter()
        {
            InitializeComponent();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            this.Cursor = Cursors.WaitCursor;
            foreach (string fileName in openFileDialog1.FileNames)
            {
                try
                {
                    lstFiles.Items.Add(ConvertImage(fileName));
                }
                catch (Exception ex)
                {
                    lstFiles.Items.Add(string.Format("{0}: {1}", fileName, ex.Message));
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the bytes the display module gets for the picture, turned as
        /// iHMIComponent.aLoadImage turns it (portrait pictures a quarter turn), and returns the
        /// file written.
        /// </summary>
        public string ConvertImage(string fileName)
        {
            var image = cvlib.CvLoadImage(fileName, 1);
            var rotate = image.width >= image.height ? Rotate.R0 : Rotate.R90;
            byte[] bytes = iImage.ImagetoBytes(image, rotate);
            cvlib.CvReleaseImage(ref image);

            string binFile = Path.ChangeExtension(fileName, ".bin");
            File.WriteAllBytes(binFile, bytes);
            return binFile;
        }
    }
}
