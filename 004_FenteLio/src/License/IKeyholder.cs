namespace FenteLio.License
{
    /// <summary>
    /// Holds a key and hands it on to whoever needs it.
    /// </summary>
    public interface IKeyholder
    {
        void ApplyKey(IKeyConcerned keyConcerned);
    }
}
