/*
 * Ties a data domain to one row-provider dataset. The id repository starts as the partial-dataset
 * kind. Load switches it to the complete-dataset kind and then loads the rows. Save passes
 * straight through to the dataset.
 */
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;

namespace MelvoMex.Dataset.DataDomain
{
    public abstract class SingleDatasetDataDomain<T> : ParameterDataDomain where T : ISmartRowProvider, IRenamable
    {
        protected SingleDatasetDataDomain()
        {
            UniqueNamesConstructor = new PartialDatasetBasedUniqueItemIdRepository<T>();
        }

        public ISmartUniqueIdRowProviderDataset<T> Dataset { get; protected set; }

        protected UniqueItemIdRepository<T> UniqueNamesConstructor { get; private set; }

        public override void Load()
        {
            // After a full load, the partial-dataset repository assigned in the constructor is no
            // longer used for name checks.
            UniqueNamesConstructor = new CompleteDatasetBasedUniqueItemIdRepository<T>();
            Dataset.LoadData();
        }

        public override void Save()
        {
            Dataset.SaveData();
        }
    }
}
