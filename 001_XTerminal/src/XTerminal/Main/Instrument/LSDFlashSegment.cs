/*
 * Holds one flash segment, a 16-bit start address plus its bytes, through plain pass-through
 * properties.
 */
using System.CRC;
using BradaTia.Communication.CPPI;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;
using XTerminal.Main.ListBox;
using XTerminal;
 namespace XTerminal.Main.Instrument
{
	public class LSDFlashSegment
	{
		public ushort Address
		{
			get
			{
				return this.address;
			}
			set
			{
				this.address = value;
			}
		}

		public List<byte> Block
		{
			get
			{
				return this.block;
			}
			set
			{
				this.block = value;
			}
		}

		/// <summary>
		/// Defaults to zero; as a ushort it tops out at 65535, unlike the uint in LSDFlashSegmentW.
		/// </summary>
		private ushort address = 0;

		private List<byte> block = new List<byte>();
	}
}
