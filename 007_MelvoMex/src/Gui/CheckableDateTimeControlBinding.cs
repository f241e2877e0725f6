/*
 * Binds one check box and one or more date pickers to an item of type T. The actual value copying
 * is left to caller-supplied getter and setter delegates, which receive all the controls and the
 * item together. The base class decides when those transfers run, and this class resets the
 * controls when no item is bound.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MelvoMex.Gui
{
	public class CheckableDateTimeControlBinding<T> : MultipleControlBinding<T> where T : class
	{
		// constructor

		public CheckableDateTimeControlBinding(CheckBox checkbox, params DateTimePicker[] dateTimeControls)
			: base(dateTimeControls.Concat(new Control[] { checkbox }).ToArray())
		{
			// The base constructor receives the pickers plus the check box, so passing no pickers
			// leaves a single control and the base throws.
			Checkbox = checkbox;
			DateTimeControls = dateTimeControls;
		}

		// control references

		private CheckBox Checkbox { get; set; }
		private DateTimePicker[] DateTimeControls { get; set; }
		public Action<CheckBox, DateTimePicker[], T> ControlSetter { get; set; }
		public Action<CheckBox, DateTimePicker[], T> ControlGetter { get; set; }

		/// <summary>
		/// The getter is mandatory. Any supplied delegate must point at a static method. A missing
		/// setter is allowed and only skips pushing item values into the controls.
		/// </summary>
		protected override void Validate()
		{
			if (ControlGetter == null)
			{
				throw new Exception("Control getter is not specified");
			}
			if (!ControlGetter.Method.IsStatic)
			{
				throw new Exception("Get Method is supposed to be static");
			}
			if (ControlSetter != null && !ControlSetter.Method.IsStatic)
			{
				throw new Exception("Set Method is supposed to be static");
			}
		}

		protected override void TransferControlValuesToItem()
		{
			ControlGetter(Checkbox, DateTimeControls, Item);
		}

		protected override void TransferItemValuesToControl()
		{
			if (ControlSetter != null)
			{
				ControlSetter(Checkbox, DateTimeControls, Item);
			}
		}

		protected override void SetControlToDefault()
		{
			Checkbox.Checked = false;
			foreach (var dateTimeControl in DateTimeControls)
			{
				// With no item, every picker shows today's date at midnight.
				dateTimeControl.Value = DateTime.Today;
			}
		}
	}
}
