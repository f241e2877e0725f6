/*
 * Wires the point-measurement event processor and the point single-file uploader into the base
 * batch loop, keeping the base's empty calculator setup.
 */
using Beldaza.Core.FileSystem.PointMeasurement;

namespace Beldaza.Core.Diagrams.Data
{
    class BeldazaDiagramPointDataBatchUploader : BeldazaDiagramDataBatchUploader
    {
        public BeldazaDiagramPointDataBatchUploader()
        {
            EventProcessor = new BeldazaPointMeasurementFileChangeEventProcessor();
            SingleFileUploader = new BeldazaDiagramPointDataUploader();
        }
    }
}
