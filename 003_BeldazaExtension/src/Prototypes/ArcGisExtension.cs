/*
 * Gives derived extension types COM registration hooks: registering or unregistering the type adds
 * or removes its CLSID key in the ArcMap and ArcCatalog extension categories.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;

namespace Beldaza.Extension.Prototypes
{
    /// <summary>
    /// Base class for all extension, constructed by the wizard
    /// </summary>
    public abstract class ArcGisExtension
    {
        [ComRegisterFunction]
        [ComVisible(false)]
        public static void RegisterFunction(Type t)
        {
            // Doubled braces emit literal braces, so the key ends in the GUID wrapped in braces,
            // as CLSID keys are.
            string regquery = String.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", t.GUID);

            MxExtension.Register(regquery);
            GxExtensions.Register(regquery);
        }

        [ComUnregisterFunction]
        [ComVisible(false)]
        public static void UnregisterFunction(Type t)
        {
            string regquery = String.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", t.GUID);

            MxExtension.Unregister(regquery);
            GxExtensions.Unregister(regquery);
        }
    }
}
