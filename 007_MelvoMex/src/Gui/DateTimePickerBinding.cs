/*
 * Binds a DateTimePicker to a property of T. With no item the picker shows DefaultValue, which
 * starts as the time this binding was constructed.
 */
using System;
using System.Windows.Forms;

namespace MelvoMex.Gui
{
    public class DateTimePickerBinding<T> : SingleControlBinding<DateTimePicker, T> where T : class
    {
        public DateTimePickerBinding(DateTimePicker control)
            : base(control)
        {
            DefaultValue = DateTime.Now;
        }

        protected override void SetControlToDefault()
        {
            Control.Value = (DateTime) DefaultValue;
        }
    }
}
