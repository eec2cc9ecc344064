/*
 * Reads a language file's fixed header: a big-endian ID in bytes 0-1, a display name in bytes 2-35
 * and an internal name in bytes 36-63, each name ending at its first zero byte or at the end of
 * its slot.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace XTerminal.Main.Instrument
{
    public class dpcLangHeader
    {
        public int ID
        {
            get { return iD; }
            set { iD = value; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public string InternalName
        {
            get { return internalName; }
            set { internalName = value; }
        }

        private int iD = 0;
        private string displayName = string.Empty;
        private string internalName = string.Empty;

        public dpcLangHeader(string fullFileName)
        {
            // The whole file is loaded, though only the first 64 bytes are used; a file shorter
            // than a slot with no zero byte before its end throws IndexOutOfRangeException.
            Stream stream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[stream.Length];

            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            stream.Dispose();

            //Read language ID
            ID = buffer[0] << 8 | buffer[1];

            //Read language display string name
            List<byte> nameBuffer = new List<byte>();
            for (int i = 2; i < 36; i++)
            {
                if (buffer[i] == 0) break;
                nameBuffer.Add(buffer[i]);
            }
            // Encoding.Default depends on platform and machine settings, whereas the internal name
            // below is always decoded as ISO-8859-1.
            DisplayName = Encoding.Default.GetString(nameBuffer.ToArray());

            //Read language internal string name
            List<byte> internalNameBuffer = new List<byte>();
            for (int i = 36; i < 64; i++)
            {
                if (buffer[i] == 0) break;
                internalNameBuffer.Add(buffer[i]);
            }
            InternalName = Encoding.GetEncoding("iso-8859-1").GetString(internalNameBuffer.ToArray());
        }
    }
}
