/*
 * Writes scatter points into the ScatterDiagramValues table of Structure and also keeps derived
 * rows there: a regression line per diagram and five fixed reference curves. InsertDiagramPoints
 * turns each point into one row keyed by DiagramId. CreateRegressionSeries groups a batch by
 * diagram, fits it, deletes that diagram's previous regression rows and inserts new ones.
 * RemoveExpired, ResetValues and RemoveRegression delete rows by filter. Structure and
 * DiagramUpdateDefinition must be set before any of these methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using Beldaza.Core.Model.ScatterDiagram;
using Beldaza.Core.Properties;
using FenteLio;
using MelvoMex.Dataset;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
    internal class BeldazaPointDiagramValuesWriter
    {

        /// <summary>
        /// Keyed by diagram ID; each entry is replaced every time that diagram is refitted, so it
        /// holds only the latest line.
        /// </summary>
        private Dictionary<string, BeldazaScatterDiagramHelperSeries> regression_series =
            new Dictionary<string, BeldazaScatterDiagramHelperSeries>();

        public IBeldazaStructure Structure { get; set; }
        public IBeldazaDiagramUpdateDefinition DiagramUpdateDefinition { get; set; }

        public void InsertDiagramPoints(IEnumerable<IBeldazaScatterDiagramPoint> pointDiagramPoints)
        {
            IDatabaseElement tbl = Structure["ScatterDiagramValues"];

            // The using block disposes the insert cursor after the last row, even if SetRowValue
            // or InsertRow throws part way through.
            using (var cursor = SmartRowCursor.MakeInsertCursor(tbl.EsriTable, true))
                foreach (IBeldazaScatterDiagramPoint point in pointDiagramPoints)
                {
                    // A fresh row buffer is made for each point, and the four fields below are the
                    // only ones set on it.
                    var rowBuffer = GdbUtils.CreateRowBuffer(tbl.EsriTable);
                    tbl.SetRowValue(rowBuffer, "DiagramId", point.DiagramId);
                    tbl.SetRowValue(rowBuffer, "Timestamp", point.Timestamp);
                    tbl.SetRowValue(rowBuffer, "XQuantity", point.X);
                    tbl.SetRowValue(rowBuffer, "YQuantity", point.Y);
                    cursor.InsertRow(rowBuffer);
                }
        }

        /// <summary>
        /// Only the points passed in are fitted, so each line reflects a single batch, not every
        /// row stored for the diagram.
        /// </summary>
        public void CreateRegressionSeries(IEnumerable<IBeldazaScatterDiagramPoint> pointDiagramPoints)
        {
            var dataByDiagramId = new Dictionary<string, List<double[]>>();
            // Group data for every diagram
            foreach (var point in pointDiagramPoints)
            {
                if (!dataByDiagramId.ContainsKey(point.DiagramId))
                {
                    dataByDiagramId[point.DiagramId] = new List<double[]>();
                }
                // Stored as {Y, X}: index 0 is the point's Y and index 1 its X, which is the
                // layout CalculateRegression and GetCoeff read.
                dataByDiagramId[point.DiagramId].Add(new double[] { point.Y, point.X });
            }

            // Any exception inside the loop is caught and discarded, so diagrams after the failing
            // one are not processed and no error reaches the caller.
            try
            {
                for (int i = 0; i < DiagramUpdateDefinition.ValidDiagrams.Count; i++)
                {
                    IBeldazaDiagram diagram = DiagramUpdateDefinition.ValidDiagrams[i];
                    // Diagrams with no point in this batch keep their existing regression rows and
                    // series name.
                    if (!dataByDiagramId.ContainsKey(diagram.ID)) continue;

                    IDataGraphT beldazaDiagram = diagram.EsriDiagram;
                    // The regression rows are written with this name as their DiagramId, which is
                    // how RemoveRegression finds them on the next refit.
                    regression_series[diagram.ID] = new BeldazaScatterDiagramHelperSeries("regression_" + beldazaDiagram.Name);
                    for (int j = 0; j < beldazaDiagram.SeriesCount; j++)
                    {
                        ISeriesProperties series = beldazaDiagram.get_SeriesProperties(j);
                        // Matches any series whose name starts with the resource text; the new
                        // name set below keeps that prefix, so the same series is found again on
                        // later calls.
                        if (series.Name.IndexOf(Resources.REF_SERIES_REGRESSION) == 0)
                        {
                            double a, b;
                            // With fewer than 15 rows the result is an empty array, so the old
                            // rows are deleted, nothing is inserted and the label shows 0 for both
                            // coefficients, as "(R = 0*Z^0)".
                            regression_series[diagram.ID].Data = CalculateRegression(dataByDiagramId[diagram.ID], out a, out b);

                            // The diagram's old regression rows are replaced by the new ones.
                            RemoveRegression(regression_series[diagram.ID].Name);
                            InsertDiagramPoints(regression_series[diagram.ID].GetPoints());

                            // Example: a = 200.004 and b = 1.996 round to 200 and 2, giving the
                            // suffix "(R = 200*Z^2)".
                            series.Name = string.Format("{0} (R = {1}*Z^{2})",
                                                   Resources.REF_SERIES_REGRESSION, Math.Round(a,2), Math.Round(b,2));

                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ordinary least-squares line of Y on raw X over rows whose X is not -9.9: a is the slope
        /// and b the intercept. Example: X 1, 2, 3 with Y 2, 4, 6 gives n = 3, sum_x = 6, sum_x2 =
        /// 14, sum_y = 12, sum_xy = 28, num = 6, so a = 2 and b = 0.
        /// </summary>
        private void GetCoeff(List<double[]> data, out double a, out double b)
        {
            //calculate A and B for faster way
            int n = 0;
            double sum_x = 0;
            double sum_x2 = 0;
            double sum_y = 0;
            double sum_xy = 0;

            for (int i = 0; i < data.Count; i++)
            {
                if (data[i][1] != -9.9)
                {
                    n += 1;
                    sum_x += data[i][1];
                    sum_y += data[i][0];
                    sum_xy += data[i][1] * data[i][0];
                    sum_x2 += data[i][1] * data[i][1];
                }
            }

            double num = ((n * sum_x2) - (sum_x * sum_x));
            // If every valid X is equal, or there is no valid row, the denominator is zero, and
            // both coefficients are set to 0 so no division by zero happens.
            if (num == 0)
            {
                a = b = 0;
                return;
            }
            a = (n * sum_xy - sum_x * sum_y) / ((n * sum_x2) - (sum_x * sum_x));
            b = ((sum_y / n) - (a * (sum_x / n)));
        }

        /// <summary>
        /// Fits 10·log10(Y) against X by least squares, then reports a = 10^(intercept/10) and b =
        /// slope. The returned two-row array is instead the straight line from GetCoeff, fitted on
        /// raw Y. Example: intercept 20 and slope 1.5 give a = 100 and b = 1.5.
        /// </summary>
        double[,] CalculateRegression(List<double[]> data, out double a, out double b)
        {
            a = 0;
            b = 0;

            // The 15-row minimum counts every row, including rows skipped below; below it the
            // method returns a 0×0 array with a and b left at 0.
            if (data.Count >= 15)
            {
                double sum_x = 0, sum_x2 = 0,
                       sum_y = 0, sum_xy = 0, sum_y2 = 0;
                double all_min_y = 999, all_max_y = -999, min_y = 999, max_y = -999;
                double n = 0;

                for (int i = 0; i < data.Count; i++)
                {
                    // Rows with X equal to -9.9 are left out of both the range and the fit. Rows
                    // with Y at or below zero still widen the X range but are left out of the fit,
                    // because log10 needs a positive argument.
                    if (data[i][1] == -9.9) continue;

                    // FIND MIN/MAX VALUE OF PDP
                    if (data[i][1] > all_max_y) all_max_y = data[i][1];
                    if (data[i][1] < all_min_y) all_min_y = data[i][1];

                    if (data[i][0] <= 0) continue;

                    if (data[i][1] > max_y) max_y = data[i][1];
                    if (data[i][1] < min_y) min_y = data[i][1];

                    double x = data[i][1];
                    // Example: Y = 100 becomes 20 here, and Y = 1 becomes 0.
                    double y = Math.Log10(data[i][0]) * 10.0; //;  Z

                    sum_x += x;
                    sum_y += y;
                    sum_x2 += Math.Pow(x, 2);
                    sum_y2 += Math.Pow(y, 2);
                    sum_xy += x * y;
                    n += 1;
                }

                double mean_x = sum_x / n;
                double mean_y = sum_y / n;
                // Sxx and Sxy are the centred sum of squares and the centred sum of
                // cross-products, so r below is the least-squares slope.
                double Sxx = sum_x2 - ((1.0 / n) * Math.Pow(sum_x, 2));
                double Sxy = sum_xy - ((1.0 / n) * sum_x * sum_y);
                // slope
                double r = Sxy / Sxx;
                // intercept
                double alfa = mean_y - r * mean_x;

                // Undoes the ×10 and log10 applied to Y, turning the intercept back into a
                // multiplier.
                a = Math.Pow(10, alfa / 10.0);
                b = r;

                double A, B;
                GetCoeff(data, out A, out B);

                // Two points, at X = all_min_y and X = all_max_y (extremes of X despite the
                // names), each with Y from the raw-Y line. Example: X from 0 to 40 with A = 2 and
                // B = 1 gives the rows {0, 1} and {40, 81}.
                return new double[,] { { all_min_y, all_min_y * A + B }, { all_max_y, all_max_y * A + B } };

            } return new double[0, 0];
        }
        public void RemoveRegression(string regressionId)
        {
            IDatabaseElement tbl = Structure["ScatterDiagramValues"];

            // Deletes every row whose DiagramId equals the given name, whatever its timestamp.
            var filter = GdbUtils.CreateQueryFilter(string.Empty,
                               QueryConstructor.FieldEquals("DiagramId", regressionId));
            GdbUtils.ClearTable(tbl.EsriTable, filter);
        }

        public void RemoveExpired(DateTime threshold)
        {
            IDatabaseElement tbl = Structure["ScatterDiagramValues"];

            // Applies to every diagram. Regression rows also carry DateTime.MinValue, so they are
            // deleted here and come back only when their diagram is next refitted.
            var filter = GdbUtils.CreateQueryFilter(string.Empty,
                               QueryConstructor.DateFieldIsOlderThanDate(tbl, "Timestamp", threshold));
            GdbUtils.ClearTable(tbl.EsriTable, filter);
        }

        public void ResetValues()
        {
            // Empties the whole table, helper and regression rows included, and writes nothing
            // back.
            IDatabaseElement tbl = Structure["ScatterDiagramValues"];
            GdbUtils.ClearTable(tbl.EsriTable);
        }

        public void CreateHelperSeries()
        {
            // These rows carry DateTime.MinValue timestamps, so they are removed by RemoveExpired
            // and by ResetValues like any other row, and written again after an expiry.
            InsertDiagramPoints(m_boundary.GetPoints());
            InsertDiagramPoints(m_drizzle.GetPoints());
            InsertDiagramPoints(m_drizzle_rain.GetPoints());
            InsertDiagramPoints(m_rain_mp.GetPoints());
            InsertDiagramPoints(m_rain_convective.GetPoints());
        }

        /// <summary>
        /// Each GetPoints call builds a fresh list. With the tables below: boundary 72 rows × 2
        /// curves = 144, drizzle 31, drizzle_rain 46, rain_mp 51, rain_convective 56, so 328 in
        /// all.
        /// </summary>
        public int GetTotalHelperSeriesPointCount()
        {
            return m_boundary.GetPoints().Count() +
                   m_drizzle.GetPoints().Count() +
                   m_drizzle_rain.GetPoints().Count() +
                   m_rain_mp.GetPoints().Count() +
                   m_rain_convective.GetPoints().Count();
        }

        #region Helper series

        /// <summary>
        /// Column 0 holds X, and columns 1 and 2 hold two Y curves over the same X. GetPoints emits
        /// column 1 forward and column 2 backward, so the points run from (-15, -27) to (56, 22)
        /// and then back to (-15, -27).
        /// </summary>
        private readonly BeldazaScatterDiagramHelperSeries m_boundary = new BeldazaScatterDiagramHelperSeries("boundary")
        {
            Data = new double[,]
                 {
                   {-15,	-27,	-27},
                   {-14,	-25.96,	-26.57},
                   {-13,	-24.92,	-26.13},
                   {-12,	-23.9,	-25.68},
                   {-11,	-22.89,	-25.23},
                   {-10,	-21.89,	-24.77},
                   {-9,	-20.9,	-24.3},
                   {-8,	-19.91,	-23.82},
                   {-7,	-18.94,	-23.34},
                   {-6,	-17.98,	-22.85},
                   {-5,	-17.03,	-22.35},
                   {-4,	-16.08,	-21.85},
                   {-3,	-15.15,	-21.33},
                   {-2,	-14.23,	-20.81},
                   {-1,	-13.32,	-20.29},
                   {0,-12.42,	-19.75},
                   {1,	-11.53,	-19.21},
                   {2,	-10.64,	-18.66},
                   {3,	-9.77,	-18.1},
                   {4,	-8.91,	-17.54},
                   {5,	-8.06,	-16.97},
                   {6,	-7.22,	-16.39},
                   {7,	-6.39,	-15.8},
                   {8,	-5.57,	-15.21},
                   {9,	-4.76,	-14.6},
                   {10,	-3.96,	-14},
                   {11,	-3.16,	-13.38},
                   {12,	-2.38,	-12.76},
                   {13,	-1.61,	-12.12},
                   {14,	-0.85,	-11.49},
                   {15,	-0.1,	-10.84},
                   {16,0.64,  -10.19},
                   {17,1.37,  -9.53},
                   {18,2.09,  -8.86},
                   {19,2.8,   -8.18},
                   {20,3.5,   -7.5},
                   {21,4.19,  -6.81},
                   {22,4.87,  -6.11},
                   {23,5.54,  -5.41},
                   {24,6.2,   -4.7},
                   {25,6.85,  -3.98},
                   {26,7.49,  -3.25},
                   {27,8.12,  -2.51},
                   {28,8.74,  -1.77},
                   {29,9.35,  -1.02},
                   {30,9.95,  -0.27},
                   {31,10.54, 0.5},
                   {32,11.12, 1.27},
                   {33,11.69, 2.05},
                   {34,12.25, 2.83},
                   {35,12.79, 3.63},
                   {36,13.33, 4.43},
                   {37,13.86, 5.24},
                   {38,14.38, 6.05},
                   {39,14.89, 6.88},
                   {40,15.39, 7.71},
                   {41,15.88, 8.54},
                   {42,16.36, 9.39},
                   {43,16.83, 10.24},
                   {44,17.28, 11.1},
                   {45,17.73, 11.97},
                   {46,18.17, 12.85},
                   {47,18.6,  13.73},
                   {48,19.02, 14.62},
                   {49,19.43, 15.51},
                   {50,19.82, 16.42},
                   {51,20.21, 17.33},
                   {52,20.59, 18.25},
                   {53,20.96, 19.18},
                   {54,21.31, 20.11},
                   {55,21.66, 21.05},
                   {56,22,    22}
                 }
        };

        /// <summary>
        /// Two columns, X and one Y curve, giving one point per row under the name drizzle.
        /// </summary>
        private readonly BeldazaScatterDiagramHelperSeries m_drizzle = new BeldazaScatterDiagramHelperSeries("drizzle")
        {
            Data = new double[,]
                 {
                   {-10,-22.17},
                   {-9, -21.35},
                   {-8, -20.52},
                   {-7, -19.69},
                   {-6, -18.87},
                   {-5, -18.04},
                   {-4, -17.21},
                   {-3, -16.39},
                   {-2, -15.56},
                   {-1, -14.73},
                   {0,-13.9},
                   {1, -13.08},
                   {2, -12.25},
                   {3, -11.42},
                   {4, -10.6},
                   {5, -9.77},
                   {6, -8.94},
                   {7, -8.12},
                   {8, -7.29},
                   {9, -6.46},
                   {10, -5.63},
                   {11, -4.81},
                   {12, -3.98},
                   {13, -3.15},
                   {14, -2.33},
                   {15, -1.5},
                   {16, -0.67},
                   {17, 0.15},
                   {18, 0.98},
                   {19, 1.81},
                   {20, 2.64}
                 }
        };

        /// <summary>
        /// Same two-column layout as m_drizzle: X in column 0 and one Y curve in column 1, 46 rows.
        /// </summary>
        private readonly BeldazaScatterDiagramHelperSeries m_drizzle_rain = new BeldazaScatterDiagramHelperSeries("drizzle_rain")
        {
            Data = new double[,]
                 {
                 {-10, -20.36},
                 {-9, -19.7},
                 {-8, -19.05},
                 {-7, -18.39},
                 {-6, -17.73},
                 {-5, -17.08},
                 {-4, -16.42},
                 {-3, -15.77},
                 {-2, -15.11},
                 {-1, -14.45},
                 {0,-13.8},
                 {1, -13.14},
                 {2, -12.49},
                 {3, -11.83},
                 {4, -11.17},
                 {5, -10.52},
                 {6, -9.86},
                 {7, -9.21},
                 {8, -8.55},
                 {9, -7.89},
                 {10, -7.24},
                 {11, -6.58},
                 {12, -5.93},
                 {13, -5.27},
                 {14, -4.61},
                 {15, -3.96},
                 {16, -3.3},
                 {17, -2.65},
                 {18, -1.99},
                 {19, -1.33},
                 {20, -0.68},
                 {21, -0.02},
                 {22, 0.63},
                 {23, 1.29},
                 {24, 1.95},
                 {25, 2.6},
                 {26, 3.26},
                 {27, 3.91},
                 {28, 4.57},
                 {29, 5.23},
                 {30, 5.88},
                 {31, 6.54},
                 {32, 7.19},
                 {33, 7.85},
                 {34, 8.51},
                 {35, 9.16}
                 }
        };

        /// <summary>
        /// Same two-column layout: X from 0 to 50 in column 0 and one Y curve in column 1.
        /// </summary>
        private readonly BeldazaScatterDiagramHelperSeries m_rain_mp = new BeldazaScatterDiagramHelperSeries("rain_mp")
        {
            Data = new double[,]
                 {
                {0,-14.39},
                {1,-13.76},
                {2,-13.14},
                {3,-12.51},
                {4,-11.89},
                {5,-11.26},
                {6,-10.64},
                {7,-10.01},
                {8,-9.39},
                {9,-8.76},
                {10,-8.14},
                {11,-7.51},
                {12,-6.89},
                {13,-6.26},
                {14,-5.64},
                {15,-5.01},
                {16,-4.39},
                {17,-3.76},
                {18,-3.14},
                {19,-2.51},
                {20,-1.89},
                {21,-1.26},
                {22,-0.64},
                {23,-0.01},
                {24,0.61},
                {25,1.24},
                {26,1.86},
                {27,2.49},
                {28,3.11},
                {29,3.74},
                {30,4.36},
                {31,4.99},
                {32,5.61},
                {33,6.24},
                {34,6.86},
                {35,7.49},
                {36,8.11},
                {37,8.74},
                {38,9.36},
                {39,9.99},
                {40,10.61},
                {41,11.24},
                {42,11.86},
                {43,12.49},
                {44,13.11},
                {45,13.74},
                {46,14.36},
                {47,14.99},
                {48,15.61},
                {49,16.24},
                {50,16.86}
                 }
        };



        /// <summary>
        /// Same two-column layout: X from 0 to 55 in column 0 and one Y curve in column 1.
        /// </summary>
        private readonly BeldazaScatterDiagramHelperSeries m_rain_convective = new BeldazaScatterDiagramHelperSeries("rain_convective")
        {
            Data = new double[,]
                 {
                 {0,-17.8},
                 {1,-17.09},
                 {2,-16.39},
                 {3,-15.68},
                 {4,-14.98},
                 {5,-14.27},
                 {6,-13.57},
                 {7,-12.86},
                 {8,-12.16},
                 {9,-11.45},
                 {10,-10.75},
                 {11,-10.04},
                 {12,-9.34},
                 {13,-8.63},
                 {14,-7.93},
                 {15,-7.22},
                 {16,-6.52},
                 {17,-5.81},
                 {18,-5.11},
                 {19,-4.4},
                 {20,-3.7},
                 {21,-2.99},
                 {22,-2.29},
                 {23,-1.58},
                 {24,-0.88},
                 {25,-0.17},
                 {26,0.53},
                 {27,1.24},
                 {28,1.94},
                 {29,2.65},
                 {30,3.35},
                 {31,4.06},
                 {32,4.76},
                 {33,5.47},
                 {34,6.17},
                 {35,6.88},
                 {36,7.58},
                 {37,8.29},
                 {38,8.99},
                 {39,9.7},
                 {40,10.4},
                 {41,11.11},
                 {42,11.81},
                 {43,12.52},
                 {44,13.22},
                 {45,13.93},
                 {46,14.63},
                 {47,15.34},
                 {48,16.04},
                 {49,16.75},
                 {50,17.45},
                 {51,18.16},
                 {52,18.86},
                 {53,19.57},
                 {54,20.27},
                 {55,20.98}
                 }
        };
        #endregion Helper series
    }

}
