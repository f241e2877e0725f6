/*
 * Binds one check box and one text box to an item of type T through caller-supplied static getter
 * and setter delegates. The base class triggers the transfers, and with no item the box is
 * unchecked and the text cleared.
 */
using System;
using System.Windows.Forms;

namespace MelvoMex.Gui
{
	public class CheckableTextboxControlBinding<T> : MultipleControlBinding<T> where T : class
	{
		// constructor

		public CheckableTextboxControlBinding(CheckBox checkbox, TextBox textbox) : base(checkbox, textbox)
		{
			Checkbox = checkbox;
			Textbox = textbox;
		}

		// control references

		private CheckBox Checkbox { get; set; }
		private TextBox Textbox { get; set; }
		public Action<CheckBox, TextBox, T> ControlSetter { get; set; }
		public Action<CheckBox, TextBox, T> ControlGetter { get; set; }

		/// <summary>
		/// Requires a getter. Requires that any supplied getter or setter target a static method; a
		/// null setter is tolerated.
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
			ControlGetter(Checkbox, Textbox, Item);
		}

		protected override void TransferItemValuesToControl()
		{
			if (ControlSetter != null)
			{
				ControlSetter(Checkbox, Textbox, Item);
			}
		}

		protected override void SetControlToDefault()
		{
			Checkbox.Checked = false;
			// This reset runs whenever the bound item becomes null.
			Textbox.Text = String.Empty;
		}
	}
}
