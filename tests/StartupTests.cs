/*
 * Checks the shipped option and language files through the XML readers, and checks that a missing
 * service address shows a box and returns false. Parallel runs are off because the tests share
 * static clients and open windows.
 */
using Dorvitec.Config;
using Dorvitec.Generic;
using Torvoza.Common;
using Torvoza.Eip;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorvitec.Tests
{
    public class StartupTests
    {
        [Fact]
        public void OptionsComeFromTheShippedFile()
        {
            Assert.Equal("0", new LocalBusiness().GetOptions("OnlyOnePosProcess"));
            Assert.Equal("", new LocalBusiness().GetOptions("NoSuchOption"));
        }

        [Fact]
        public void LanguageComesFromTheShippedFile()
        {
            Assert.Equal("错误", LanguageManager.GetLanguage("ApplicationStar", "Error"));
            Assert.Equal("", LanguageManager.GetLanguage("ApplicationStar", "NoSuchKey"));
        }

        [Fact]
        public void NoServiceAddressIsToldAndStopsTheStartup()
        {
            bool bSet = true;
            new FormRobot().On("MessageBoxForm", FormRobot.Close).Run(delegate ()
            {
                // Expects the test host's configuration to have no WebServiceUrl.
                bSet = BusinessControlComm.SetWebServiceUrl(VersionMode.POS);
            });
            Assert.False(bSet);
        }
    }
}
