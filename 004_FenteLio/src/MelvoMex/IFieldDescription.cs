namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A field as the structure description declares it.
    /// </summary>
    public interface IFieldDescription
    {
        string InternalName { get; }
        string DatabaseName { get; }
        string DatabaseAlias { get; }
        short Length { get; }
        ElementFieldType FieldType { get; }

        /// <summary>
        /// True for fields that exist already and are not created with the dataset.
        /// </summary>
        bool MustNotCreate { get; }

        /// <summary>
        /// Name of the coded value domain of the field, if any.
        /// </summary>
        string Domain { get; }
    }
}
