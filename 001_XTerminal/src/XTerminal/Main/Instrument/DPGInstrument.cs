namespace XTerminal.Main.Instrument
{
    public class DPGInstrument : LSDInstrument
    {
        private iDPG dpg = null;

        public DPGInstrument(iDPG m)
            : base(m)
        {
            this.dpg = m;
            this.Text = "DPG";
            this.dpg.OnLoadingProgressChanged += dpg_OnLoadingProgressChanged;
            this.FormClosed += (sender, e) => this.dpg.OnLoadingProgressChanged -= dpg_OnLoadingProgressChanged;
        }

        private void dpg_OnLoadingProgressChanged(iDPG sender, float percent)
        {
            LoadingProgressChanged(percent);
        }

        protected override string GetServicePackVersion(string fileName)
        {
            return iDPG.GetServicePackVersion(fileName);
        }

        /// <summary>
        /// Reset into the bootloader, handshake, erase, write, then run the application.
        /// </summary>
        protected override bool LoadServicePack(string fileName)
        {
            return dpg.LSDReset() && dpg.LSDHandshake() && dpg.LSDEraseChip() && dpg.LSDLoadFirmware(fileName) && dpg.LSDRunApp();
        }
    }
}
