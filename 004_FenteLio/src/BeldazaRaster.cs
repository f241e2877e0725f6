/*
 * Declares the raster contracts. A raster offers read access to cell values, its properties and an
 * initialization flag. An animator runs in an AnimationMode with a file service, and an editable
 * raster appends timed values per cell. An extent is given by column and row counts, a minimum
 * corner, cell sizes and a no-data value.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaRaster
    {
        bool IsNotInitialized { get; }
        IBeldazaRasterProperties RasterProperties { get; }
        /// <summary>
        /// Cells are addressed by integer x and y indexes.
        /// </summary>
        double GetRasterValue(int x, int y);
    }

    public interface IBeldazaRasterAnimator
    {
        AnimationMode AnimationMode { get; }
        IBeldazaApplication Application { get; }
        IBeldazaFileService FileService { get; }
        void StartAnimation();
        void StopAnimation();
    }

    public interface IBeldazaRasterEdit : IBeldazaRasterRead
    {
        /// <summary>
        /// Each appended value carries its own raster time, so one cell can take several timed
        /// values.
        /// </summary>
        void AppendRasterValue(int x, int y, double value, DateTime rasterTime);
    }
    
    public interface IBeldazaRasterExtent
    {
        int ColCount { get; set; }
        int RowCount { get; set; }
        double Xmin { get; set; }
        double Ymin { get; set; }
        double CellSizeX { get; set; }
        double CellSizeY { get; set; }
        /// <summary>
        /// Holds the double value that marks a cell as having no data.
        /// </summary>
        double NoData { get; set; }
    }
}
