/*
 * Derives the target name for a changed raster file as its file name with a .txt extension.
 */
using System.IO;
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;

namespace Beldaza.Core.FileSystem.Raster
{
    public class BeldazaRasterFileChangeEventProcessor : BeldazaFileChangeEventProcessor
    {
        private const string ESRI_GIS_FILE_EXTENSION = ".txt";

        /// <summary>
        /// Example: a path ending in grid.asc gives grid.txt, and the directory part is dropped.
        /// </summary>
        protected override string GetTargetFileName(IBeldazaFileName fileName)
        {
            return Path.ChangeExtension(Path.GetFileName(fileName.FilePath), ESRI_GIS_FILE_EXTENSION);
        }
    }
}
