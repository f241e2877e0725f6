/*
 * Computes an area-weighted average rain value for every catchment from one raster in a single
 * read pass. Calculate creates one assistant per catchment on first use and initializes each with
 * the raster. It then registers itself as the reader's target, so the reader calls
 * AppendRasterValue for each cell, and that method forwards the cell to every assistant. Finally
 * it collects each assistant's result into a new dictionary. CatchmentsOfInterest must be set
 * before the first Calculate, because the assistants are created only once and later changes to
 * the list are ignored.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation;
using Beldaza.Core.Raster.Cumulative;
using FenteLio;

namespace Beldaza.Core.Raster.Average
{
    /// <summary>
    /// Calculates all catchments at one time, providing efficient usage of
    /// CPU time and memory due to avoidance of additional read/write operations.
    /// </summary>
    public class BeldazaBatchAverageRainCalculator : IBeldazaRasterEdit
    {
        /// <summary>
        /// Keyed by catchment; the same assistant objects are also listed in Calculators.
        /// </summary>
        private Dictionary<IBeldazaCatchmentRoleInDiagram, BeldazaAverageRainCalculatorAssistant> m_averageRainCalculators;
        
        /// <summary>
        /// Stays null until InitializeRainCalculators has run.
        /// </summary>
        public List<IBeldazaAverageRainCalculatorAssistant> Calculators { get; private set; }

        public IBeldazaRasterReader RasterReader { get; set; }
        public IList<IBeldazaCatchmentRoleInDiagram> CatchmentsOfInterest { get; set; }

        public IDictionary<IBeldazaCatchmentRoleInDiagram, double> Calculate(IRaster raster)
        {
            InitializeRainCalculators();
            foreach (BeldazaAverageRainCalculatorAssistant calculator in m_averageRainCalculators.Values)
            {
                calculator.Initialize(raster);
            }

            IDictionary<IBeldazaCatchmentRoleInDiagram, double> aggregate = new Dictionary<IBeldazaCatchmentRoleInDiagram, double>();

            // Setting Target before ReadRaster routes every cell the reader delivers into
            // AppendRasterValue below.
            RasterReader.Target = this;
            // The animation timer's current time is passed as the raster time, and the assistants
            // do not use it.
            RasterReader.ReadRaster(raster, BeldazaAnimationTimer.Default.Now);

            foreach (KeyValuePair<IBeldazaCatchmentRoleInDiagram, BeldazaAverageRainCalculatorAssistant> aggregation in m_averageRainCalculators)
            {
                BeldazaAverageRainCalculatorAssistant calculator = aggregation.Value;
                // Each call returns a new dictionary, so results from earlier rasters are not
                // altered.
                aggregate[aggregation.Key] = calculator.AggregateCalculated();
            }
            return aggregate;
        }

        public void InitializeRainCalculators()
        {
            if (m_averageRainCalculators == null)//Initialize only once
            {
                Initialize();
            }
        }

        private void Initialize()
        {
            m_averageRainCalculators = new Dictionary<IBeldazaCatchmentRoleInDiagram, BeldazaAverageRainCalculatorAssistant>();
            Calculators = new List<IBeldazaAverageRainCalculatorAssistant>();

            // A default reader is created only if none was assigned before the first call.
            if (RasterReader == null)
            {
                RasterReader = new BeldazaRasterReader();
            }

            foreach (IBeldazaCatchmentRoleInDiagram catchment in CatchmentsOfInterest)
            {
                var calculator = new BeldazaAverageRainCalculatorAssistant
                                     {
                                         CatchmentShape = catchment.Shape
                                     };
                // Dictionary.Add throws on a catchment that appears twice in CatchmentsOfInterest.
                m_averageRainCalculators.Add(catchment, calculator);
                Calculators.Add(calculator);

            }
        }

        /// <summary>
        /// Called by the reader once per cell. Each assistant drops cells outside its own mask, so
        /// the work per cell grows with the number of catchments.
        /// </summary>
        public void AppendRasterValue(int x, int y, double value, DateTime rasterTime)
        {
            foreach (BeldazaAverageRainCalculatorAssistant assistant in m_averageRainCalculators.Values)
            {
                assistant.AppendRasterValue(x, y, value, rasterTime);
            }
        }
    }
}
