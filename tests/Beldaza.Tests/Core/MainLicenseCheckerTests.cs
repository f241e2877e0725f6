using Beldaza.Core.License;
using FenteLio.License;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// The extension's licence checker over the licence protector: the engine refuses, so every
    /// module is refused, and the token says why.
    /// </summary>
    public class MainLicenseCheckerTests
    {
        [Fact]
        public void EveryModuleIsRefusedWithTheEnginesReason()
        {
            var checker = new MainLicenseChecker();
            checker.Initialize();

            foreach (var module in new[] { LicenseModuleType.Core, LicenseModuleType.Cosmo, LicenseModuleType.FullClient })
            {
                using (ILicenseToken token = checker.RequestDisposableLicense(module))
                {
                    Assert.False(token.Allowed);
                    Assert.True(token.IsDemoMode);
                    Assert.Contains("refused", token.LicenseDescription);
                }
            }
            checker.TerminateAllLicenseSession();
        }
    }
}
