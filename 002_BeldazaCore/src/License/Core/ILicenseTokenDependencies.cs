/*
 * Internal contract collecting module names and listing them back.
 */
using System.Collections.Generic;

namespace Beldaza.Core.License.Core
{
    internal interface ILicenseTokenDependencies
    {
        void AddConstitutingModuleName(string moduleName);

        IEnumerable<string> ConstitutingModuleNames { get; }
    }
}
