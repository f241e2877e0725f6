using System;
using ESRI.ArcGIS.Framework;
using FenteLio;

namespace Beldaza.Core.Framework
{
    /// <summary>
    /// Provides default and singleton implementations for IBeldazaApplicationContext.
    /// </summary>
    public class BeldazaApplicationContextProvider
    {
        /// <summary>
        /// Holder for the process-wide context; the instance is created lazily on first read of
        /// CurrentContext.
        /// </summary>
        private sealed class SingletonAppContext
        {
            internal static IBeldazaApplicationContext Instance { get; set; }
        }

        public static IBeldazaApplicationContext CurrentContext
        {
            get
            {
                // The check is not locked, so two threads reading at the same moment may each
                // build a context, and the last one wins.
                if (SingletonAppContext.Instance == null)
                {
                    SingletonAppContext.Instance = new BeldazaApplicationContext(GetCurrentApplication());
                }

                return SingletonAppContext.Instance;
            }
        }

        /// <summary>
        /// Creates an AppRef object to reach the running host application; returns null if the
        /// object does not implement IApplication.
        /// </summary>
        public static IApplication GetCurrentApplication()
        {
            return new AppRefClass() as IApplication;
        }
    }
}
