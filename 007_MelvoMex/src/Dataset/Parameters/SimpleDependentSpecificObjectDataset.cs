/*
 * Specializes the dependent dataset for children that record their parent as a plain ID.
 * Subclasses supply GetParentId and ParentIdFieldName. Membership checks, in-memory selection and
 * the database filter for one parent are then all built from that ID and field.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SimpleDependentSpecificObjectDataset<TObject, TParent> : SmartDependentSpecificObjectDataset<TObject> where TObject : ISmartRowProvider where TParent : class, IDistinguishable
    {
        protected abstract string GetParentId(TObject item);

        protected SimpleDependentSpecificObjectDataset(IDatabaseStructure structure) : base(structure)
        {
        }

        /// <summary>
        /// Overload that takes the parent object and reads its ID. A null parent empties the
        /// editable list and clears EditableParentId.
        /// </summary>
        public void InitializeEditableItemsForParent(TParent parentItem)
        {
            using (BeginEditableItemsInitialize())
            {
                EditableItems.Clear();
                if (parentItem == null)
                {
                    EditableParentId = null;
                    return;
                }
                EditableParentId = parentItem.ID;
                foreach (var item in SelectItemsCorrespondingToParentId(parentItem.ID))
                {
                    EditableItems.Add(item);
                }
            }
        }

        protected override bool IsItemBelongToParent(TObject item)
        {
            return GetParentId(item) == EditableParentId;
        }

        protected override IEnumerable<TObject> SelectItemsCorrespondingToParentId(string parentId)
        {
            // An item with a null or empty parent ID never matches, so passing an empty parentId
            // selects nothing.
            return Items.Where(i => GetParentId(i) == parentId && !string.IsNullOrEmpty(GetParentId(i)));
        }

        protected override IQueryFilter CreateFilterForSingleParentId(string parentId)
        {
            // Loads only the rows whose parent-ID field equals parentId.
            return GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.FieldEquals(Element, ParentIdFieldName, parentId));
        }

        protected abstract string ParentIdFieldName { get; }
    }
}
