namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Finds names not yet used in an element.
    /// </summary>
    public interface INewNameGenerationStrategy
    {
    }
}
