/*
 * Finds measuring instruments on the machine's serial ports and shows each one as a clickable row
 * in a scrolling white panel. aLoad drives the process: it clears the previous scan, lists the
 * port names in numeric order and probes each port in turn with SacnInstrument. The instruments it
 * identifies go into the shared items list, and LoadInstruments builds one row per instrument from
 * that list. EnumAvailableInstrumentOnly later adds or removes the rows for unavailable
 * instruments without scanning again, and a left click on a row raises OnInstrumentItemClick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;

namespace XTerminal.Main.Instrument
{
    public class iInstrumentBox : Panel
    {
        /// <summary>
        /// Instruments that passed a scan, kept in sorted port order; rows are built from this
        /// list, and Count and the indexer read it.
        /// </summary>
        private List<iInstrument> items = new List<iInstrument>();
        /// <summary>
        /// Row height in pixels, and also the vertical step between rows: row n sits at Top = n *
        /// 110.
        /// </summary>
        private int itemHeight = 110;
        /// <summary>
        /// Backing delegate for OnInstrumentItemClick; it stays null until a handler subscribes,
        /// which item_MouseClick checks before raising.
        /// </summary>
        private OnInstrumentItemClickEventHandler _OnInstrumentItemClick = null;

        public event OnInstrumentItemClickEventHandler OnInstrumentItemClick
        {
            add
            {
                _OnInstrumentItemClick += value;
            }
            remove
            {
                _OnInstrumentItemClick -= value;
            }
        }

        public iInstrumentBox()
        {
            this.BackColor = Color.White;
            this.AutoScroll = true;
            // Anchoring on all four sides makes the panel stretch with its parent, and the rows,
            // anchored left and right, widen with it.
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        public void aClose()
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                try
                {
                    this.items[i].Close();
                }
                catch { };
            }
            this.items.Clear();
            // The rows are disposed: a removed row that lives on still gets the paints queued for
            // it, and then has no Parent to paint with.
            while (this.Controls.Count > 0)
                this.Controls[0].Dispose();
        }

        /// <summary>
        /// Orders names such as "COM10" and "com2" by their number, 10 against 2, so COM2 comes
        /// before COM10 rather than after it as in plain string order. If either name has a
        /// non-numeric remainder after "COM" is removed, the pair compares as equal.
        /// </summary>
        private int ComparePortName(string item1, string item2)
        {
            int port1, port2;
            if (int.TryParse(item1.ToUpper().Replace("COM", string.Empty), out port1) && int.TryParse(item2.ToUpper().Replace("COM", string.Empty), out port2))
            {
                if (port1 > port2)
                    return 1;
                else if (port1 < port2)
                    return -1;
                else
                    return 0;
            }
            return 0;
        }

        private bool Ping(iSerialPort port, string command, string breakFlag, int retryCount)
        {
            return Ping(port, 9600, Parity.None, 8, StopBits.One, command, breakFlag, retryCount);
        }

        /// <summary>
        /// Applies the line settings to the port, then sends the command up to retryCount times. It
        /// returns true on the first reply that contains breakFlag, ignoring case, and false if
        /// every try misses or retryCount is 0 or less.
        /// </summary>
        private bool Ping(iSerialPort port, int baudrate, Parity parity, int databits, StopBits stopbits, string command, string breakFlag, int retryCount)
        {
            port.BaudRate = baudrate;
            port.Parity = parity;
            port.DataBits = databits;
            port.StopBits = stopbits;

            for (int i = 0; i < retryCount; i++)
            {
                string reply = port.SendCommand(command, "\0", 3);
                if (reply.ToUpper().Contains(breakFlag.ToUpper()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Identifies the instrument on one port by sending a series of probe commands and taking
        /// the first one whose reply matches. Each probe sets its own line settings, so the baud
        /// rate the port was built with is overwritten by the first Ping.
        /// </summary>
        private iInstrument SacnInstrument(iSerialPort iPort)
        {
            iInstrument instrument = null;
            try
            {
                if (iPort.Open())
                {
                    if (Ping(iPort, "255:R:VERSION", "F:VERSION:DPC", 2))
                    {
                        // The instrument is built from the probe port's current settings, which
                        // are the ones the matching Ping just applied. A CDP, for example, is
                        // created at 4800 baud with two stop bits.
                        instrument = new HMITerminal.Main.Instrument.iDPC(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, "255:R:OSOFTVER", "F:OSOFTVER", 1))
                    {
                        instrument = new iAPC(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, "255:R:OVER", "F:OVER:LPC", 1))
                    {
                        instrument = new iLPC(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, "255:R:OVER", "F:OVER:LPC", 1))
                    {
                        instrument = new iLPC(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, "255:R:OTYPE", "ConST211", 2))
                    {
                        instrument = new iDPG(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, "255:R:OTYPE", "ConST211", 2))
                    {
                        instrument = new iDPG(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, 9600, Parity.None, 8, StopBits.Two, "255:R:OVER", "DPG1", 2))
                    {
                        instrument = new iDPGw(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, 4800, Parity.None, 8, StopBits.Two, "255:R:OVER", "CDP", 3))
                    {
                        instrument = new iCDP(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else if (Ping(iPort, 9600, Parity.None, 8, StopBits.Two, "255:R:OTYPE", "F:OTYPE:ConST273", 2))
                    {
                        instrument = new iPGC(iPort.PortName, iPort.BaudRate, iPort.Parity, iPort.DataBits, iPort.StopBits);
                    }
                    else
                    {
                        // No probe matched; the catch below turns this into a null result.
                        throw new Exception("NOT FOUND THE INSTRUMENT.");
                    }
                    // The probe connection is closed first because the new instrument opens its
                    // own connection to the same port name.
                    iPort.Close();
                    // An instrument counts as found only if it opens and its first Update
                    // succeeds; otherwise it is closed and the method falls through to return
                    // null.
                    if (instrument.Open() && instrument.Update())
                        return instrument;
                    instrument.Close();
                }
            }
            catch
            {
                // Any failure, including an unknown device or an exception from a constructor,
                // Open or Update, releases the instrument's connection if one was built.
                if (instrument != null) instrument.Close();
            }
            iPort.Close();
            return null;
        }

        /// <summary>
        /// Lays out the rows for the items list with available instruments first. Unavailable ones
        /// follow only when EnumAvailableInstrumentOnly is false. With two available and one
        /// unavailable instrument, the rows sit at Top 0, 110 and 220.
        /// </summary>
        private void LoadInstruments()
        {
            // AutoScroll is off while rows are added at absolute positions and turned back on once
            // all are placed.
            this.AutoScroll = false;
            int count = 0;
            for (int i = 0; i < this.items.Count; i++)
            {
                if (this.items[i].IsAvailable)
                {
                    iInstrumentItem item = new iInstrumentItem();
                    item.Top = itemHeight * count++;
                    item.Left = 0;
                    item.Width = this.Width;
                    item.Height = itemHeight;
                    item.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    item.Instrument = this.items[i];
                    item.MouseClick += new MouseEventHandler(item_MouseClick);
                    this.Controls.Add(item);
                }
            }

            if (!this.EnumAvailableInstrumentOnly)
            {
                for (int i = 0; i < this.items.Count; i++)
                {
                    if (!this.items[i].IsAvailable)
                    {
                        iInstrumentItem item = new iInstrumentItem();
                        item.Top = itemHeight * count++;
                        item.Left = 0;
                        item.Width = this.Width;
                        item.Height = itemHeight;
                        item.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        item.Instrument = this.items[i];
                        item.MouseClick += new MouseEventHandler(item_MouseClick);
                        this.Controls.Add(item);
                    }
                }
            }
            this.AutoScroll = true;
        }

        /// <summary>
        /// Must run on the UI thread, because it rebuilds child controls; the ports are probed one
        /// after another, so the call blocks until every port has answered or given up.
        /// </summary>
        public void aLoad()
        {
            // The old instruments are closed before scanning, which frees their ports for the
            // probes.
            this.aClose();

            string[] commPorts = System.IO.Ports.SerialPort.GetPortNames();

            // Without any ports the method returns with the panel empty and LoadInstruments is not
            // called.
            if (commPorts == null || commPorts.Length == 0)
                return;
            List<string> ports = new List<string>();
            ports.AddRange(commPorts);
            ports.Sort(ComparePortName);
            for (int i = 0; i < ports.Count; i++)
            {
                iSerialPort port = new iSerialPort(ports[i], this.BaudRate, Parity.None, 8, StopBits.One);

                iInstrument instrument = SacnInstrument(port);

                if (instrument != null)
                    this.items.Add(instrument);
            }

            this.LoadInstruments();
        }

        private int baudRate = 9600;

        /// <summary>
        /// Baud rate given to each probe port when it is created in aLoad.
        /// </summary>
        public int BaudRate
        {
            get { return this.baudRate; }
            set { this.baudRate = value; }
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// Reads the items list directly, so an index outside 0..Count-1 throws as List does.
        /// </summary>
        public iInstrument this[int index]
        {
            get { return this.items[index]; }
        }
        bool _EnumAvailableInstrumentOnly = true;
        /// <summary>
        /// Shows or hides the rows of unavailable instruments in place, without scanning again.
        /// </summary>
        public bool EnumAvailableInstrumentOnly
        {
            get { return _EnumAvailableInstrumentOnly; }
            set
            {
                // Setting the current value does nothing; otherwise a second false would add the
                // unavailable rows twice.
                if (value == _EnumAvailableInstrumentOnly)
                    return;
                if (!value)
                {
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        if (!this.items[i].IsAvailable)
                        {
                            iInstrumentItem item = new iInstrumentItem();
                            // The new row goes below every existing control, its Top taken from
                            // the current number of child controls.
                            item.Top = itemHeight * this.Controls.Count;
                            item.Left = 0;
                            item.Width = this.Width;
                            item.Height = itemHeight;
                            item.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                            item.Instrument = this.items[i];
                            this.Controls.Add(item);
                        }
                    }
                }
                else
                {
                    if (this.Controls.Count > 0)
                    {
                        int count = this.Controls.Count;
                        // The loop runs from the end so that RemoveAt does not shift the indices
                        // still to be visited.
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (this.Controls[i] is iInstrumentItem)
                            {
                                iInstrumentItem item = (iInstrumentItem)this.Controls[i];
                                if (!item.Instrument.IsAvailable)
                                {
                                    this.Controls.RemoveAt(i);
                                    item.Dispose();
                                }
                            }
                        }
                    }
                }
                _EnumAvailableInstrumentOnly = value;
            }
        }

        /// <summary>
        /// Counts the available instruments in the items list, not the rows on screen.
        /// </summary>
        public int AvailableInstrumentsCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].IsAvailable)
                        count++;
                }
                return count;
            }
        }
        private void item_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button raises the event, and the row itself, not the panel, is passed
            // as sender.
            if (e.Button == MouseButtons.Left)
            {
                iInstrumentItem item = sender as iInstrumentItem;
                if (_OnInstrumentItemClick != null)
                    _OnInstrumentItemClick(item, new EventArgs());
            }
        }

        /// <summary>
        /// The panel takes input focus when the pointer enters it, before the base handler raises
        /// MouseEnter.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.Focus();
            base.OnMouseEnter(e);
        }
    }
}
