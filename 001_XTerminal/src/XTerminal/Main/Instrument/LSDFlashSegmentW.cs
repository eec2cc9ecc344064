/*
 * Same shape as LSDFlashSegment but with a 32-bit address, so a segment can start above 65535.
 */
using System.Collections.Generic;

namespace XTerminal.Main.Instrument
{
    public class LSDFlashSegmentW
    {
        private uint address = 0;

        public uint Address
        {
            get { return address; }
            set { address = value; }
        }
        private List<byte> block = new List<byte>();

        public List<byte> Block
        {
            get { return block; }
            // Replaces the list outright with no check, so null is stored and later readers get
            // null.
            set { block = value; }
        }
    }
}
