/*
 * Drives an iDPC instrument over its serial connection. Most calls send a colon-separated text
 * command to address 255 through SendCommand and count success when the reply contains the echoed
 * "F:<name>" tag or "OK". Reply values are taken by splitting on ':' and reading field 3. Update
 * caches model, serial number and firmware version once per instance. The language calls list,
 * name, select and download language packages. LoadLanguagePackage sends a handshake telegram,
 * then data chunks, then a submit telegram, in that order. Upgrade opens its own port for an
 * ISPLoader.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using BradaTia.Communication;
using BradaTia.Communication.CPPI;
using System.Windows.Forms;
using System.Drawing;
using BradaTia.Tool.ISP;
using System.IO;

namespace XTerminal.Main.Instrument
{
	public class iDPC : Instrument.iInstrument
	{
		private bool isUpdated  = false;

		public iDPC(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
			: base(portName, baudRate, parity, dataBits, stopBits)
		{		
			this.IsAvailable = true;
			this.IsUpdated = false;
		}

		#region property
		
		public override Type InstrumentType
		{
			get { return typeof(IdpcInstrument); }
		}

		public override Image Image
		{
			get { return Properties.Resources.iDPC; }
		}

		public bool IsUpdated
		{
			get { return isUpdated; }
			set { isUpdated = value; }
		}


		#endregion

		public bool Ping()
		{
			string receiveData = this.SendCommand("255:R:OTYPE", "\0", 3);
			if (receiveData.Contains("F:OTYPE"))
			{
				return true;
			}
			else return false;
		}

		public override bool Update()
		{
			// After the first call, cached values are returned without querying the device.
			if (IsUpdated) return true;

			string model = SendCommand("255:R:OMODEL", "\0", 3);
			string[] splits;
			if (model.Contains("F:OMODEL"))
			{
				
				// For example, a reply "a:b:c:d" gives Model "d". A matching reply with fewer than
				// four fields leaves Model unchanged rather than "???".
				splits = model.Split(new char[] { ':' });
				if (splits != null && splits.Length > 3)
				{
					this.Model = splits[3];
				}
			}
			else
			{
				this.Model = "???";
			}

			string serialNumber = SendCommand("255:R:OCODE", "\0", 3);
			if (serialNumber.Contains("F:OCODE"))
			{
				splits = serialNumber.Split(new char[] { ':' });
				if (splits != null && splits.Length > 3)
				{
					this.SerialNumber = splits[3];
				}
			}
			else
			{
				this.SerialNumber = "???";
			}


			string fwVersion = SendCommand("255:R:VERSION", "\0", 3);
			if (fwVersion.Contains("F:VERSION"))
			{
				splits = fwVersion.Split(new char[] { ':' });
				if (splits != null && splits.Length > 3)
				{
					this.FwVersion.Text = splits[3];
				}
			}
			else
			{
				this.FwVersion.Text = "???";
			}
			
			// This is set even when queries failed, so "???" values stay until IsUpdated is
			// cleared through its setter.
			this.IsUpdated = true;
			return true;
		}

		public bool GoIspMode()
		{
			string receiveData = SendCommand("255:W:INITUPGRADE", "\0", 3);
			if (receiveData.IndexOf("OK") != -1) return true;
			else return false;
		}

		public bool Restart()
		{
			string receiveData = SendCommand("255:W:ORESTART", "\0", 3);
			if (receiveData.Contains("OK"))return true;
			else return false;
		}

		public bool SetModel(string value)
		{
			string receiveData = SendCommand(string.Format("255:W:OMODEL:{0}", value), "\0", 3);
			if (receiveData.Contains("OK")) return true;
			else return false;
		}

		public bool GetMFRDate(out DateTime value)
		{
			value = new DateTime();
			string receiveData = SendCommand("255:R:OMFGDATE", "\0", 3);
			if (receiveData.Contains("F:OMFGDATE"))
			{
				string[] splits = receiveData.Split(new char[] { ':' });
				if (splits.Length >= 6)
				{
					// Fields 3, 4 and 5 are joined as year-month-day, the order SetMFRDate writes.
					// The string is then parsed with the current culture.
					string dateString = string.Format("{0}-{1}-{2}", splits[3], splits[4], splits[5]);
					if (DateTime.TryParse(dateString, out value))
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool SetMFRDate(DateTime value)
		{
			string receiveData = SendCommand(string.Format("255:W:OMFGDATE:{0}:{1}:{2}", value.Year, value.Month, value.Day), "\0", 3);
			if (receiveData.Contains("F:OMFGDATE:OK"))
			{
				return true;
			}
			else return false;
		}

		public bool FormatLanguage()
		{
			CDatagram datagram = this.SendTelegram(new CTelegram(255, 0x83), 5);
			if (datagram.Response != CResponse.OK)
			{
				return false;
			}
			return true;
		}

		public int[] GetLanguageList()
		{
			string receiveData = SendCommand("255:R:OMULTILINGUAL:0", "\0", 3);
			if (receiveData.Contains("F:OMULTILINGUAL"))
			{
				// Spaces are removed, trailing colons trimmed, the text lowercased and "0x"
				// stripped, so each field is bare hex, e.g. "0x0409" becomes "0409" and parses to
				// 1033.
				receiveData = receiveData.Replace(" ", string.Empty).TrimEnd(new char[]{':'}).ToLower().Replace("0x", string.Empty);
				string[] splits = receiveData.Split(new char[] { ':' });
				if (splits != null && splits.Length >= 4)
				{
					List<int> langIdList = new List<int>();
					// The first three fields are skipped. Fields that are not valid hex are
					// dropped silently, so the array can be shorter than the field count.
					for (int i = 0; i < splits.Length - 3; i++) 
					{ 
						int langId = 0;
						if (int.TryParse(splits[i + 3], System.Globalization.NumberStyles.AllowHexSpecifier, null, out langId))
						{
							langIdList.Add(langId);
						}
					}
					return langIdList.ToArray();
				}
			}
			return null;
		}

		public string[] GetLanguageNames()
		{
			string[] langNames = new string[]{};
			// Below firmware 2.30 this returns an empty array, not null.
			if (FwVersion.Major > 2 || (FwVersion.Major == 2 && FwVersion.Minor >= 30)) //staring from version 2.30 support language setting
			{
				int[] langIds = GetLanguageList();
				if (langIds != null && langIds.Length > 0)
				{
					langNames = new string[langIds.Length];
					for (int i = 0; i < langIds.Length; i++)
					{
						bool found = false;
						for (int j = 0; j < dpcLangItmes.Itmes.Length; j++)
						{
							if (langIds[i] == dpcLangItmes.Itmes[j].ID)
							{
								langNames[i] = dpcLangItmes.Itmes[j].Name;
								found = true;
								break;
							}
						}

						if (!found)
						{
							// Unknown ids show as four hex digits, e.g. 1033 becomes "0x0409".
							langNames[i] = "0x" + langIds[i].ToString("X4");
						}
					}
				}
			}
			return langNames;
		}

		public int GetLangFileLcid(string fileName)
		{
			Stream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			
			byte[] buffer = new byte[fs.Length];
			fs.Read(buffer, 0, buffer.Length);
			fs.Close();

			fs.Dispose();
			// The first two bytes are read big-endian: 0x04, 0x09 gives "0409", which is 1033. A
			// file under two bytes throws.
			return Convert.ToInt32(string.Format("{0:X2}{1:X2}", buffer[0], buffer[1]), 16);
		}

		public bool SetMUILanguageByLcid(int lcid)
		{
			// {0:D4} pads to at least four digits, e.g. 9 becomes "0009".
			string receiveData = this.SendCommand(string.Format("255:W:OLANG:{0:D4}", lcid), "\0", 3);
			if (receiveData.Contains("F:OLANG"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool LoadLanguagePackage(String fullFileName)
		{
			if (!File.Exists(fullFileName))
			{
				throw new Exception("File does not exist.");
			}

			// FileStream with FileMode.Open alone asks for read-write access, so read-only and
			// other attributes are cleared first.
			File.SetAttributes(fullFileName, FileAttributes.Normal);

			byte[] dataBuffer = null;

			List<byte> datagramList = new List<byte>();

			Stream fs = new FileStream(fullFileName, FileMode.Open);

			byte[] buffer = new byte[fs.Length];
			fs.Read(buffer, 0, buffer.Length);
			fs.Close();

			fs.Dispose();

			// The handshake payload is phase byte 0, the two header bytes, then two
			// zero-terminated header fields.
			datagramList.AddRange(new byte[] {0, buffer[0], buffer[1]});

			// Bytes 2 to 35 and then 36 to 63 are copied up to and including the first zero. Data
			// starts after this 64-byte header, and a shorter file throws here.
			for (int i = 2; i < 2+34; i++)
			{
				datagramList.Add(buffer[i]);
				if (buffer[i] == 0)
				{
					break;
				}
			}

			for (int i = 36; i < 36+28; i++)
			{
				datagramList.Add(buffer[i]);
				if (buffer[i] == 0)
				{
					break;
				}
			}

			CDatagram response = SendTelegram(new CTelegram(0xFF, 0x82, datagramList.ToArray()), 5);

			if (response.Response != CResponse.OK)
			{
				throw new Exception("Handshake datagram failed.");
			}

			// This is the ceiling of (length - 64) / 255. For 600 data bytes, (599 / 255) + 1 = 3
			// chunks of 255, 255 and 90. Zero data bytes still gives one empty chunk.
			int datagramCount = ((buffer.Length - 64 - 1) / 255) + 1;

			for (int i = 0; i < datagramCount; i++)
			{
				if (i < datagramCount -1)
				{
					dataBuffer = new byte[1 + 255];
					dataBuffer[0] = 1;
					Array.Copy(buffer, 64 + 255*i, dataBuffer, 1, 255);
				}
				else
				{
					dataBuffer = new byte[1 + (buffer.Length - 64 - 255 * i)];
					dataBuffer[0] = 1;
					Array.Copy(buffer, 64 + 255 * i, dataBuffer, 1, (buffer.Length - 64 - 255 * i));
				}
				response = SendTelegram(new CTelegram(0xFF, 0x82, dataBuffer), 5);
				if (response.Response != CResponse.OK)
				{
					// Chunks already sent are not rolled back.
					throw new Exception(string.Format("Download package failed at index [{0}]", i));
				}
			}

			dataBuffer = new byte[1 + 2];
			// Phase 2 sends the data length high byte then low byte, e.g. 600 becomes 0x02, 0x58.
			// The casts keep only the low 16 bits.
			dataBuffer[0] = 2;
			dataBuffer[1] = (byte)((buffer.Length - 64) >> 8);
			dataBuffer[2] = (byte)((buffer.Length - 64));
			response = SendTelegram(new CTelegram(0xFF, 0x82, dataBuffer), 5);
			if (response.Response != CResponse.OK)
			{
				throw new Exception("Submit failed.");
			}
			return true;
		}

		public bool Upgrade(string fileName)
		{
			int oldBaudRate = this.BaudRate;
			StopBits oldStopBits = this.StopBits;
			// Uses a separate port at a fixed 115200 8N1. The saved BaudRate and StopBits are
			// written back on both exits.
			SerialPort serialPort = new SerialPort(this.PortName, 115200, Parity.None, 8, StopBits.One);
			serialPort.Open();
			ISPLoader loader = new ISPLoader(serialPort);
			loader.ErrorReceived += new ISPErrorReceivedEventHandler(loader_ErrorReceived);
			loader.ProgressChanged += new ISPProgressEventHandler(loader_ProgressChanged);
			// The open, download and verify steps run in order. Any false skips the rest and
			// returns false after the port is closed.
			if (loader.OpenHexFile(fileName))
			{
				if (loader.Download())
				{
					if (loader.Verify())
					{
						this.BaudRate = oldBaudRate;
						this.StopBits = oldStopBits;
						serialPort.Close();
						return true;
					}
				}
			}
			this.BaudRate = oldBaudRate;
			this.StopBits = oldStopBits;
			serialPort.Close();
			return false;
		}
		void loader_ProgressChanged(object sender, ISPProgressEventArgs e)
		{
			switch (e.EventType)
			{
				case ISPProgressEventType.FileLoadingBar_Event:
					break;
				case ISPProgressEventType.DownloadBar_Event:
					break;
				default:
					break;
			}
			// Every progress event is printed, whatever its type. The switch cases do nothing.
			Console.WriteLine(e.Current.ToString());
		}

		/// <summary>
		/// Loader errors are ignored here, so failure shows only through Upgrade's return value.
		/// </summary>
		void loader_ErrorReceived(object sender, ISPErrorReceivedEventArgs e)
		{
		}
	}
}
