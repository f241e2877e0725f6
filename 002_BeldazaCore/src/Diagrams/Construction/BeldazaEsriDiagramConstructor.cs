/*
 * Shared base for ESRI graph builders. It holds the Structure whose tables series read from, a
 * random generator used for series colours, and index constants for the graph's four axes and a
 * series' two data fields.
 */
using System;
using ESRI.ArcGIS.Carto;
using FenteLio;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs an ESRI diagram for an Beldaza diagram.
    /// </summary>
    internal abstract class BeldazaEsriDiagramConstructor : IBeldazaEsriDiagramConstructor
    {
        /// <summary>
        /// Sentinel meaning no axis was assigned; callers that receive it add no series.
        /// </summary>
        internal const int NO_AXIS_INDEX = -1;
        internal const int LEFT_AXIS_INDEX = 0;
        internal const int RIGHT_AXIS_INDEX = 1;
        internal const int BOTTOM_AXIS_INDEX = 2;
        internal const int TOP_AXIS_INDEX = 3;

        internal const int X_FIELD_INDEX = 0;
        internal const int Y_FIELD_INDEX = 1;

        public abstract IDataGraphT ConstructEsriDiagram(IBeldazaDiagramDefinition diagramDefinition);

        protected BeldazaEsriDiagramConstructor()
        {
            // The seed is the current millisecond, a value from 0 to 999, so colour sequences vary
            // from run to run.
            RandomGenerator = new Random(DateTime.Now.Millisecond);
        }

        protected Random RandomGenerator
        {
            get; private set;
        }

        public IBeldazaStructure Structure
        {
            get;
            set;
        }
    }
}
