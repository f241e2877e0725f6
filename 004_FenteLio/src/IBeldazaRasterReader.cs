using System;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio
{
    /// <summary>
    /// Reads the cells of a raster into its target, one value at a time.
    /// </summary>
    public interface IBeldazaRasterReader
    {
        IBeldazaRasterEdit Target { get; set; }

        /// <summary>
        /// Set to stop a reading that is under way.
        /// </summary>
        bool AbortReading { get; set; }
        void ReadRaster(IRaster raster, DateTime rasterTime);
    }
}
