namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Field types of the structure description (its FieldType attribute).
    /// </summary>
    public enum ElementFieldType
    {
        None,
        /// <summary>
        /// Stored as a small integer.
        /// </summary>
        Boolean,
        Short,
        Long,
        Double,
        Date,
        String,
        Blob
    }
}
