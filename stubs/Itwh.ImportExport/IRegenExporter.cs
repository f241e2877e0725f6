// Stand-in for the outside library Itwh.ImportExport (not to be had here): the exporter interface
// that 002_BeldazaCore's rain series export calls.
namespace Itwh.ImportExport
{
    /// <summary>
    /// Writes the rain series that the exporter was created with.
    /// </summary>
    public interface IRegenExporter
    {
        /// <summary>
        /// Throws ItwhImportExportCoreException when the series can't be written.
        /// </summary>
        void WriteFile();
    }
}
