/*
 * Builds the ESRI scatter graph for disdrometer diagrams by adding five fixed reference curves and
 * one regression curve on top of the base scatter series and axes. All curves read the
 * ScatterDiagramValues table and are told apart by their DiagramId value. Each curve is a vertical
 * line series with circle markers and a pen that is dashed or solid. One custom colour is applied
 * to the line, the marker and the marker border.
 */
using System.Drawing;
using Beldaza.Core.Model;
using Beldaza.Core.Properties;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Utils;
using ESRI.ArcGIS.Carto;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs an ESRI diagram for Beldaza diagrams of type Scatter diagram disdrometer diagram.
    /// </summary>
    internal class BeldazaScatterDisdrometerEsriDiagramConstructor : BeldazaScatterEsriDiagramConstructor
    {
        protected override string AxisTitleX
        {
            get { return Resources.SCATTER_DISDROMETER_DIAGRAM_X_NAME; }
        }

        protected override string AxisTitleY
        {
            get { return Resources.SCATTER_DISDROMETER_DIAGRAM_Y_NAME; }
        }

        protected override void CreateReferenceSeries(IDataGraphT diagram)
        {
            // Each key such as "boundary" selects the table rows whose DiagramId equals it; if no
            // rows carry that key, the curve is added but has no points.
            AddReferenceSerie(diagram, "boundary", Resources.REF_SERIES_BOUNDARY, Color.Gray, dashed: true);
            AddReferenceSerie(diagram, "drizzle", Resources.REF_SERIES_DIZZLE, Color.FromArgb(55, 96, 146), dashed: true);
            AddReferenceSerie(diagram, "drizzle_rain", Resources.REF_SERIES_DIZZLE_RAIN, Color.FromArgb(79, 129, 189), dashed: true);
            AddReferenceSerie(diagram, "rain_mp", Resources.REF_SERIES_RAIN_MP, Color.FromArgb(192, 0, 0), dashed: false);
            AddReferenceSerie(diagram, "rain_convective", Resources.REF_SERIES_RAIN_CONVECTIVE, Color.FromArgb(55, 96, 146), dashed: false);

            // Regression rows are keyed per diagram, so a graph named "d1" selects DiagramId =
            // "regression_d1". This relies on the base having set diagram.Name before calling
            // CreateReferenceSeries.
            AddReferenceSerie(diagram, string.Format("regression_{0}", diagram.Name), Resources.REF_SERIES_REGRESSION, Color.Black, dashed: false);
        }

        private void AddReferenceSerie(IDataGraphT diagram, string name, string caption, Color color, bool dashed = false)
        {
            // The table is looked up by name in Structure once for each curve, so Structure must
            // be set.
            IDatabaseElement refSeriesTable = Structure["ScatterDiagramValues"];

            ISeriesProperties refSerie = diagram.AddSeries("line:vertical");
            refSerie.SourceData = refSeriesTable.EsriTable;
            refSerie.WhereClause = QueryConstructor.FieldEquals(refSeriesTable, "DiagramId", name);
            // Slots 0 and 1 are the X and Y fields, the same values as X_FIELD_INDEX and
            // Y_FIELD_INDEX in the base.
            refSerie.SetField(0, refSeriesTable.Fields.FindEsriName("XQuantity"));
            refSerie.SetField(1, refSeriesTable.Fields.FindEsriName("YQuantity"));
            // Dashed curves use the dash pen and all others the solid pen. Every curve has width
            // 2.
            refSerie.PenProperties.Style = (dashed) ? esriDataGraphTPenType.esriDGTPenDash : esriDataGraphTPenType.esriDGTPenSolid;
            refSerie.PenProperties.Width = 2;
            refSerie.Name = caption;

            ((ILineSeriesProperties)refSerie).SymbolProperties.Style = esriDataGraphTSymbolType.esriDGTSymCircle;
            ((ILineSeriesProperties)refSerie).SymbolProperties.BorderProperties.Visible = true;

            // Only the red, green and blue channels are passed on, so any alpha in color is
            // dropped. For example, Color.FromArgb(55, 96, 146) becomes CreateColor(55, 96, 146).
            int r = color.R;
            int g = color.G;
            int b = color.B;
            int rgb = GraphicalUtils.CreateColor(r, g, b).RGB;

            // The same RGB integer is set on the line and on the marker fill and border, so each
            // curve appears in a single colour.
            refSerie.ColorType = esriGraphColorType.esriGCTCustom;
            refSerie.CustomColor = rgb;
            ((ILineSeriesProperties)refSerie).SymbolProperties.BorderProperties.Color = rgb;
            ((ILineSeriesProperties)refSerie).SymbolProperties.Color = rgb;

        }
    }
}
