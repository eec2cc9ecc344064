namespace XTerminal.Main.Instrument
{
    public class DPGwInstrument : LSDInstrument
    {
        private iDPGw dpgw = null;

        public DPGwInstrument(iDPGw m)
            : base(m)
        {
            this.dpgw = m;
            this.Text = "DPGw";
            this.dpgw.OnLoadingProgressChanged += dpgw_OnLoadingProgressChanged;
            this.FormClosed += (sender, e) => this.dpgw.OnLoadingProgressChanged -= dpgw_OnLoadingProgressChanged;
        }

        private void dpgw_OnLoadingProgressChanged(iDPGw sender, float percent)
        {
            LoadingProgressChanged(percent);
        }

        protected override string GetServicePackVersion(string fileName)
        {
            return iDPGw.GetServicePackVersion(fileName);
        }

        /// <summary>
        /// The DPGw is reset into its bootloader by the text command 255:W:ORPP, then handshake,
        /// erase, write and run.
        /// </summary>
        protected override bool LoadServicePack(string fileName)
        {
            return dpgw.Reset() && dpgw.LSDHandshake() && dpgw.LSDEraseChip() && dpgw.LSDLoadFirmware(fileName) && dpgw.LSDRunApp();
        }
    }
}
