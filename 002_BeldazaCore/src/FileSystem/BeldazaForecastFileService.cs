namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// This is a baseclass for all file services for forecast files.
    /// </summary>
    public abstract class BeldazaForecastFileService : BeldazaSingleDirectoryFileService
    {
        /// <summary>
        /// Creates a new instance of this service.
        /// </summary>
        protected BeldazaForecastFileService()
        {
            // Must be assigned before DirectoryPath is set, because that setter writes to
            // FileEnumerator.
            FileEnumerator = new FileEnumeration.BeldazaRootFileEnumerator();
        }
    }
}
