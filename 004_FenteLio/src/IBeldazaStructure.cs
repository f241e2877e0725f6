using FenteLio.MelvoMex;

namespace FenteLio
{
    /// <summary>
    /// The project database: the database structure plus creating, opening and clearing the
    /// project's data.
    /// </summary>
    public interface IBeldazaStructure : IDatabaseStructure
    {
        /// <summary>
        /// Name of the raster dataset that holds the cumulated rain.
        /// </summary>
        string CummulatedRasterName { get; }

        /// <summary>
        /// Deploys a new project database.
        /// </summary>
        void Create(IBeldazaApplicationContext applicationContext);

        /// <summary>
        /// Opens an existing project database and attaches the elements.
        /// </summary>
        void Open(IBeldazaApplicationContext applicationContext);

        /// <summary>
        /// Empties the tables that animations fill.
        /// </summary>
        void ClearDynamicData();
    }
}
