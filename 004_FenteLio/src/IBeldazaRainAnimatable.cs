namespace FenteLio
{
    /// <summary>
    /// Shows the rain rasters one after another, with a progressor that plays them.
    /// </summary>
    public interface IBeldazaRainAnimatable : IBeldazaSingleFileSourceAnimatable, IBeldazaAnimatableWithProgressor, IBeldazaVisuallyAnimatable
    {
    }
}
