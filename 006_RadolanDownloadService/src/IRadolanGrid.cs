/*
 * Exposes a timed radar raster whose cells can also be flagged as hail, error or clutter.
 */
using System;

namespace RadolanDownloadService
{
    public interface IRadolanGrid : IRasterData
    {
        DateTime Time { get; }   

        bool IsHail(int col, int row);

        bool IsError(int col, int row);

        bool IsClutter(int col, int row);
    }
}
