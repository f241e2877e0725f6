using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using Beldaza.Core.Framework;
using MelvoMex;

namespace Beldaza.Extension.Prototypes
{
    /// <summary>
    /// Summary description for BeldazaToolbar.
    /// </summary>
    /// <example>
    /// If you want to see the ArcGIS.Desktop version of a BeldazaToolbar, please 
    /// try on an instance of an ArcGISToolbar, as follows:
    /// 
    /// using ESRI.ArcGIS.Framework;
    /// using ESRI.ArcGIS.ArcMapUI;
    /// 
    /// Type commandBarType = typeof(ArcGISToolbarClass);
    /// ICommandBar commandBar = Activator.CreateInstance(commandBarType) as ICommandBar;
    /// commandBar.Create(ArcMap.Application, null, null);
    /// 
    /// commandBar.Add((ICommandItem)BeldazaApplicationContext.Current["ArcGIS.SelectFeatures"]);
    /// commandBar.Add((ICommandItem)BeldazaApplicationContext.Current["ArcGIS.ZoomIn"]);
    /// commandBar.Add((ICommandItem)BeldazaApplicationContext.Current["ArcGIS.GoToCommand"]);
    /// commandBar.Visible = true;
    /// 
    /// </example>
    /// 
    public abstract class BeldazaToolbar : BaseToolbar
    {
        /// <summary>
        /// Returns ApplicationName, a space, and the trimmed name, so " Edit " becomes
        /// ApplicationName + " Edit". The base class gives the toolbar its caption.
        /// </summary>
        protected string MakeFullToolbarCaption(string personalName)
        {
            return BeldazaApplicationDescription.ApplicationName + " " + personalName.Trim();
        }

        #region COM Registration Function(s)
        /// <summary>
        /// Toolbars register only in the command bar category, not in the command categories used
        /// by buttons and tools.
        /// </summary>
        [ComRegisterFunction]
        [ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGisCategoryRegistration(registerType);
        }

        [ComUnregisterFunction]
        [ComVisible(false)]
        static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGisCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGisCategoryRegistration(Type registerType)
        {
            // Same key format as the commands: the concrete toolbar's GUID in braces under CLSID.
            MxCommandBars.Register(string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID));
        }

        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGisCategoryUnregistration(Type registerType)
        {
            MxCommandBars.Unregister(string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID));
        }
        #endregion
        #endregion
    }
}
