namespace XTerminal.Helper
{
    public class LanguagePackHelper
    {
        /// <summary>
        /// APC language ids, as sent by iAPC.SetLanguageSelectedID (255:W:OLANGINDEX:id).
        /// An APC language id is the number before the first '_' of its language file name; the
        /// same number is its bit in the ORESETLANGUE mask (iAPC.GetLanguageIdArray). The older
        /// form selects id 1 after every language load without asking the culture, so 1 is the
        /// default language, English, and Chinese is 0.
        /// </summary>
        public enum LanguageCategory
        {
            Chinese = 0,
            English = 1
        }
    }
}
