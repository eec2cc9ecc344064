/*
 * Reads and writes an INI-style settings file through the Windows private profile functions in
 * kernel32. Each constructor first makes sure the file exists, creating it empty if needed, and
 * clears its read-only flag so later writes can succeed. The stored path is then passed to every
 * API call. GetSectionNames walks the zero-separated name list the API returns and decodes each
 * name with the encoding chosen at construction.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.IO;
using System.Windows.Forms;


namespace XTerminal.Main.Instrument
{
    public class Profile
    {
        /// <summary>
        /// Used only by GetSectionNames; the parameterless constructor leaves it null, while the
        /// path-only constructor uses Encoding.Default.
        /// </summary>
        private Encoding _encoding = null;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        private string fileName = string.Empty;

        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// Uses a file named Profile in the application's startup folder.
        /// </summary>
        public Profile()
        {
            fileName = string.Format("{0}\\Profile", Application.StartupPath);
            // File.Create returns an open stream, which is closed at once so the file is not left
            // locked.
            if (!File.Exists(fileName)) File.Create(fileName).Close();
            FileInfo info = new FileInfo(fileName);
            if (info.IsReadOnly)
            {
                info.IsReadOnly = false;
            }
        }

        /// <summary>
        /// 构造函数，加载配置文件
        /// </summary>
        /// <param name="fullFileName">配置文件的绝对路径</param>
        public Profile(string fullFileName)
        {
            this.fileName = fullFileName;
            if (!File.Exists(fileName)) File.Create(fileName).Close();
            FileInfo info = new FileInfo(fileName);
            if (info.IsReadOnly)
            {
                info.IsReadOnly = false;
            }
            this._encoding = Encoding.Default;
        }

        /// <summary>
        /// 构造函数，加载配置文件
        /// </summary>
        /// <param name="fullFileName">配置文件的绝对路径</param>
        /// <param name="encoding">编码</param>
        public Profile(string fullFileName, Encoding encoding)
        {
            this.fileName = fullFileName;
            if (!File.Exists(fileName)) File.Create(fileName).Close();
            FileInfo info = new FileInfo(fileName);
            if (info.IsReadOnly)
            {
                info.IsReadOnly = false;
            }
            this._encoding = encoding;
        }

        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="Section">节点</param>
        /// <param name="Key">关键字</param>
        /// <param name="Value">值</param>
        public void SetValue(string Section, string Key, string Value)
        {
            // The API's return value is ignored, so a failed write is not reported.
            WritePrivateProfileString(Section, Key, Value, this.fileName);
        }

        /// <summary>
        /// 读取配置文件值
        /// </summary>
        /// <param name="Section">节点</param>
        /// <param name="Key">关键字</param>
        /// <returns></returns>
        public string GetValue(string Section, string Key)
        {
            StringBuilder sb = new StringBuilder(256);
            // A missing section or key returns the empty default; the 256-character buffer limits
            // values to 255 characters.
            GetPrivateProfileString(Section, Key, "", sb, 256, this.fileName);
            return sb.ToString();
        }

        /// <summary>
        /// 得到配置文件内所有节点名字
        /// </summary>
        /// <returns>节点名字的List</returns>
        public unsafe List<string> GetSectionNames()
        {
            // The API fills the buffer with names separated by zero bytes and an extra zero at the
            // end; with the default ANSI marshaling, each character is one byte.
            const uint StringBufferSize = 32 * 1024;
            sbyte[] returnBuffer = new sbyte[StringBufferSize];
            uint Bufferused = GetPrivateProfileSectionNames(returnBuffer, (uint)returnBuffer.Length, this.fileName);
            List<string> result = new List<string>();
            fixed (sbyte* pReturnBuffer = returnBuffer)
            {
                uint charsInLastString = 0;
                // Walks one name per pass: the bytes "A", 0, "BC", 0, 0 with 5 reported as used
                // give "A" from index 0 to 1, then "BC" from index 2 to 4, and the loop ends when
                // the index reaches 5.
                while (charsInLastString < Bufferused)
                {
                    uint startChar = charsInLastString;
                    uint stringLen = 0;
                    while (charsInLastString < Bufferused && returnBuffer[charsInLastString] != 0)
                        charsInLastString++;
                    stringLen = charsInLastString - startChar;
                    result.Add(new string(pReturnBuffer, (int)startChar, (int)stringLen, this._encoding));
                    charsInLastString++;
                    // A second zero right after a terminator marks the end of the list, so the
                    // loop stops there even if more bytes were reported.
                    if (charsInLastString < Bufferused && returnBuffer[charsInLastString] == 0)
                        break;
                }
            }

            return result;
        }

        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileSectionNames(sbyte[] lpszReturnBuffer, uint nSize,
         string lpFileName);
    }
}
