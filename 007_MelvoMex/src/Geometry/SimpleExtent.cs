using System;
using System.Linq;
using MelvoMex.Utils;
using ESRI.ArcGIS.Geometry;

namespace MelvoMex.Geometry 
{
    /// <summary>
    /// A simple way to hold a bounding box.
    /// </summary>
    public class SimpleExtent
    {
        /// <summary>
        /// Starts inverted so the first added point becomes both Min and Max; until then Intersects
        /// is false for any extent.
        /// </summary>
        public SimpleExtent()
        {
            Min = new SimplePoint(double.MaxValue, double.MaxValue);
            Max = new SimplePoint(double.MinValue, double.MinValue);
        }

        public SimplePoint Min { get; private set; }
        public SimplePoint Max { get; private set; }

        /// <summary>
        /// This method is to be used for debugging purpose only
        /// <remarks>
        /// Extent becomes empty, so that the next added point defines it.
        /// </remarks>
        /// </summary>
        public void Reset()
        {
            Min.Y = Min.X = double.MaxValue;
            Max.Y = Max.X = double.MinValue;
        }
        
        /// <summary>
        /// This method is to be used only when necessary.
        /// <example>
        /// A correct call to the function results in the fact that
        /// Max.X is greater than Min.X, and Max.Y is greater than Min.Y.
        /// If the order is swapped, then the extent loses all its meaning.
        /// </example>
        /// </summary>
        /// <param name="xMin"></param>
        /// <param name="yMin"></param>
        /// <param name="xMax"></param>
        /// <param name="yMax"></param>
        public void Reset(double xMin, double yMin, double xMax, double yMax)
        {
            Min.X = xMin;
            Min.Y = yMin;
            Max.X = xMax;
            Max.Y = yMax;
        }

        /// <summary>
        /// Adds a point to the current extent,
        /// extending the extent to contain the provided point
        /// but no more than needed to do that.
        /// If the provided point is already inside the extent,
        /// then the extent is not changed.
        /// </summary>
        /// <param name="point"></param>
        public void AddPointToExtent(SimplePoint point)
        {
            // Each axis is updated independently; adding (1,2) then (3,0) gives Min (1,0), Max
            // (3,2).
            Max.X = Math.Max(Max.X, point.X);
            Max.Y = Math.Max(Max.Y, point.Y);
            Min.X = Math.Min(Min.X, point.X);
            Min.Y = Math.Min(Min.Y, point.Y);
        }

        /// <summary>
        /// Checks for intersection between current extent and the provided one.
        /// </summary>
        /// <param name="extent"></param>
        /// <returns></returns>
        public bool Intersects(SimpleExtent extent)
        {
            // http://gamedev.stackexchange.com/questions/586/what-is-the-fastest-way-to-work-out-2d-bounding-box-intersection/587#587
            return (Math.Min(Max.X, extent.Max.X) >= Math.Max(Min.X, extent.Min.X) &&
                    Math.Min(Max.Y, extent.Max.Y) >= Math.Max(Min.Y, extent.Min.Y));
        }

        /// <summary>
        /// An extent with no points added yields an envelope built from the inverted
        /// MaxValue/MinValue corners.
        /// </summary>
        public IEnvelope ToEsriEnvelope( ISpatialReference spatialReference )
        {
            return GeometryUtils.CreateEnvelope(Min.X, Min.Y, Max.X, Max.Y, spatialReference);
        }
    }
}
