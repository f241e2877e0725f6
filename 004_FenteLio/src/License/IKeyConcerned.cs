namespace FenteLio.License
{
    /// <summary>
    /// Takes a key that a keyholder hands on.
    /// </summary>
    public interface IKeyConcerned
    {
        void ApplyKey(string key);
    }
}
