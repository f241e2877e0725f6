using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FenteLio.MelvoMex;
using MelvoMex.Utils;
using MelvoMex.Properties;

namespace MelvoMex.Controls
{
    public partial class ItemSelectionControl : UserControl
    {
        public ItemSelectionControl()
        {
            InitializeComponent();
            // Filters must be added to this list before Initialize runs, because they are copied
            // into the combobox only there.
            TableFilters = new List<ITableFieldFilter>();
            m_selectedItemsListStrategy = new SelectedItemsListStrategy
            {
                AddButton = btnAdd,
                RemoveButton = btnDelete,
                AvailableItemsCombobox = cmbAvailableItems,
                SelectedItemsListBox = lstSelectedItems
            };
        }

        /// <summary>
        /// Gets and sets the element of the data contained within the combobox.
        /// </summary>
        public IDatabaseElement Element
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the BindingList of selected items to project table.
        /// </summary>
        public BindingList<string> SelectedItems
        {
            get
            {
                return m_selectedItemsListStrategy.SelectedItems;
            }
            set
            {
                m_selectedItemsListStrategy.SelectedItems = value;
            }
        }

        /// <summary>
        /// Gets and sets the caption field name for combobox from available items.
        /// </summary>
        public string CaptionFieldName { get; set; }

        /// <summary>
        /// Gets and sets the value field name for combobox from available items.
        /// </summary>
        public string ValueFieldName { get; set; }

        /// <summary>
        /// Gets the list of table filters for combobox from which inspector can select an item.  
        /// </summary>
        public IList<ITableFieldFilter> TableFilters { get; private set; }
        
        /// <summary>
        /// Initializes an instance of <see cref="ItemSelectionControl"/>.
        /// </summary>
        public void Initialize()
        {
            // Skipped in the designer and when Element is unset, so the control can be hosted
            // before its data source is assigned.
            if (DesignMode || Element == null)
            {
                return;
            }

            try
            {
                // The combobox is set up before the strategy so that the Validate checks run after
                // the table is bound.
                InitializeAvailableItemsCombobox();
                m_selectedItemsListStrategy.Initialize();
            }
            catch (Exception exception)
            {
                // Any failure, including a missing control or a null SelectedItems, is shown to
                // the user rather than thrown to the caller.
                CommonUtils.ShowErrorMessage(FindForm(), exception.ToString());
            }
        }

        private void InitializeAvailableItemsCombobox()
        {
            if (DesignMode || Element == null)
            {
                return;
            }
            cmbAvailableItems.ValueFieldIndex = Element.Fields.FindEsriIndex(ValueFieldName);
            cmbAvailableItems.CaptionFieldIndex = Element.Fields.FindEsriIndex(CaptionFieldName);
            // Clearing first keeps repeated Initialize calls from stacking duplicate filters.
            cmbAvailableItems.ClearFilters();
            
            foreach (ITableFieldFilter filter in TableFilters)
            {
                cmbAvailableItems.AddFilter(filter);
            }
            
            // The table is assigned last so the field indexes and filters are already in place
            // when the combobox reads it.
            cmbAvailableItems.Table = Element.EsriTable;
        }
    }
}
