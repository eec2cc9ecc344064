namespace XTerminal.Main.Instrument
{
    public class CDPInstrument : LSDInstrument
    {
        private iCDP cdp = null;

        public CDPInstrument(iCDP m)
            : base(m)
        {
            this.cdp = m;
            this.Text = "CDP";
            this.cdp.OnLoadingProgressChanged += cdp_OnLoadingProgressChanged;
            this.FormClosed += (sender, e) => this.cdp.OnLoadingProgressChanged -= cdp_OnLoadingProgressChanged;
        }

        private void cdp_OnLoadingProgressChanged(iCDP sender, float percent)
        {
            LoadingProgressChanged(percent);
        }

        protected override string GetServicePackVersion(string fileName)
        {
            return iCDP.GetServicePackVersion(fileName);
        }

        /// <summary>
        /// Reset into the bootloader, handshake, erase, write, then run the application.
        /// </summary>
        protected override bool LoadServicePack(string fileName)
        {
            return cdp.LSDReset() && cdp.LSDHandshake() && cdp.LSDEraseChip() && cdp.LSDLoadFirmware(fileName) && cdp.LSDRunApp();
        }
    }
}
