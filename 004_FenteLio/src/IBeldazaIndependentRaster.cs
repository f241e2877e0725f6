/*
 * Declares a raster that is set from an ArcGIS dataset, accepts timed cell values and can nullify
 * its values.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio
{
    public interface IBeldazaIndependentRaster : IBeldazaRaster
    {
        void SetRaster(IRasterDataset2 dataset);
        void AppendRasterValue(int x, int y, double value, DateTime rasterTime);
        void NullifyValues();
    }
}
