/*
 * Adds identity data (model, serial number, firmware and hardware versions, availability) on top
 * of the serial display device class, with virtual members for subclasses to override.
 */
using System;
using System.CRC;
using System.Drawing;
using System.IO.Ports;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// Instrument 类管理连接到电脑上的校准台
    /// </summary>
    public class iInstrument : iHMIComponent
    {
        private bool isAvailable = false;

        private string _Model = string.Empty;

        private string _SerialNumber = string.Empty;

        private IVersion _FwVersion = new IVersion();

        private IVersion _HwVersion = new IVersion();

        public iInstrument(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        { }

        public bool IsAvailable { get { return isAvailable; } set { isAvailable = value; } }

        /// <summary>
        /// Null in this class; subclasses return their own type.
        /// </summary>
        public virtual Type InstrumentType { get { return null; } }

        /// <summary>
        /// 压力校准台型号
        /// </summary>
        public string Model { get { return _Model; } set { _Model = value; } }

        /// <summary>
        /// 压力校准台的序列号
        /// </summary>
        public string SerialNumber { get { return _SerialNumber; } set { _SerialNumber = value; } }

        /// <summary>
        /// 压力校准台软件版本
        /// </summary>
        public IVersion FwVersion { get { return _FwVersion; } set { _FwVersion = value; } }

        /// <summary>
        /// 压力校准台硬件版本
        /// </summary>
        public IVersion HwVersion { get { return _HwVersion; } set { _HwVersion = value; } }

        /// <summary>
        /// Default picture from the application resources, which subclasses can override.
        /// </summary>
        public virtual Image Image { get { return XTerminal.Properties.Resources.iXPC; } }

        public virtual bool InitialzieHMI()
        {
            // Returns true only if the reply from SendCommand contains OK.
            return SendCommand("255:W:ORESETLED", "\0", 5).Contains("OK");
        }

        public virtual bool Update()
        {
            // Chained assignment gives all three the placeholder "???", and this base version
            // always reports success.
            FwVersion.Text = Model = SerialNumber = "???";
            return true;
        }
    }
}
