namespace MelvoMex
{
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using ESRI.ArcGIS.esriSystem;

    /// <summary>	Responsible for initialization of ArcObjects libraries and for licensing ESRI products.	</summary>
    public class ArcObjectsInitializer
    {
        private IAoInitialize m_initializer;

        /// <summary>	Default constructor																		</summary>
        public ArcObjectsInitializer()
        {
            this.m_initializer = new AoInitializeClass();
        }

        /// <summary>	Initializes an available ArcGIS license															</summary>
        public void InitializeAvailableArcGisLicense()
        {
            this.BindToProduct();
        }

        [DebuggerStepThrough]
        private void BindToProduct()
        {
            // Binds to Engine or Desktop, whichever runtime is installed. This must happen before
            // other ArcObjects are created.
            ESRI.ArcGIS.RuntimeManager.BindLicense(ESRI.ArcGIS.ProductCode.EngineOrDesktop);
        }

        /// <summary>	Frees all licenses.																		</summary>
        public void FreeAllLicenses()
        {
            // Releases the COM reference held since construction; a second call passes null,
            // which the release helper ignores.
            MelvoMex.Utils.CommonUtils.ReleaseComObject(this.m_initializer);
            this.m_initializer = null;
        }
    }
}
