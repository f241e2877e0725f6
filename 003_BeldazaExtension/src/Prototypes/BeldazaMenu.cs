/*
 * Hooks COM registration so that each class derived from this abstract menu adds itself to the
 * ArcMap command bar category on register and removes itself on unregister.
 */
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using System;
using System.Runtime.InteropServices;

namespace Beldaza.Extension.Prototypes
{
    /// <summary>
    /// A menu class which was made to be shared by different commands
    /// </summary>
    public abstract class BeldazaMenu : BaseMenu
    {
        #region Com Registration Function(s)

        /// <summary>
        /// Runs when the assembly is registered for COM, once for each registered type, including
        /// derived menus.
        /// </summary>
        [ComRegisterFunction]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGisCategoryRegistration(registerType);
        }

        [ComUnregisterFunction]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGisCategoryUnregistration(registerType);
        }

        private static void ArcGisCategoryRegistration(Type registerType)
        {
            // Doubled braces are literal, so a GUID g gives the key HKEY_CLASSES_ROOT\CLSID\{g}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Register(regKey);
        }

        private static void ArcGisCategoryUnregistration(Type registerType)
        {
            // Builds the same key format as registration so that the same entry is removed.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Unregister(regKey);
        }

        #endregion Com Registration Function(s)
    }
}
