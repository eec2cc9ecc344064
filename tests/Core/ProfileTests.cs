/*
 * Writes values through one ini-backed Profile and reads them through a fresh instance, so the
 * values must have reached the file. A repeated key must be overwritten, and lookups must ignore
 * the case of section and key. An absent key must yield an empty string, and section names must
 * come back once each, in the order they were first written.
 */
using System.IO;
using XTerminal.Main.Instrument;
using Xunit;

namespace XTerminal.Tests.Core
{
    public class ProfileTests
    {
        [Fact]
        public void WritesAndReadsValuesThroughTheIniLibrary()
        {
            string file = Path.GetTempFileName();
            Profile profile = new Profile(file);
            profile.SetValue("Instrument", "Baudrate", "19200");
            profile.SetValue("Menu", "UpdateWizard", "true");
            profile.SetValue("Instrument", "Baudrate", "4800");

            Assert.Equal("4800", new Profile(file).GetValue("instrument", "BAUDRATE"));
            Assert.Equal("", profile.GetValue("Instrument", "Missing"));
            Assert.Equal(new[] { "Instrument", "Menu" }, profile.GetSectionNames());
        }
    }
}
