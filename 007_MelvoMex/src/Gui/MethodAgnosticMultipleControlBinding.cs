/*
 * A multi-control binding with no control parameters. Its delegates take only the item, so the
 * caller's closures reach the controls themselves.
 */
using System;
using System.Windows.Forms;

namespace MelvoMex.Gui
{
	public class MethodAgnosticMultipleControlBinding<T> : MultipleControlBinding<T> where T: class
	{
		public MethodAgnosticMultipleControlBinding(params Control[] controls) : base(controls)
		{
		}

		protected override void TransferControlValuesToItem()
		{
			// This class does not override Validate, so a missing getter is found only when a
			// transfer runs.
			if (ControlGetter == null)
			{
				throw new Exception("Control getter is not specified");
			}
			ControlGetter(Item);
		}

		protected override void TransferItemValuesToControl()
		{
			if (ControlSetter != null)
			{
				ControlSetter(Item);
			}
		}

		protected override void SetControlToDefault()
		{
			// Without a reset delegate, the controls keep their last values when the item becomes
			// null.
			if (ControlSetterToDefault != null)
			{
				ControlSetterToDefault();
			}
		}

		public Action<T> ControlSetter { get; set; }
		public Action<T> ControlGetter { get; set; }
		public Action ControlSetterToDefault { get; set; }
	}
}
