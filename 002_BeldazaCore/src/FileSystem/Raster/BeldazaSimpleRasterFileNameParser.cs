namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Details raster file YYYY_MM_DD_hh_mm.ext
    /// </summary>
    public class BeldazaSimpleRasterFileNameParser : BeldazaRasterFileNameParser
    {
        
    }
}
