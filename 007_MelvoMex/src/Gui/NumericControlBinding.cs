/*
 * Binds a SmartNumericControl to a property of T. With no item, Value is set to DefaultValue,
 * which stays null unless assigned.
 */
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
    public class NumericControlBinding<T> : SingleControlBinding<SmartNumericControl, T> where T : class
    {
        public NumericControlBinding(SmartNumericControl control)
            : base(control)
        {
        }

        protected override void SetControlToDefault()
        {
            Control.Value = DefaultValue;
        }
    }
}
