/*
 * Declares a diagram buffer set up from a structure and an update definition. It takes rasters
 * with timestamps and rain gauge file content, gives upper boundaries for point sensors, removes
 * expired entries by a threshold time, and holds average rain calculator assistants.
 */
using System;
using System.Collections.Generic;

namespace FenteLio
{
    public interface IBeldazaDiagramBuffer
    {
        IBeldazaStructure Structure { get; set; }
        IBeldazaDiagramUpdateDefinition DiagramUpdateDefinition { get; set; }
        /// <summary>
        /// Has a public setter, so the flag can change without Initialize being called.
        /// </summary>
        bool IsInitialized { get; set; }
        void Initialize();
        void ProcessRaster(ESRI.ArcGIS.Geodatabase.IRaster raster, DateTime timestamp);
        void ProcessPointFileContent(IBeldazaRaingaugeFileContent fileContent);
        IBeldazaUpperPointTimeSerieBoundary GetUpperBoundaryForPointData(IBeldazaPointSensorRoleInDiagram pointSensorRole);
        void Reset();
        void CreateHelperSeries();
        void RemoveExpired(DateTime threshold);
        void InitializeCalculators();
        IList<IBeldazaAverageRainCalculatorAssistant> Calculators { get; }
    }
}
