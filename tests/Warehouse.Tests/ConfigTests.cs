/*
 * Checks how Config reads and writes key=value lines, using temporary files. Each test creates its
 * own file and deletes it at the end.
 */
using System.IO;
using BXMobileLMSConfigService;
using Xunit;

namespace Warehouse.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void IniKeepsTheFirstMatchAndSkipsValuesHoldingAnEqualsSign()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "HKEY_CURRENT_USER:Database=first", "HKEY_CURRENT_USER:Database=second", "HKEY_CURRENT_USER:ServerUrl=http://a/?x=1" });

            Assert.Equal("first", Config.ReadValueFromIni(path, "HKEY_CURRENT_USER:Database", "none"));
            // The URL value holds a second '=', so the line is skipped and the default comes back.
            Assert.Equal("none", Config.ReadValueFromIni(path, "HKEY_CURRENT_USER:ServerUrl", "none"));
            Assert.Equal("none", Config.ReadValueFromIni(path + ".missing", "HKEY_CURRENT_USER:Database", "none"));
            File.Delete(path);
        }

        [Fact]
        public void IniWriteDropsEveryLineOfTheKeyAndAppendsTheNewPair()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "A=1", "B=2", "A=3=4" });

            Config.WriteValueToIni(path, "A", "5");

            // Both A lines are removed, including the one with two '=' signs. B keeps its place
            // and the new pair is added at the end.
            Assert.Equal(new[] { "B=2", "A=5" }, File.ReadAllLines(path));
            Assert.Equal("5", Config.ReadValueFromIni(path, "A", "none"));
            File.Delete(path);
        }
    }
}
