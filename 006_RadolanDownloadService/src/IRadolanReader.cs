/*
 * Declares a reader that returns raw or decompressed cell values and a multiplier.
 */
namespace RadolanDownloadService
{
    internal interface IRadolanReader
    {
        void DoWork();

        int GetCell(int x, int y);

        float GetCell_Decompressed(int x, int y);

        double HoleMultiplikator();
    }
}
