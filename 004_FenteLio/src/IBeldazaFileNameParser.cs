/*
 * Declares a parser that turns a file path into an IBeldazaFileName, reads optional validity begin
 * and end times from a path, and lists search patterns. The nullable results allow a path to yield
 * no time.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio
{
    public interface IBeldazaFileNameParser
    {
        IBeldazaFileName GetFileName(string filePath);
        System.Nullable<System.DateTime> GetFileValidityBegin(string filePath);
        System.Nullable<System.DateTime> GetFileValidityEnd(string filePath);
        System.Collections.Generic.IEnumerable<string> FileSearchPatterns { get; } 
    }
}
