/*
 * Gives read access to a raster's optional value at a column and row.
 */
namespace RadolanDownloadService
{
    public interface IRasterData
    {
        double? this[int col, int row] { get; }
    }
}
