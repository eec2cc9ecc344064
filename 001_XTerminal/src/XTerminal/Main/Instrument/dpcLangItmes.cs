using System.Globalization;
using System.Linq;

namespace XTerminal.Main.Instrument
{
    public class dpcLangItem
    {
        public int ID;
        public string Name;
    }

    /// <summary>
    /// The names of the language ids (Windows LCIDs) a DPC reports.
    /// </summary>
    public static class dpcLangItmes
    {
        public static dpcLangItem[] Itmes = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(culture => new dpcLangItem { ID = culture.LCID, Name = culture.EnglishName }).ToArray();
    }
}
