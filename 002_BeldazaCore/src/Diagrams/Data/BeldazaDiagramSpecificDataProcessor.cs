/*
 * Base for the scatter and time diagram processors. Initialize checks that the raster reader,
 * update definition and structure are set, hands the reader to the catchment average calculator
 * and the point extractor, then calls the subclass's DoPrepare. Calculator setup is a separate
 * call: InitializeCalculators fills the list that Calculators exposes from the average calculator.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Raster.Average;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    abstract class BeldazaDiagramSpecificDataProcessor
    {
        public IBeldazaDiagramUpdateDefinition DiagramUpdateDefinition { get; set; }
        internal IBeldazaRasterReader RasterReader { get; set; }
        public IBeldazaStructure Structure { get; set; }
        /// <summary>
        /// Exposes the list held by the catchment average calculator.
        /// </summary>
        public List<IBeldazaAverageRainCalculatorAssistant> Calculators { get { return m_catchmentAverageCalculator.Calculators; } }

        internal const double RASTER_DATA_DENOMINATOR = 100;
        internal const double INTENSITY_DENOMINATOR = 60;

        protected readonly BeldazaBatchAverageRainCalculator m_catchmentAverageCalculator = new BeldazaBatchAverageRainCalculator();
        protected readonly BeldazaPointRainValueExtractor m_pointExtractor = new BeldazaPointRainValueExtractor();

        public void Initialize()
        {
            // Validation comes first, so Prepare never runs with a missing reader, definition or
            // structure.
            Validate();
            Prepare();
        }

        public void InitializeCalculators()
        {
            m_catchmentAverageCalculator.InitializeRainCalculators();
        }

        private void Validate()
        {
            if (RasterReader == null)
            {
                throw new InvalidOperationException("RasterReader is nothing");
            }
            if (DiagramUpdateDefinition == null)
            {
                throw new InvalidOperationException("DiagramUpdateDefinition is nothing");
            }
            if (Structure == null)
            {
                throw new InvalidOperationException("Structure is nothing");
            }
        }

        private void Prepare()
        {
            // The reader is assigned before DoPrepare, so any subclass preparation already sees it
            // on both raster processors.
            AssignReaderToRasterProcessors();
            DoPrepare();
        }

        private void AssignReaderToRasterProcessors()
        {
            m_catchmentAverageCalculator.RasterReader = RasterReader;
            m_pointExtractor.RasterReader = RasterReader;
        }

        protected abstract void DoPrepare();
        public abstract void ProcessRaster(IRaster raster, DateTime timestamp);
        public abstract void ProcessPointFileContent(IBeldazaRaingaugeFileContent fileContent);
        public abstract void Reset();
        public abstract void RemoveExpired(DateTime threshold);
    }
}
