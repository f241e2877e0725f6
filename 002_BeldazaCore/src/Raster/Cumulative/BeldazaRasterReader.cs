/*
 * Walks every block of a raster's first band with a cursor and passes each pixel value to Target,
 * with its position in the whole raster and the given timestamp. Setting AbortReading while
 * reading stops the walk after the current pixel. The flag is cleared both at the start and in the
 * finally block, so a leftover request cannot stop the next read.
 */
using System;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative
{
	public class BeldazaRasterReader : IBeldazaRasterReader
	{
        #region IBeldazaRasterReader Members
        public IBeldazaRasterEdit Target { get; set; }
        public bool AbortReading { get; set; }

        public void ReadRaster(IRaster raster, DateTime rasterTime)
        {
            AbortReading = false;
            // A null block size lets the cursor choose its own block size. Each Next call moves to
            // the following block.
            IRasterCursor rasterCursor = ((IRaster2)raster).CreateCursorEx(null);
            IPixelBlock3 pixelBlock = null;
            try
            {
                do
                {
                    pixelBlock = (IPixelBlock3)rasterCursor.PixelBlock;
                    int width = pixelBlock.Width;
                    int height = pixelBlock.Height;

                    // TopLeft is the block's top-left pixel position, so adding the in-block
                    // offsets gives the pixel's position in the whole raster.
                    int xTopLeft = Convert.ToInt32(rasterCursor.TopLeft.X);
                    int yTopLeft = Convert.ToInt32(rasterCursor.TopLeft.Y);
                    System.Array pixels = (System.Array)pixelBlock.get_PixelData(0);
                    for (int x = 0; x < width; x++)
                    {
                        for (int y = 0; y < height; y++)
                        {
                            var value = Convert.ToDouble(pixels.GetValue(x, y));
                            // A source value of -9999 is passed on as 0.
                            if (value == -9999) 
                            {
                                value = 0;
                            }
                            Target.AppendRasterValue(xTopLeft + x, yTopLeft + y, value, rasterTime);

                            // Returning here still runs the finally block, so the COM objects are
                            // released and the flag is reset.
                            if (AbortReading) return;
                        }
                    }

                } while (rasterCursor.Next());
            }
            finally
            {
                pixelBlock.ReleaseComObject();
                rasterCursor.ReleaseComObject();
                AbortReading = false;
            }
        }
        #endregion
    }
}
