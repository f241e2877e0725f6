/*
 * Checks that the license protector refuses both a Prepare on a real file with a key and a
 * Validate of a module name. Each result is neither passed nor demo and carries OtherError, and
 * Prepare's error string begins with engine error 2048.
 */
using System.IO;
using Beldaza.LicenseProtector;
using Xunit;

namespace Beldaza.Tests.License
{
    public class SmartLicenseProtectorTests
    {
        [Fact]
        public void PrepareAndValidateAreRefusedByTheEngine()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "licence");
            var protector = new SmartLicenseProtector();

            var prepared = protector.Prepare(file, "read-key");
            var validated = protector.Validate("MainModule");

            // Both results go through the same three checks; only Prepare's error string is
            // checked for its prefix.
            foreach (var status in new[] { prepared, validated })
            {
                Assert.False(status.IsEntirelyPassed);
                Assert.False(status.IsDemo);
                Assert.Equal(SmartLicenseProtectorStatusCode.OtherError, status.Code);
            }
            Assert.StartsWith("Licence engine error 2048: ", prepared.ToErrorString());
            File.Delete(file);
        }
    }
}
