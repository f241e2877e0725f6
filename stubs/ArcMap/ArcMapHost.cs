// The host example (stand-in for ArcMap): ArcMap's part in starting and closing, apart from its window. ArcMap
// finds its plug-in classes in the component categories; here they are the classes of the plug-in assembly that
// carry a [Guid], found again by that GUID or their [ProgId].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    public static class ArcMapHost
    {
        /// <summary>The plug-in that is registered with this ArcMap: the extension's assembly beside the host.</summary>
        public const string PLUG_IN_FILE_NAME = "Beldaza.Extension.dll";

        public static string DefaultPlugInPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PLUG_IN_FILE_NAME); }
        }

        /// <summary>Creates the application for the window with that handle (one document with its map),
        /// registers the plug-in's classes, starts each extension and asks it to be enabled, opens a new
        /// document, shows each toolbar and creates each dockable window.</summary>
        public static AppRefClass Start(string plugInPath, int hWnd)
        {
            var application = new AppRefClass { hWnd = hWnd };
            foreach (var type in Assembly.LoadFrom(plugInPath).GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(GuidAttribute), false))
                {
                    application.Classes.Add(type);
                }
            }
            foreach (var type in ClassesOf<IExtension>(application))
            {
                var extension = (IExtension)Activator.CreateInstance(type);
                application.Extensions.Add(extension);
                object initializationData = application;
                extension.Startup(ref initializationData);
                var config = extension as IExtensionConfig;
                if (config != null) config.State = esriExtensionState.esriESEnabled;
            }
            var document = (MxDocumentClass)application.Document;
            document.RaiseNewDocument();
            foreach (var type in ClassesOf<IToolBarDef>(application))
            {
                ((CommandBarsClass)document.CommandBars).CreateToolbar(type.GUID.ToString("B"));
            }
            foreach (var type in ClassesOf<IDockableWindowDef>(application))
            {
                application.GetDockableWindow(new UIDClass { Value = type.GUID.ToString("B") });
            }
            return application;
        }

        /// <summary>Closes the document, unless a listener stops it (false), destroys the dockable windows and
        /// shuts the extensions down.</summary>
        public static bool Shutdown(AppRefClass application)
        {
            var document = (MxDocumentClass)application.Document;
            if (document.RaiseBeforeCloseDocument()) return false;
            document.RaiseCloseDocument();
            foreach (var window in application.DockableWindows) window.Definition.OnDestroy();
            foreach (var extension in application.Extensions) extension.Shutdown();
            return true;
        }

        private static IEnumerable<Type> ClassesOf<T>(AppRefClass application)
        {
            return application.Classes.Where(t => typeof(T).IsAssignableFrom(t)).ToList();
        }
    }
}
