/*
 * Base for bindings that span several controls and share one item of type T. Initialize validates,
 * subscribes to each control's Validated event and disables the controls while no item is set.
 * OnItemChanged pushes a new item into the controls, and validation or UpdateItemByControl copies
 * control values back. Subclasses supply the three transfer and reset steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Gui
{
	public abstract class MultipleControlBinding<T>: ISmartControlBinding<T>, IDisposable, ISmartControlBindingImpl where T: class
	{
		// constructors & destructors

		protected MultipleControlBinding(params Control[] controls)
		{
			// Only a count of exactly one is rejected; an empty array passes.
			if (controls.Length == 1)
			{
				throw new ArgumentException("More than 1 control is expected. Use Single control bindings instead", "controls");
			}
			// Passing the same control twice passes the count check but leaves one entry in the
			// set.
			Controls = new HashSet<Control>(controls);
		}

		~MultipleControlBinding()
		{
			Dispose(false);
		}
		// properties

		protected HashSet<Control> Controls { get; private set; }
		protected T Item { get; private set; }

		public IEnumerable<String> ControlNames
		{
			get
			{
				return from control in Controls select control.Name;
			}
		}


		// public functions

		public bool DependsOnControl(Control control)
		{
			return Controls.Contains(control);
		}

		public void Initialize()
		{
			Validate();
			SubscribeChangeEvent();
			// At this point Item is still null unless OnItemChanged ran earlier, so the controls
			// start disabled.
			UpdateEnabledStatus();
		}

		private void UpdateEnabledStatus()
		{
			foreach (var control in Controls)
			{
				control.Enabled = Item != null;
			}
		}

		protected virtual void Validate()
		{
		}

		// events subscriptions

		protected virtual void SubscribeChangeEvent()
		{
			foreach (var control in Controls)
			{
				control.Validated += OnControlValidated;
			}
		}

		protected virtual void UnsubscribeChangeEvent()
		{
			foreach (var control in Controls.Where(control => control != null))
			{
				control.Validated -= OnControlValidated;
			}
		}

		// events handlers

		protected void OnControlValidated(object sender, EventArgs e)
		{
			UpdateItemByControl();
		}

		public void UpdateItemByControl()
		{
			try
			{
				// With no item there is nothing to write into, so edits made while no item is set
				// are dropped silently.
				if (Item == null) {return;}
				TransferControlValuesToItem();
			}
			catch (Exception ex)
			{
				// Failures are shown to the user with the first control as the message owner,
				// instead of being thrown.
				CommonUtils.ShowErrorMessage(Controls.First(), ex.ToString());
			}
		}

		public void OnItemChanged(T item)
		{
			Item = item;
			if (Item == null)
			{
				SetControlToDefault();
			}
			else
			{
				TransferItemValuesToControl();
				// Reading the controls right after filling them writes any values the controls
				// adjusted or defaulted back into the item.
				TransferControlValuesToItem(); // in case of defaults
			}

			foreach (var control in Controls)
			{
				control.Enabled = Item != null;
			}
		}

		// Abstracts

		protected abstract void TransferControlValuesToItem();
		protected abstract void TransferItemValuesToControl();
		protected abstract void SetControlToDefault();

		// IDisposable members

		public void Dispose()
		{
			Dispose(true);
		}

		public virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnsubscribeChangeEvent();
				GC.SuppressFinalize(this);
			}

			// Runs on both paths, so a disposed binding depends on no control.
			Controls.Clear();
			Item = default(T);
		}
	}
}
