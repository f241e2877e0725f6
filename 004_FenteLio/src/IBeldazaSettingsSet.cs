namespace FenteLio
{
    /// <summary>
    /// One group of settings; every settings group can take over the values of another of its
    /// kind.
    /// </summary>
    public interface IBeldazaSettingsSet
    {
        /// <summary>
        /// Copies the values of another group of the same kind into this one.
        /// </summary>
        void AssignFrom(IBeldazaSettingsSet other);
    }
}
