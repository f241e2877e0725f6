/*
 * Gives every command class derived from it ArcMap component category registration. When the
 * assembly is registered for COM, RegisterFunction adds the concrete class to the ArcMap and
 * Controls command categories. Unregistration removes it again.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;

namespace Beldaza.Extension.Prototypes
{
    public abstract class BeldazaMxCommand : BeldazaMxCommandItem
    {
        #region COM Registration Function(s)

        [ComRegisterFunction, ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            ArcGisCategoryRegistration(registerType);
        }

        [ComUnregisterFunction, ComVisible(false)]
        static void UnregisterFunction(Type registerType)
        {
            ArcGisCategoryUnregistration(registerType);
        }

        static void ArcGisCategoryRegistration(Type registerType)
        {
            // For AboutCommand the key is
            // HKEY_CLASSES_ROOT\CLSID\{d797235d-67b8-4144-baea-e2afe2e26aff}. The tripled braces
            // produce the literal braces around the GUID.
            string registryKey = String.Format(
                "HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(registryKey);
            ControlsCommands.Register(registryKey);
        }

        static void ArcGisCategoryUnregistration(Type registerType)
        {
            string registryKey = String.Format(
                "HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(registryKey);
            ControlsCommands.Unregister(registryKey);
        }

        #endregion
    }
}
