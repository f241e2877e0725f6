/*
 * Collects control bindings for one form and feeds them a shared current item of type T. Callers
 * register bindings with the typed Bind helpers or Bind itself, then call Initialize once, which
 * rejects two bindings on the same control name before initializing each binding. Assigning
 * CurrentItem or calling UpdateControlValues pushes the item into every binding, and
 * OnControlUpdated writes a given control's value back into the item. Disposing disposes every
 * binding and clears the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteLio.MelvoMex;
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
	/// <summary>
	/// T must be a reference type so that null can mean no item is selected.
	/// </summary>
	public class DataItemControlMediator<T> : IDisposable where T: class
	{
		// constructors & destructors

		~DataItemControlMediator()
		{
			// The finalizer path skips disposing the bindings and only clears the list and the
			// item.
			Dispose(false);
		}

		// public functions

		public void Initialize()
		{
			// Bindings added after this call are neither checked nor initialized.
			Validate();
			foreach (var binding in m_controlBindings)
			{
				binding.Initialize();
			}
		}

		private void Validate()
		{
			// Controls are compared by Name. Two controls with the same name in different bindings
			// are rejected even if they are different instances.
			var controlNames = new HashSet<string>();
			foreach (var binding in m_controlBindings)
			{
				// Every registered binding must also implement ISmartControlBindingImpl, or this
				// cast throws.
				foreach (var controlName in ((ISmartControlBindingImpl)binding).ControlNames)
				{
					if (controlNames.Contains(controlName))
					{
						throw new InvalidOperationException(
							    "It is not allowed to add two bindings for one control (can cause overflow if they provide different values)"
							    + Environment.NewLine 
							    + String.Format("Failure for control {0}", controlName));
					}
					controlNames.Add(controlName);
				}
			}
		}

		// item property

		public T CurrentItem
		{
			get { return m_currentItem; }
			set
			{
				// Assigning the same item again still re-pushes it to all bindings and raises
				// CurrentItemChanged, because nothing compares it with the old value.
				m_currentItem = value;
				TransferItemToBindings();
				OnCurrentItemChanged();
			}
		}

		// events

		public event EventHandler CurrentItemChanged;

		// events handlers

		private void OnCurrentItemChanged()
		{
			if (CurrentItemChanged != null) {CurrentItemChanged(this, EventArgs.Empty);}
		}

		// updating control values

		public void UpdateControlValues()
		{
			// Re-pushes the unchanged current item so controls reflect changes made to it
			// elsewhere.
			TransferItemToBindings();
		}

		private void TransferItemToBindings()
		{
			foreach (var binding in m_controlBindings)
			{
				binding.OnItemChanged(CurrentItem);
			}
		}
		// universal type specific controls binding

		public void BindDomainComboboxToProperty(
			DomainValuesCombobox control,
			Action<DomainValuesCombobox, T> controlSetter,
			Action<DomainValuesCombobox, T> controlGetter
		)
		{
			Bind(new DomainComboboxBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		public void BindTableContentComboboxToProperty(
			TableContentCombobox control,
			Action<TableContentCombobox, T> controlSetter,
			Action<TableContentCombobox, T> controlGetter
			)
		{
			Bind(new TableContentComboboxBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		/// <summary>
		/// Unlike most helpers here, this one returns the created binding so the caller can keep a
		/// reference to it.
		/// </summary>
		public KeyValueComboboxBinding<T> BindKeyValueComboboxToProperty(
			KeyValueCombobox control, 
			Action<KeyValueCombobox, T> controlSetter, 
			Action<KeyValueCombobox, T> controlGetter
			)
		{
			var binding = new KeyValueComboboxBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    };
			Bind(binding);
			return binding;
		}
		
		public DateTimePickerBinding<T> BindDateTimeControlToProperty(
			DateTimePicker control, 
			Action<DateTimePicker, T> controlSetter, 
			Action<DateTimePicker, T> controlGetter
			)
		{
			var binding = new DateTimePickerBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    };
			Bind(binding);
			return binding;
		}

		public void BindNumericControlToProperty(
			SmartNumericControl control, 
			Action<SmartNumericControl, T> controlSetter, 
			Action<SmartNumericControl, T> controlGetter, 
			double noItemValue)
		{
			// The overloads that take a no-item value set DefaultValue. The overloads without one
			// leave the binding's own default in place.
			Bind(new NumericControlBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter,
					    DefaultValue = noItemValue
				    });
		}

		public void BindNumericControlToProperty(
			SmartNumericControl control,
			Action<SmartNumericControl, T> controlSetter,
			Action<SmartNumericControl, T> controlGetter)
		{
			Bind(new NumericControlBinding<T>(control)
				    {
						ControlSetter = controlSetter,
						ControlGetter = controlGetter
				    });
		}

		public void BindTextBoxToProperty(TextBox control,
			Action<TextBox, T> controlSetter,
			Action<TextBox, T> controlGetter)
		{
			Bind(new TextBoxBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		public void BindTextBoxToProperty(FilePathControl control,
			Action<FilePathControl, T> controlSetter,
			Action<FilePathControl, T> controlGetter)
		{
			Bind(new FilePathControlBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		public void BindTextBoxToProperty(FolderPathControl control,
			Action<FolderPathControl, T> controlSetter,
			Action<FolderPathControl, T> controlGetter)
		{
			Bind(new FolderPathControlBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		public void BindTextBoxToProperty(TextBox control,
			Action<TextBox, T> controlSetter,
			Action<TextBox, T> controlGetter,
			String noItemValue)
		{
			Bind(new TextBoxBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter,
					    DefaultValue = noItemValue
				    });
		}
		public void BindCheckBoxToProperty(
			CheckBox control,
			Action<CheckBox, T> controlSetter,
			Action<CheckBox, T> controlGetter,
			bool noItemValue)
		{
			Bind(new CheckBoxBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter,
					    DefaultValue = noItemValue
				    });
		}

		public void BindCheckBoxToProperty(
			CheckBox control,
			Action<CheckBox, T> controlSetter,
			Action<CheckBox, T> controlGetter)
		{
			Bind(new CheckBoxBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		public void BindRadioButtonToProperty(
			RadioButton control,
			Action<RadioButton, T> controlSetter,
			Action<RadioButton, T> controlGetter)
		{
			Bind(new RadioButtonBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		public void BindScrollerToProperty(TrackBar control,
			Action<TrackBar, T> controlSetter,
			Action<TrackBar, T> controlGetter)
		{
			Bind(new ScrollerBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		public void BindListSelectorToProperty(ItemSelectionControl control,
			Action<ItemSelectionControl, T> controlSetter,
			Action<ItemSelectionControl, T> controlGetter)
		{
			Bind(new ListSelectionControlBinding<T>(control)
				    {
					    ControlSetter = controlSetter,
					    ControlGetter = controlGetter
				    });
		}

		// binding the control with its getter and setter methods

		public void Bind(ISmartControlBinding<T> binding)
		{
			// Duplicates are not detected here; they surface only in Validate during Initialize.
			m_controlBindings.Add(binding);
		}

		public void OnControlUpdated(Control control)
		{
			// Matching is by control instance through each binding's DependsOnControl, not by
			// name. Every binding that includes the control writes its values into the item.
			foreach (var binding in from binding in m_controlBindings
									   where ((ISmartControlBindingImpl)binding).DependsOnControl(control)
									   select binding)
			{
				((ISmartControlBindingImpl)binding).UpdateItemByControl();
			}
		}

		// IDisposable implementation

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Each binding must implement IDisposable or this cast throws.
				foreach (var binding in m_controlBindings)
				{
					((IDisposable)binding).Dispose();
				}
				GC.SuppressFinalize(this);
			}

			// Clearing the list before resetting the item means the reset below reaches no
			// binding. CurrentItemChanged is still raised to subscribers.
			m_controlBindings.Clear();
			CurrentItem = default (T);
		}

		// fields

		private readonly List<ISmartControlBinding<T>> m_controlBindings = new List<ISmartControlBinding<T>>();
		/// <summary>
		/// Backing field for CurrentItem; null means no item.
		/// </summary>
		private T m_currentItem;
	}
}
