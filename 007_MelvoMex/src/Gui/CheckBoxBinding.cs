/*
 * Binds a CheckBox to a property of an item of type T. With no item the box takes DefaultValue,
 * which is false unless replaced. Every CheckedChanged writes the state back at once, without
 * waiting for Validated.
 */
using System.Windows.Forms;
using MelvoMex.Utils;

namespace MelvoMex.Gui
{
    public class CheckBoxBinding<T> : SingleControlBinding<CheckBox, T> where T : class
    {
        public CheckBoxBinding(CheckBox control)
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
