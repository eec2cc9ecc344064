/*
 * Variant of the iDPC instrument for devices that use other command names. Update reads the
 * firmware text with "255:R:OVER" and expects an "F:OVER" tag, and GoIspMode sends "255:W:OFIRE".
 * Everything else, including the caching rule and the firmware check in GetLanguageNames, comes
 * from iDPC.
 */
using System;
using System.Linq;
using System.IO.Ports;
using XTerminal.Main.Instrument;

namespace HMITerminal.Main.Instrument
{
    internal class iDPC_Const316 : iDPC
    {
        public iDPC_Const316(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            IsAvailable = true;
            IsUpdated = false;
        }

        /// <summary>
        /// Same flow as iDPC.Update, including the early return and setting IsUpdated only for a
        /// known version; only the firmware query differs.
        /// </summary>
        public override bool Update()
        {
			if (IsUpdated && !string.IsNullOrEmpty(FwVersion.Text) && !FwVersion.Text.Equals("???")) return true;
            //-----------------------------------------------------------------------------
            string rsltModel = SendCommand("255:R:OMODEL", "\0", 3);
            if (rsltModel.Contains("F:OMODEL"))
            {
                string[] fields = rsltModel.Split(':');
                if (fields != null && fields.Length > 3)
                {
                    Model = fields[3];
                }
            }
            else
            {
                Model = "???";
            }

            string rsltSn = SendCommand("255:R:OCODE", "\0", 3);
            if (rsltSn.Contains("F:OCODE"))
            {
                string[] fields = rsltSn.Split(':');
                if (fields != null && fields.Length > 3)
                {
                    SerialNumber = fields[3];
                }
            }
            else
            {
                SerialNumber = "???";
            }

			string rsltFw = SendCommand("255:R:OVER", "\0", 3);
			if (rsltFw.Contains("F:OVER"))
			{
				string[] fields = rsltFw.Split(':');
				if (fields != null && fields.Length > 3)
				{
					FwVersion.Text = fields[3];
				}
			}
			else
			{
				FwVersion.Text = "???";
			}
            if(!FwVersion.Text.Equals("???")) IsUpdated = true;
            return true;
        }

        /// <summary>
        /// Success is any reply containing "OK", as in the base method.
        /// </summary>
        public override bool GoIspMode()
        {
            string resp = SendCommand("255:W:OFIRE", "\0", 3);
            if (resp.IndexOf("OK") != -1) return true;
            return false;
        }
    }
}
