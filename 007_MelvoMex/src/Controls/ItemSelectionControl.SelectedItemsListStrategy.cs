/*
 * Lets the user build a list of distinct strings by picking values from a combobox and adding or
 * removing them through two buttons, with a list box showing the result. The owning control
 * assigns the buttons, list box and combobox, sets SelectedItems, and then calls Initialize, which
 * checks that all five are set, subscribes the click handlers and binds the list box to the list.
 * The click handlers change only the BindingList, and the data binding carries each change to the
 * list box. Dispose detaches the handlers from the buttons.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MelvoMex.Utils;
using MelvoMex.Properties;

namespace MelvoMex.Controls
{
    partial class ItemSelectionControl
    {
        private class SelectedItemsListStrategy : IDisposable
        {
            private BindingList<string> m_selectedItems;

            ~SelectedItemsListStrategy()
            {
                Dispose(false);
            }

            public Button AddButton { get; set; }

            public Button RemoveButton { get; set; }

            public ListBox SelectedItemsListBox { get; set; }

            public TableContentCombobox AvailableItemsCombobox { get; set; }

            /// <summary>
            /// Setting the list also rebinds the list box when one is assigned, so replacing the
            /// list after Initialize changes what is shown.
            /// </summary>
            public BindingList<string> SelectedItems
            {
                get
                {
                    return m_selectedItems;
                }
                set
                {
                    m_selectedItems = value;

                    if (SelectedItemsListBox != null)
                    {
                        SelectedItemsListBox.DataSource = value;
                    }
                }
            }

            public void Initialize()
            {
                // Throws on the first unset member, before any handler is attached.
                Validate();

                // The handlers are removed first, so calling Initialize again subscribes each
                // handler only once.
                AddButton.Click -= AddButton_Click;
                AddButton.Click += AddButton_Click;
                RemoveButton.Click -= RemoveButton_Click;
                RemoveButton.Click += RemoveButton_Click;

                SelectedItemsListBox.DataSource = SelectedItems;
            }

            private void RemoveButton_Click(object sender, EventArgs e)
            {
                if (SelectedItemsListBox.SelectedItems.Count == 0)
                {
                    return;
                }

                // The selection is copied first because each removal from the bound list can
                // change the list box's selection during the loop; with "A" and "C" selected, both
                // are removed.
                foreach (string item in SelectedItemsListBox.SelectedItems.Cast<string>().ToList())
                {
                    SelectedItems.Remove(item);
                }
            }

            private void AddButton_Click(object sender, EventArgs e)
            {
                // An empty combobox or a null value yields null here, which falls into the warning
                // below.
                var item = (string)AvailableItemsCombobox.SelectedValue;
                
                if (string.IsNullOrEmpty(item))
                {
                    CommonUtils.ShowWarningMessage(SelectedItemsListBox.FindForm(), Resources.SELECTED_ITEM_IS_NULL);
                    return;
                }

                // Contains uses ordinary string equality, so "abc" and "ABC" count as different
                // items.
                if (SelectedItems.Contains(item))
                {
                    CommonUtils.ShowWarningMessage(SelectedItemsListBox.FindForm(), Resources.ITEM_IS_ALREADY_SELECTED);
                    return;
                }

                SelectedItems.Add(item);
            }

            private void Validate()
            {
                if (AddButton == null)
                {
                    throw new Exception("AddButton is null");
                }
                if (RemoveButton == null)
                {
                    throw new Exception("RemoveButton is null");
                }
                if (SelectedItemsListBox == null)
                {
                    throw new Exception("PointMeasurementListBox is null");
                }
                if (AvailableItemsCombobox == null)
                {
                    throw new Exception("PointMeasurementIdCombox is null");
                }
                if (SelectedItems == null)
                {
                    throw new Exception("SelectedItems is null");
                }
            }

            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// Removing a handler that is not attached does not throw, so this runs without error
            /// when called twice or before Initialize.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Only an explicit Dispose suppresses the finalizer, so the unsubscribing is
                    // not repeated later.
                    GC.SuppressFinalize(this);
                }
                if (AddButton != null)
                {
                    AddButton.Click -= AddButton_Click;
                }
                if (RemoveButton != null)
                {
                    RemoveButton.Click -= RemoveButton_Click;
                }
            }
        }
    }
}
