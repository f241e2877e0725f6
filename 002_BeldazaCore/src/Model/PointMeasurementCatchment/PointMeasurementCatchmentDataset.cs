/*
 * Maps rows of the PointSensorCatchments table, each linking a point measurement (MeasurementName)
 * to a catchment (CatchmentName). Exposes them as a dataset that depends on a parent point
 * measurement. The dataset tells its base class how to build an item from a row and how to test an
 * item against the current parent. It also covers selecting a parent's items, rewriting the parent
 * ID on rename, and building a query filter for one parent's rows.
 */
using System.Data;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using MelvoMex.Dataset;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Utils;

namespace Beldaza.Core.Model.PointMeasurementCatchment
{
    public class BeldazaPointMeasurementCatchment : SmartParameterBuffer, IBeldazaPointMeasurementCatchment
    {
        public BeldazaPointMeasurementCatchment(ISmartRow row)
            : base(row)
        {
        }

        public string PointMeasurementId
        {
            get { return Row.GetRowValue<string>("MeasurementName"); }
            set { SetRowValue("MeasurementName", value); }
        }

        public string CatchmentId
        {
            get { return Row.GetRowValue<string>("CatchmentName"); }
            set { SetRowValue("CatchmentName", value); }
        }

    }

    public class BeldazaPointMeasurementCatchmentDataset : SmartDependentSpecificObjectDataset<IBeldazaPointMeasurementCatchment>
    {
        public BeldazaPointMeasurementCatchmentDataset(IDatabaseStructure structure)
            : base(structure)
        {
        }

        protected override IBeldazaPointMeasurementCatchment CreateNewItem(ISmartRow newItemFogRow)
        {
            return new BeldazaPointMeasurementCatchment(newItemFogRow);
        }

        protected override string ElementName
        {
            get { return "PointSensorCatchments"; }
        }

        protected override bool IsItemBelongToParent(IBeldazaPointMeasurementCatchment item)
        {
            // Compares directly, so unlike SelectItemsCorrespondingToParentId an empty ID here
            // matches an empty EditableParentId.
            return item.PointMeasurementId == EditableParentId;
        }

        protected override IEnumerable<IBeldazaPointMeasurementCatchment> SelectItemsCorrespondingToParentId(string parentId)
        {
            // Items with a null or empty MeasurementName are never selected, even when parentId
            // itself is empty.
            return Items.Where(pointMeasurementCatchment => pointMeasurementCatchment.PointMeasurementId == parentId && !string.IsNullOrEmpty(pointMeasurementCatchment.PointMeasurementId));
        }

        protected override void RenameParentId(IBeldazaPointMeasurementCatchment item, string newId)
        {
            item.PointMeasurementId = newId;
        }

        protected override IQueryFilter CreateFilterForSingleParentId(string parentId)
        {
            // The where clause matches MeasurementName against parentId.
            return GdbUtils.CreateQueryFilter(string.Empty,
                                              QueryConstructor.FieldEquals(Element, "MeasurementName", parentId));
        }
    }
}
