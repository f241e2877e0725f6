namespace FenteLio
{
    /// <summary>
    /// Sums the rain rasters into one cumulated raster, with a progressor that shows the sum's
    /// span.
    /// </summary>
    public interface IBeldazaCumulativeRasterAnimatable : IBeldazaSingleFileSourceAnimatable, IBeldazaAnimatableWithProgressor
    {
    }
}
