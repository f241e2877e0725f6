/*
 * Holds the catchment dataset and creates catchments with generated names. Setup builds the
 * dataset and connects the unique-name generator to it. After that, CreateCatchment creates a row,
 * asks the generator for a name from a base and assigns it as the catchment's ID.
 */
using MelvoMex.Dataset.DataDomain;
using FenteLio;
using MelvoMex.Utils;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;

namespace Beldaza.Core.Model.Catchments
{
    public class BeldazaCatchmentDataDomain : SingleDatasetDataDomain<IBeldazaCatchment>
    {
        private static readonly string DEFAULT_CATCHMENT_NAME_BASE = Properties.Resources.DEFAULT_CATCHMENT_NAME_BASE;
        protected override void CreateEssentialComponents()
        {
            // The base call must run first because the dataset is built from the Structure it
            // prepares.
            base.CreateEssentialComponents();
            Dataset = new BeldazaCatchmentDataset(Structure);
            // Connects the name generator to this dataset, so new names are generated against the
            // dataset they will be added to.
            UniqueNamesConstructor.Dataset = Dataset;
        }

        public IBeldazaCatchment CreateCatchment(string nameBase)
        {
            IBeldazaCatchment catchment = Dataset.CreateNewItem();
            // A null base falls back to the resource default. An empty string is passed on
            // unchanged.
            string name = UniqueNamesConstructor.GenerateNewUniqueIdForDynamicPrefix(nameBase ?? DEFAULT_CATCHMENT_NAME_BASE);
            catchment.AssignId(name);
            return catchment;
        }
    }
}
