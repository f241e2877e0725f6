/*
 * Describes one rain series that can be exported: a catchment or a point sensor, with its station,
 * location and available period. It orders and labels the entries listed in the export dialog's
 * combo box.
 */
using System;
using ESRI.ArcGIS.Geometry;
using FenteLio;

namespace Beldaza.Core.Export
{
    internal class ExportableRaindataSource : IComparable<ExportableRaindataSource>
    {

        public BeldazaDiagramValueSource SourceType { get; set; }

        public string SensorId { get; set; }

        public string Station { get; set; }

        public IPoint Location { get; set; }

        public DateTime Begin { get; set; }

        public DateTime End { get; set; }

        /// <summary>
        /// Catchment sources sort before all others; within one source type, sensors sort by id.
        /// </summary>
        public int CompareTo(ExportableRaindataSource other)
        {
            if(other.SourceType==SourceType)
            {
                // Ids of the same source type are compared with invariant culture rules.
                return string.Compare(SensorId, other.SensorId, StringComparison.InvariantCulture);
            }

            return SourceType == BeldazaDiagramValueSource.Catchment ? -1 : 1;
        }

        public string DisplayName
        {
            get
            {
                // The label is the localized catchment or point sensor text, a space and the
                // sensor id.
                return ( SourceType==BeldazaDiagramValueSource.Catchment? Properties.Resources.CATCHMENT: Properties.Resources.POINT_SENSOR) + " " + SensorId;
            }
        }
    }
}
