/*
 * Base for ESRI scatter graphs. It adds one square-marker scatter series over the
 * ScatterDiagramValues rows whose DiagramId equals the definition's name. It then sets the graph
 * title and name and labels the left and bottom axes with the subclass's titles. Last, it calls
 * CreateReferenceSeries so subclasses can add extra curves. Structure must be set beforehand.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A base class that constructs an ESRI diagrams for a Beldaza scatter diagram.
    /// </summary>
    internal abstract class BeldazaScatterEsriDiagramConstructor : BeldazaEsriDiagramConstructor
    {
        /// <summary>
        /// Supplied by each subclass; used as the bottom axis title.
        /// </summary>
        protected abstract string AxisTitleX
        {
            get;
        }

        protected abstract string AxisTitleY
        {
            get;
        }

        /// <summary>
        /// Per-build state that each ConstructEsriDiagram call overwrites, so one instance must not
        /// build two graphs at the same time.
        /// </summary>
        private IDataGraphT m_esriDiagram;
        private IScatterDiagramDefinition m_diagramDefinition;

        /// <summary>
        /// Constructs the ESRI diagram corresponding to the given diagram definition. The structure needs to be set.
        /// </summary>
        public override IDataGraphT ConstructEsriDiagram(IBeldazaDiagramDefinition diagramDefinition)
        {
            if (diagramDefinition == null)
            {
                throw new ArgumentNullException("diagramDefinition");
            }

            // A direct cast, so a definition that is not an IScatterDiagramDefinition fails with
            // InvalidCastException.
            return ConstructEsriDiagram((IScatterDiagramDefinition)diagramDefinition);
        }

        private IDataGraphT ConstructEsriDiagram(IScatterDiagramDefinition diagramDefinition)
        {
            m_diagramDefinition = diagramDefinition;

            m_esriDiagram = new DataGraphTClass();

            IDatabaseElement diagramValuesTable = Structure["ScatterDiagramValues"];

            ISeriesProperties series = m_esriDiagram.AddSeries("scatter_plot");
            series.SourceData = diagramValuesTable.EsriTable;
            // The definition's Name acts as the key into the DiagramId column, selecting only this
            // diagram's points.
            series.WhereClause = QueryConstructor.FieldEquals(diagramValuesTable, "DiagramId", m_diagramDefinition.Name);
            series.SetField(0, diagramValuesTable.Fields.FindEsriName("XQuantity"));
            series.SetField(1, diagramValuesTable.Fields.FindEsriName("YQuantity"));
            // The measured points are kept out of the legend.
            series.InLegend = false;

            ((IPointSeriesProperties)series).SymbolProperties.Style = esriDataGraphTSymbolType.esriDGTSymSquare;
            ((IPointSeriesProperties)series).SymbolProperties.BorderProperties.Style = esriDataGraphTPenType.esriDGTPenSolid;

            m_esriDiagram.GeneralProperties.Title = m_diagramDefinition.Title;
            m_esriDiagram.Name = m_diagramDefinition.Name;

            // The Y title goes on the left axis and the X title on the bottom axis; the top and
            // right axes are left untouched.
            m_esriDiagram.get_AxisProperties(LEFT_AXIS_INDEX).Title = AxisTitleY;
            m_esriDiagram.get_AxisProperties(LEFT_AXIS_INDEX).Visible = true;

            m_esriDiagram.get_AxisProperties(BOTTOM_AXIS_INDEX).Title = AxisTitleX;
            m_esriDiagram.get_AxisProperties(BOTTOM_AXIS_INDEX).Visible = true;

            // Runs last, after Name is set, because the disdrometer subclass builds its regression
            // filter from diagram.Name.
            CreateReferenceSeries(m_esriDiagram);

            return m_esriDiagram;
        }

        /// <summary>
        /// Hook whose default adds nothing; the ground vs raster constructor does not override it.
        /// </summary>
        protected virtual void CreateReferenceSeries(IDataGraphT diagram)
        {
        }
    }
}
