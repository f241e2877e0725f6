/*
 * Defines an ArcMap dockable window that hosts a container control for animation information.
 * ArcMap reads Caption, Name and ChildHWND to place the container in its dock frame, then calls
 * OnCreate with the application hook. OnCreate points the content switcher at the extension's
 * application and at the container, and UserData hands that switcher to callers. The switcher
 * stays unwired until OnCreate runs with an IMxApplication hook. The COM register and unregister
 * functions add and remove this class's CLSID key in the MxDockableWindows category.
 */
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using Beldaza.Core.Animation.GUI;
using Beldaza.Core.Framework;
using Beldaza.Extension.Properties;
using FenteLio;
using System;
using System.Runtime.InteropServices;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("09B4377A-C546-4eb3-A6F5-18AE39AAAF04")]
    [ProgId("Beldaza.Extension.Controls.BeldazaAnimationInfoDockable")]
    public sealed class BeldazaAnimationInfoDockable : IDockableWindowDef
    {
        public const string GUID = "09B4377A-C546-4eb3-A6F5-18AE39AAAF04";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaAnimationInfoDockable";

        /// <summary>
        /// Built with the object, so its handle can be supplied through ChildHWND before OnCreate
        /// has wired anything.
        /// </summary>
        private readonly BeldazaAnimationInfoControlContainer m_baseControl = new BeldazaAnimationInfoControlContainer();
        private readonly BeldazaAnimationInfoControlSwitcher m_contentSwitcher = new BeldazaAnimationInfoControlSwitcher();

        #region Методы IDockableWindowDef интерфейса

        public string Caption
        {
            get { return Resources.ANIMATION_INFO_DIALOG_CAPTION; }
        }

        public int ChildHWND
        {
            // The container's window handle, given as an int; ArcMap uses it to parent the control
            // inside the dock frame.
            get { return m_baseControl.Handle.ToInt32(); }
        }

        public string Name
        {
            // A fixed, non-localized identifier, unlike Caption, which comes from the resources.
            get { return "Beldaza.AnimationInfoDockable"; }
        }

        public void OnCreate(object hook)
        {
            // Any hook that is null or not an IMxApplication leaves the switcher without an
            // Application or container.
            if (hook == null || !(hook is IMxApplication)) return;
            var context = new BeldazaApplicationContext(hook as IApplication);
            var beldazaExtension = context.GetBeldazaExtension();
            m_contentSwitcher.Application = beldazaExtension.Application;
            m_contentSwitcher.ContainerControl = m_baseControl;
        }

        public void OnDestroy()
        {
            // Only the container is told; the switcher is left as it is.
            m_baseControl.OnDestroy();
        }

        public object UserData
        {
            // Callers that get this window reach the wired switcher through UserData.
            get { return m_contentSwitcher; }
        }

        #endregion Методы IDockableWindowDef интерфейса

        #region ArcGIS Component Category Registrar generated code

        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [ComRegisterFunction]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);
        }

        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [ComUnregisterFunction]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces print as literal braces, so the key becomes
            // HKEY_CLASSES_ROOT\CLSID\{guid} for this type's GUID.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Unregister(regKey);
        }

        #endregion ArcGIS Component Category Registrar generated code

    }
}
