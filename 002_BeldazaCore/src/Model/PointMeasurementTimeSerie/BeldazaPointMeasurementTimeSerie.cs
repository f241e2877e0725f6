/*
 * Wraps rows of the PointSensorTimeSeries table, one timestamped quantity per point measurement,
 * and exposes them as a dataset dependent on point sensors. The item class reads MeasurementName,
 * Timestamp and Quantity from its row, with Timestamp and Quantity nullable. The dataset tells its
 * base class the table, that MeasurementName is the parent ID field, how to read that ID, and how
 * to change it on rename.
 */
using System;
using FenteLio;
using MelvoMex.Dataset;
using Beldaza.Core.Properties;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;

namespace Beldaza.Core.Model.PointMeasurementTimeSerie
{
    public class BeldazaPointMeasurementTimeSerie : SmartParameterBuffer, IBeldazaPointMeasurementTimeSerie
    {
        #region Constructors

        public BeldazaPointMeasurementTimeSerie(ISmartRow row)
            : base(row)
        {
        }

        #endregion

        #region Public properties

        public string PointMeasurementId
        {
            get { return Row.GetRowValue<string>("MeasurementName"); }
            set { SetRowValue("MeasurementName", value); }
        }

        public DateTime? Timestamp
        {
            // A null field yields null rather than a default DateTime.
            get { return Row.GetNullableRowValue<DateTime>("Timestamp"); }
            set { SetRowValue("Timestamp", value); }
        }

        public double? Quantity
        {
            get { return Row.GetNullableRowValue<double>("Quantity"); }
            set { SetRowValue("Quantity", value); }
        }
        #endregion Public properties
    }

    public class BeldazaPointMeasurementTimeSerieDataset : SimpleDependentSpecificObjectDataset<IBeldazaPointMeasurementTimeSerie, IBeldazaPointSensor>
    {
        #region Constructors

        public BeldazaPointMeasurementTimeSerieDataset(IDatabaseStructure structure)
            : base(structure)
        {
        }

        protected override IBeldazaPointMeasurementTimeSerie CreateNewItem(ISmartRow newItemFogRow)
        {
            return new BeldazaPointMeasurementTimeSerie(newItemFogRow);
        }

        #endregion

        #region Protected properties

        protected override string ElementName
        {
            get { return "PointSensorTimeSeries"; }
        }

        protected override string ParentIdFieldName
        {
            get { return "MeasurementName"; }
        }

        protected override string GetParentId(IBeldazaPointMeasurementTimeSerie item)
        {
            return item.PointMeasurementId;
        }

        /// <summary>
        /// Renaming only rewrites MeasurementName. The upload classes fill the same field with the
        /// sensor ID, so uploaded rows follow their parent through a rename.
        /// </summary>
        protected override void RenameParentId(IBeldazaPointMeasurementTimeSerie item, string newId)
        {
            item.PointMeasurementId = newId;
        }

        #endregion
    }
}
