using System;
using System.Globalization;
using System.Text;

namespace XTerminal.Main
{
    /// <summary>
    /// Bytes written as hex pairs, for the CRC calculator and the data package form.
    /// </summary>
    public static class HexText
    {
        /// <summary>
        /// Reads text such as "AA 0B ff" (white space ignored); false unless it is whole hex pairs.
        /// </summary>
        public static bool TryParse(string text, out byte[] data)
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in text)
            {
                if (!char.IsWhiteSpace(c))
                    digits.Append(c);
            }
            data = null;
            if (digits.Length % 2 != 0)
                return false;
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(digits.ToString(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            data = bytes;
            return true;
        }

        /// <summary>
        /// "AA 0B FF".
        /// </summary>
        public static string ToText(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", " ");
        }
    }
}
