using Beldaza.Core.Properties;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs an ESRI diagram for Beldaza diagrams of type Scatter diagram ground vs raster diagram.
    /// </summary>
    internal class BeldazaScatterGroundVsRasterEsriDiagramConstructor : BeldazaScatterEsriDiagramConstructor
    {
        /// <summary>
        /// Only the axis titles differ from the base scatter diagram; no reference curves are
        /// added.
        /// </summary>
        protected override string AxisTitleX
        {
            get { return Resources.SCATTER_RAINFALL_DIAGRAM_X_NAME; }
        }

        protected override string AxisTitleY
        {
            get { return Resources.SCATTER_RAINFALL_DIAGRAM_Y_NAME; }
        }
    }
}
