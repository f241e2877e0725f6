/*
 * Manages the point sensor dataset and its related datasets. CreateEssentialComponents builds the
 * sensor dataset, points the unique-name generator at it, and adds a catchment association dataset
 * and a catchment dataset. CreatePointMeasurement and DeleteSelected both depend on the Dataset
 * and UniqueNamesConstructor set up there, so that setup has to run first.
 */
using System.Linq;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.DataDomain;
using Beldaza.Core.Properties;
using Beldaza.Core.Model.Catchments;
using Beldaza.Core.Model.PointMeasurementCatchment;

namespace Beldaza.Core.Model.PointSensors
{
    public class BeldazaPointSensorDataDomain : ParentDatasetDataDomain<IBeldazaPointSensor>
    #region Saving, Deleting
    {
        private static readonly string DEFAULT_NAME_BASE = Resources.DEFAULT_STATION_NAME_BASE;

        public ISmartDependentSpecificObjectDataset<IBeldazaPointMeasurementCatchment> CatchmentAssociationDataset { get; private set; }

        public ISmartUniqueIdRowProviderDataset<IBeldazaCatchment> CatchmentDataset { get; private set; }

        protected override void CreateEssentialComponents()
        {
            base.CreateEssentialComponents();
            Dataset = new BeldazaPointSensorDataset(Structure);
            // The name generator is given this dataset, so generated names are unique among its
            // items. This has to come after Dataset is assigned.
            UniqueNamesConstructor.Dataset = Dataset;
            CatchmentAssociationDataset = new BeldazaPointMeasurementCatchmentDataset(Structure);
            // Only the association dataset is registered with the base as a dependent. The
            // catchment dataset below is not.
            AddDependentDataset(CatchmentAssociationDataset);
            CatchmentDataset = new BeldazaCatchmentDataset(Structure);
        }

        public IBeldazaPointSensor CreatePointMeasurement()
        {
            IBeldazaPointSensor pointMeasurementControl = Dataset.CreateNewItem();

            // Builds the station name from the resource prefix plus a generated part that is
            // unique within Dataset.
            string stationName = UniqueNamesConstructor.GenerateNewUniqueIdForDynamicPrefix(DEFAULT_NAME_BASE);
            pointMeasurementControl.AssignId(stationName);

            return pointMeasurementControl;
        }

        public void DeleteSelected()
        {
            // Selected OIDs are captured into a set before Load runs. The filter below then checks
            // each item against that set.
            var oidsHash = new System.Collections.Generic.HashSet<int>(Dataset.GetSelectedOids());
            Load();
            // ToList snapshots the matches, so removing items from Dataset.Items does not change
            // the sequence being enumerated. With no selection, nothing is removed, but Save still
            // runs.
            foreach (var measurement in Dataset.Items.Where(m => oidsHash.Contains(m.Row.OID)).ToList())
            {
                Dataset.Items.Remove(measurement);
            }
            Save();
        }
    }
    #endregion
}
