/*
 * Reduces a tracked point-measurement file to its bare file name, dropping the directory part, as
 * the target of a change event.
 */
using System.IO;
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    public class BeldazaPointMeasurementFileChangeEventProcessor : BeldazaFileChangeEventProcessor
    {
        protected override string GetTargetFileName(IBeldazaFileName fileName)
        {
            return Path.GetFileName(fileName.FilePath);
        }
    }
}
