/*
 * Binds a DomainValuesCombobox to a property of T. The selected domain value is cleared to
 * DefaultValue, null unless replaced, when there is no item.
 */
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
    public class DomainComboboxBinding<T> : SingleControlBinding<DomainValuesCombobox, T> where T : class
    {
        public DomainComboboxBinding(DomainValuesCombobox control)
            : base(control)
        {
            DefaultValue = null;
        }

        protected override void SetControlToDefault()
        {
            Control.SelectedDomainValue = DefaultValue;
        }

        protected override void SubscribeChangeEvent()
        {
            // A selection change is written to the item immediately; the base binding would wait
            // for the control's Validated event.
            Control.SelectedIndexChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.SelectedIndexChanged -= OnControlValidated;
        }
    }
}
