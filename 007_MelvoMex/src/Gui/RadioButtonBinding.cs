/*
 * Binds a RadioButton to a property of T. With no item the button takes DefaultValue, which is
 * false unless replaced. Every CheckedChanged writes the state back at once, without waiting for
 * Validated.
 */
using System.Windows.Forms;
using MelvoMex.Utils;

namespace MelvoMex.Gui
{
    public class RadioButtonBinding<T> : SingleControlBinding<RadioButton, T> where T : class
    {
        public RadioButtonBinding(RadioButton control)
            : base(control)
        {
            DefaultValue = false;
        }

        protected override void SetControlToDefault()
        {
            Control.Checked = DefaultValuesConverter.ToBoolean(DefaultValue, false);
        }

        protected override void SubscribeChangeEvent()
        {
            Control.CheckedChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.CheckedChanged -= OnControlValidated;
        }
    }
}
