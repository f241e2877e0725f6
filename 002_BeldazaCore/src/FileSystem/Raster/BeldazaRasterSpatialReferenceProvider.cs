using Beldaza.Core.Framework;

namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Provides the current spatial reference (.prj file) for raster files.
    /// </summary>
    static class BeldazaRasterSpatialReferenceProvider
    {
        private const string ESRI_PRJ_FILE_EXTENSION = ".prj";

        private static string currentSpatialReferencePath;

        static BeldazaRasterSpatialReferenceProvider()
        {
            // The path is read once per process, so a later change to the current spatial
            // reference is not seen.
            var appData = new BeldazaApplicationDataRepository();
            appData.Initialize();
            currentSpatialReferencePath = appData.GetCurrentSpatialReferencePath();
        }

        /// <summary>
        /// Copy prj spatial reference file
        /// </summary>
        /// <param name="rasterFileName">Grid file name</param>
        public static void ProvideSpatialReference(string rasterFileName)
        {
            // The .prj file is placed next to the grid with the same base name. For example, a.txt
            // gets a.prj.
            string spatialReferenceFilePath = System.IO.Path.ChangeExtension(rasterFileName, ESRI_PRJ_FILE_EXTENSION);
            MelvoMex.FileSystem.FileSystemContext.Default.CopyFile(currentSpatialReferencePath,
                                                              spatialReferenceFilePath);
        }
    }
}
