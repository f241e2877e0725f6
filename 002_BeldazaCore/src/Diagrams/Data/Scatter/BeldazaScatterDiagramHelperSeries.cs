/*
 * Turns a fixed numeric table into scatter points, where column 0 is X and each later column is a
 * Y curve, and every point is named after the series and stamped DateTime.MinValue. GetPoints
 * walks columns 1 onward, emitting odd columns top to bottom and even columns bottom to top. A
 * null Data gives an empty list.
 */
using System.Collections.Generic;
using Beldaza.Core.Model.ScatterDiagram;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
    internal class BeldazaScatterDiagramHelperSeries
    {
        public string Name { get; private set; }
        public double[,] Data;

        public BeldazaScatterDiagramHelperSeries(string name)
        {
            Name = name;
        }

        public IEnumerable<IBeldazaScatterDiagramPoint> GetPoints()
        {
            var points = new List<IBeldazaScatterDiagramPoint>();

            if (Data == null) return points;

            for (int i = 1; i < Data.GetLength(1); i++)
            {

                FillPoints(i, ref points);
            }
            return points;
        }

        void FillPoints(int dimension, ref List<IBeldazaScatterDiagramPoint> points)
        {
            int length = Data.GetLength(0);

            for (int i = 0; i < length; i++)
            {
                // Example: for a table of 3 rows, column 1 visits rows 0, 1, 2 and column 2 visits
                // rows 2, 1, 0.
                int index = (dimension % 2 == 0) ? (length - i - 1) : i;

                points.Add(new BeldazaLightScatterDiagramPoint
                {
                    DiagramId = Name,
                    Timestamp = System.DateTime.MinValue,
                    X = Data[index, 0],
                    Y = Data[index, dimension]
                });
            }
        }
    }
}
