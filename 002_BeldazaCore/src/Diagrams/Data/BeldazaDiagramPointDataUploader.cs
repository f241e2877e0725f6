/*
 * Reads a raingauge file and passes its content to the diagram buffer, but only when the update
 * definition includes a ground-measurement diagram and the content is not empty. The reader is
 * configured with the settings' source type and time zone, and each eligible sensor role gets one
 * filter that limits values to the animation window. For a sensor that already has buffered
 * values, its window starts one second after the latest recorded timestamp, so values already
 * buffered are not read again.
 */
using System;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    class BeldazaDiagramPointDataUploader : BeldazaDiagramDataUploader
    {
        protected override void DoUploadFile(IBeldazaFileName fileName)
        {
            if (!DiagramBuffer.DiagramUpdateDefinition.IsAnyGroundMeasurementsBasedDiagram)
            {
                return;
            }
            IBeldazaRaingaugeFileContent pointFileContent = ReadFileContent(fileName);
            if (pointFileContent.IsEmpty)
            {
                return;
            }
            DiagramBuffer.ProcessPointFileContent(pointFileContent);
        }

        private IBeldazaRaingaugeFileContent ReadFileContent(IBeldazaFileName fileName)
        {
            IBeldazaRaingaugeFileReader pointMeasurementsFileReader = BeldazaRaingaugeFileReaderFactory.Default.CreateFileReader(
                fileName.FilePath, 
                Settings.RaingaugeData.SourceType,
                Settings.RaingaugeData.TimeZone);
            // The animation's start and end bound every filter; only the start can move later for
            // a given sensor.
            DateTime globalStart = AnimatableDefinition.GetAnimatableStart();
            DateTime globalEnd = AnimatableDefinition.GetAnimatableEnd();
            // One filter is added per sensor role. Roles with no measurement type or a
            // remote sensor type get no filter.
            foreach(IBeldazaPointSensorRoleInDiagram singleRole in DiagramBuffer.DiagramUpdateDefinition.PointSensorRoles)
            {
                if(!singleRole.Sensor.MeasurementType.HasValue ||
                    singleRole.Sensor.SensorType == BeldazaPointSensorType.RemoteSensor)
                {
                    continue;
                }

                IBeldazaUpperPointTimeSerieBoundary upperBoundary = DiagramBuffer.GetUpperBoundaryForPointData(singleRole);

                var start = globalStart;
                if (upperBoundary != null)
                {
                    // Example: if the last buffered value was at 10:00:00, this filter begins at
                    // 10:00:01.
                    start = upperBoundary.MaxDate.AddSeconds(1);
                }

                pointMeasurementsFileReader.Filter.AddFilter(new BeldazaGroundMeasurementFilter(singleRole.Sensor.CreateGroundSensorName())
                {
                    Start = start,
                    End = globalEnd
                });
            }
            // The same file path used to create the reader is read with all filters added above.
            return pointMeasurementsFileReader.ReadValues(fileName.FilePath);
        }
    }
}
