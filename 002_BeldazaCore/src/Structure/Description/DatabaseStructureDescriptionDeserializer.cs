using MelvoMex.Utils;


namespace Beldaza.Core.Structure.Description
{
    /// <summary>
    /// Class provides the functionality to deserialize a <see cref="BeldazaStructureDescription"/>.
    /// </summary>
    class DatabaseStructureDescriptionDeserializer : UsualXmlDeserializer<BeldazaStructureDescription>
    {
        /// <summary>
        /// Creates an <see cref="BeldazaStructureDescription"/> from a XML structure
        /// file (*.ssdef) or raises and exception in case of an error.
        /// This override is used in order to initialize some structures after the
        /// deserialization has been performed.
        /// </summary>
        /// <returns>An <see cref="BeldazaStructureDescription"/>.</returns>
        public override BeldazaStructureDescription Deserialize()
        {
            var description = base.Deserialize();
            // Initialize runs before the description is handed out, so callers always receive an
            // initialized object.
            description.Initialize();

            return description;
        }
    }
}
