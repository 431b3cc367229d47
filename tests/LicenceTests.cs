/*
 * Checks the static licence state of MacroimagerLicManager. A licensed flag that is forced on is
 * cleared by refreshing with the machine's own code, and a file holding no licence is refused.
 * Both tests share that static state.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace Capture.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void RefreshLicInfo_RefusesTheStoredCode()
        {
            // Forces the private static flag to true first, so the assertion shows that
            // RefreshLicInfo itself clears it.
            typeof(MacroimagerLicManager).GetField("m_bLicensed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);

            // The first call stores the evaluation code when none is stored, the second loads it.
            MacroimagerLicManager.RefreshLicInfo(MacroimagerLicManager.GetMachineCode());
            MacroimagerLicManager.RefreshLicInfo(MacroimagerLicManager.GetMachineCode());

            Assert.False(MacroimagerLicManager.IsLicensed());
            Assert.Equal("Unlicensed", MacroimagerLicManager.m_szLicType);
        }

        [Fact]
        public void LoadLic_FileWithoutLicence_ReturnsFalseAndStaysUnlicensed()
        {
            // GetTempFileName creates an empty file, which LoadLic must reject, leaving the
            // refresh unlicensed.
            string file = Path.GetTempFileName();
            try
            {
                Assert.False(MacroimagerLicManager.LoadLic(file));
                MacroimagerLicManager.RefreshLicInfo(MacroimagerLicManager.GetMachineCode());
                Assert.False(MacroimagerLicManager.IsLicensed());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
