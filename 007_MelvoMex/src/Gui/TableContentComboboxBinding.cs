/*
 * Binds a TableContentCombobox's selected ID to a property of T, writing back on every
 * SelectedIndexChanged.
 */
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
    public class TableContentComboboxBinding<T> : SingleControlBinding<TableContentCombobox, T> where T : class
    {
        public TableContentComboboxBinding(TableContentCombobox control)
            : base(control)
        {
            DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            // DefaultValue must be a string or null, or the cast throws; it is null unless
            // replaced.
            Control.SelectedID = (string)DefaultValue;
        }

        protected override void SubscribeChangeEvent()
        {
            Control.SelectedIndexChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.SelectedIndexChanged -= OnControlValidated;
        }
    }
}
