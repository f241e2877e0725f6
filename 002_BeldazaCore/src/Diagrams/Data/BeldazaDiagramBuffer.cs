/*
 * Buffers diagram data by passing incoming rain rasters and raingauge file contents to a
 * scatter-diagram processor and a time-diagram processor, each gated by a flag on the update
 * definition. Initialize must run first: it supplies a default raster reader when none was set,
 * requires the update definition and structure, hands all three to both processors, then clears
 * state and builds helper series. InitializeCalculators is a separate step that asks both
 * processors to set up their calculators and gathers them into one list. Point file content also
 * updates a per-sensor tracker of the latest timestamp seen, which the point uploader queries to
 * avoid rereading buffered values.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Diagrams.Data.Scatter;
using Beldaza.Core.Diagrams.Data.Time;
using Beldaza.Core.Raster.Cumulative;
using Beldaza.Core.Rain.Animatable;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    class BeldazaDiagramBuffer : IBeldazaDiagramBuffer
    {
        private readonly BeldazaScatterDiagramSpecificDataProcessor m_scatterDiagramDataProcessor = new BeldazaScatterDiagramSpecificDataProcessor();
        private readonly BeldazaTimeDiagramAggregatingDataProcessor m_timeDiagramDataProcessor = new BeldazaTimeDiagramAggregatingDataProcessor();
        /// <summary>
        /// Records, per ground sensor name, the last timestamp received from point files; Reset and
        /// Initialize clear it.
        /// </summary>
        private readonly BeldazaPointMeasurementsUpperBoundaryTracker m_upperPointMeasurementBoundaryTracker = new BeldazaPointMeasurementsUpperBoundaryTracker();

        public IBeldazaStructure Structure 
        { 
            get;
            set;
        }

        public IBeldazaDiagramUpdateDefinition DiagramUpdateDefinition
        {
            get;
            set;
        }

        /// <summary>
        /// Null until InitializeCalculators runs; that method replaces it with a new list on each
        /// call.
        /// </summary>
        public IList<IBeldazaAverageRainCalculatorAssistant> Calculators
        {
            get;
            private set;
        }

        internal IBeldazaRasterReader RasterReader { get; set; }

        public bool IsInitialized { get; set; }

        public void Initialize()
        {
            IsInitialized = true;

            // A default reader is created only when none was assigned beforehand, and whichever
            // reader results is shared by both processors.
            if (RasterReader == null)
            {
                RasterReader = new BeldazaRasterReader();
            }
            
            if (DiagramUpdateDefinition == null)
            {
                throw new InvalidOperationException("DiagramUpdateDefinition is nothing");
            }

            if (Structure == null)
            {
                throw new InvalidOperationException("Structure is nothing");
            }

            // Both processors receive the same structure, reader and update definition, then
            // validate and prepare themselves, so those properties must be set before this point.
            InitializeDiagramSpecificDataProcessor(m_scatterDiagramDataProcessor);
            InitializeDiagramSpecificDataProcessor(m_timeDiagramDataProcessor);

            // Reset clears both processors and the tracker before helper series are created for
            // the scatter processor.
            Reset();
            CreateHelperSeries();
            m_upperPointMeasurementBoundaryTracker.Reset();
        }

        public void InitializeCalculators()
        {
            m_scatterDiagramDataProcessor.InitializeCalculators();
            m_timeDiagramDataProcessor.InitializeCalculators();

            Calculators = new List<IBeldazaAverageRainCalculatorAssistant>();
            // Scatter calculators come before time calculators in the combined list.
            foreach (var c in m_scatterDiagramDataProcessor.Calculators)
            {
                Calculators.Add(c);
            }
            foreach (var c in m_timeDiagramDataProcessor.Calculators)
            {
                Calculators.Add(c);
            }
        }

        private void InitializeDiagramSpecificDataProcessor(BeldazaDiagramSpecificDataProcessor diagramDataProcessor)
        {
            diagramDataProcessor.Structure = Structure;
            diagramDataProcessor.RasterReader = RasterReader;
            diagramDataProcessor.DiagramUpdateDefinition = DiagramUpdateDefinition;
            diagramDataProcessor.Initialize();
        }

        public void ProcessRaster(IRaster raster, DateTime timestamp)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("Not initialized");
            }

            if (raster == null)
            {
                throw new ArgumentNullException("raster");
            }
            
            // Both flags can be true, in which case the same raster goes to both processors; with
            // neither set, the raster is ignored.
            if (DiagramUpdateDefinition.IsAnyScatterDiagram)
            {
                m_scatterDiagramDataProcessor.ProcessRaster(raster, timestamp);
            }
            if (DiagramUpdateDefinition.IsAnyTimeDiagram)
            {
                m_timeDiagramDataProcessor.ProcessRaster(raster, timestamp);
            }
        }

        public void ProcessPointFileContent(IBeldazaRaingaugeFileContent fileContent)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("Not initialized");
            }

            if (fileContent == null)
            {
                throw new ArgumentNullException("fileContent");
            }

            // The tracker is updated before processing and whatever diagram flags are set.
            m_upperPointMeasurementBoundaryTracker.SetUpperBoundariesForPointMeasurements(fileContent);

            if (DiagramUpdateDefinition.IsAnyScatterDiagram)
            {
                m_scatterDiagramDataProcessor.ProcessPointFileContent(fileContent);
            } 
            if (DiagramUpdateDefinition.IsAnyTimeDiagram)
            {
                m_timeDiagramDataProcessor.ProcessPointFileContent(fileContent);
            }
        }

        public IBeldazaUpperPointTimeSerieBoundary GetUpperBoundaryForPointData(IBeldazaPointSensorRoleInDiagram pointSensorRole)
        {
            // Returns null when no values for this sensor's name have been recorded since the last
            // reset.
            var sensor = pointSensorRole.Sensor;
            
            return m_upperPointMeasurementBoundaryTracker.GetUpperBoundaryForPointData(
                sensor.CreateGroundSensorName());
        }

        public void Reset()
        {
            m_timeDiagramDataProcessor.Reset();
            m_scatterDiagramDataProcessor.Reset();
            m_upperPointMeasurementBoundaryTracker.Reset();
        }

        /// <summary>
        /// Only the scatter processor creates helper series.
        /// </summary>
        public void CreateHelperSeries()
        {
            m_scatterDiagramDataProcessor.CreateHelperSeries();
        }

        /// <summary>
        /// Only the two processors drop data older than the threshold; the tracker keeps its
        /// boundaries.
        /// </summary>
        public void RemoveExpired(DateTime threshold)
        {
            m_timeDiagramDataProcessor.RemoveExpired(threshold);
            m_scatterDiagramDataProcessor.RemoveExpired(threshold);
        }
    }
}
