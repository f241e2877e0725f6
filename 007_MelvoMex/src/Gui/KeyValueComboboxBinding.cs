/*
 * Binds a KeyValueCombobox to a property of T, writing back on every SelectedIndexChanged.
 */
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
    public class KeyValueComboboxBinding<T> : SingleControlBinding<KeyValueCombobox, T> where T : class
    {
        public KeyValueComboboxBinding(KeyValueCombobox control)
            : base(control)
        {
            DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            // With no item, this selects the entry whose value matches DefaultValue, which is null
            // unless replaced.
            Control.SelectItemByValue(DefaultValue);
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
