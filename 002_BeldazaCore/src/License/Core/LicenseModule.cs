/*
 * Pairs each license module type with the internal module name the protector uses, and stores the
 * pairs in a dictionary keyed by type.
 */
using System;
using System.Collections.Generic;
using FenteLio.License;

namespace Beldaza.Core.License.Core
{
    public class LicenseModule
    {
        public LicenseModule(LicenseModuleType moduleType, String internalModuleName)
        {
            ModuleType = moduleType;
            InternalModuleName = internalModuleName;

        }
        
        public  LicenseModuleType ModuleType { get; private set; }
        public String InternalModuleName { get; private set; }
    }

    public class LicenseModuleCollection
    {
        private readonly Dictionary<LicenseModuleType, LicenseModule> m_modules = new Dictionary<LicenseModuleType, LicenseModule>();
        
        public void Add(LicenseModule module)
        {
            // Dictionary.Add throws ArgumentException when a second module is added for the same
            // type.
            m_modules.Add(module.ModuleType, module);
        }

        public LicenseModule this[LicenseModuleType moduleType]
        {
            // Returns null for an unregistered type, which callers use as a "not handled" signal.
            get
            {
                LicenseModule module;
                m_modules.TryGetValue(moduleType, out module);
                return module;
            }
        }

    }
}
