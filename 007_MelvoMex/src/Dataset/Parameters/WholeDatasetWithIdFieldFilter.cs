/*
 * Query filters for datasets keyed by an ID field. The whole-dataset variant selects rows with a
 * non-null ID, one ID, or a list of IDs. The subtype variant ANDs each of these conditions with
 * the subtype field equal to SubtypeValue.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
    public class WholeDatasetWithIdFieldFilter : SmartDatasetFilter,ISmartIdDatasetFilter
    {
        public override IQueryFilter CreateFilterForDatasetItems()
        {
            // Rows with a null ID are not loaded.
            return GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.FieldIsNotNull(Element, Element.Fields.IdFieldName));
        }

        public virtual IQueryFilter CreateFilterForSingleDatasetItem(string id)
        {
            return GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.FieldEquals(Element, Element.Fields.IdFieldName, id));
        }


        public virtual IQueryFilter CreateFilterForDatasetItems(IEnumerable<string> ids)
        {
            // Produces one condition matching any ID in the list, built by
            // QueryConstructor.IdFieldInList.
            return GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.IdFieldInList(Element, Element.Fields.IdFieldName, ids));
        }
    }

    public class IdSubtypeBasedDatasetFilter : WholeDatasetWithIdFieldFilter, ISmartSubtypeDatasetFilter
    {

        public object SubtypeValue { get; set; }
        public string SubtypeFieldName { get; set; }

        /// <summary>
        /// SubtypeValue is converted with Convert.ToInt32 here, not compared as text as in
        /// SimpleSubtypeDatasetFilter. It must therefore hold a value convertible to an integer, or
        /// the call throws.
        /// </summary>
        public override IQueryFilter CreateFilterForDatasetItems()
        {
            return GdbUtils.CreateQueryFilter(
                               string.Empty,
                               QueryConstructor.And(
                                 QueryConstructor.FieldIsNotNull(Element, Element.Fields.IdFieldName),
                                 QueryConstructor.FieldEquals(Element, SubtypeFieldName, System.Convert.ToInt32(SubtypeValue))
                               )
                            );

        }
        /// <summary>
        /// A row must match both the ID and the subtype. A row with the right ID under another
        /// subtype is not selected.
        /// </summary>
        public override IQueryFilter CreateFilterForSingleDatasetItem(string id)
        {
            return GdbUtils.CreateQueryFilter(
                               string.Empty,
                               QueryConstructor.And(
                                 QueryConstructor.FieldEquals(Element, Element.Fields.IdFieldName, id),
                                 QueryConstructor.FieldEquals(Element, SubtypeFieldName, System.Convert.ToInt32(SubtypeValue))
                               )
                            );
        }

        /// <summary>
        /// Same as the list version in the base class, restricted to the bound subtype.
        /// </summary>
        public override IQueryFilter CreateFilterForDatasetItems(IEnumerable<string> ids)
        {
            return GdbUtils.CreateQueryFilter(
                               string.Empty,
                               QueryConstructor.And(
                                 QueryConstructor.IdFieldInList(Element, Element.Fields.IdFieldName, ids),
                                 QueryConstructor.FieldEquals(Element, SubtypeFieldName, System.Convert.ToInt32(SubtypeValue))
                               )
                            );
            
        }
    }
}
