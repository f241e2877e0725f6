/*
 * Builds the Beldaza diagram for scatter ground vs raster definitions, checking that the
 * definition is set on top of the base checks.
 */
using System;
using Beldaza.Core.Model.ScatterDiagram.GroundVsRaster;
using FenteLio;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs a Beldaza diagram.
    /// </summary>
    public class BeldazaScatterGroundVsRasterDiagramConstructor : BeldazaDiagramConstructor
    {
        public IScatterGroundVsRasterDiagramDefinition DiagramDefinition { get; set; }

        protected override void Validate()
        {
            base.Validate();

            if ( DiagramDefinition == null )
            {
                throw new Exception("Diagram definition is null");
            }
        }

        protected override IBeldazaDiagram InstantiateDiagram()
        {
            // The definition attached here is the one CreateDiagram later hands to the ESRI
            // constructor through result.DiagramDefinition.
            return new BeldazaScatterGroundVsRasterDiagram { DiagramDefinition = DiagramDefinition };
        }
    }
}
