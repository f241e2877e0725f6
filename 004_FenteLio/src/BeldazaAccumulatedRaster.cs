/*
 * Declares the contracts for rasters built up from several inputs. IBeldazaAccumulatedRaster takes
 * an ArcGIS dataset with its file name and builds a histogram. IBeldazaAccumulatedRaster2 takes an
 * independent raster with a timestamp. The duration contract exposes the covered interval.
 */
using System;
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio
{
    public interface IBeldazaAccumulatedRaster : IBeldazaAccumulatedRasterDuration, IBeldazaRaster, IBeldazaRasterRead
    {
        void AddRaster(IRasterDataset2 dataset, IBeldazaFileName fileName);
        IDynamicResultHistogram CreateHistogram();
    }

     public interface IBeldazaAccumulatedRaster2
    {
        void AddRaster(IBeldazaIndependentRaster raster, DateTime timestamp);
    }

    public interface IBeldazaAccumulatedRasterDuration
    {
        IBeldazaInterval TotalInterval { get; }
    }
}
