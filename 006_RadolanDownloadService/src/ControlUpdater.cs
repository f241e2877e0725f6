/*
 * Sets a public property of a WinForms object by name through reflection, running the assignment
 * on the owning form's UI thread through Form.Invoke. Each public method wraps the private setter
 * in a delegate and waits for the UI thread to run it. Each one also ignores
 * ObjectDisposedException, which arises when the form has already been closed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace RadolanDownloadService
{
	public class ControlUpdater
	{
		private delegate void UpdateTheObject(object obj, string propertyName, object value);

		/// <summary>
		/// Does nothing when the property is missing or read-only. The refresh check compares the
		/// exact runtime type, so derived controls such as Label do not match it.
		/// </summary>
		private void UpdateObject(object obj, string propertyName, object value)
		{
			PropertyInfo objectProperty = obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);

			if (null != objectProperty && objectProperty.CanWrite)
			{
				objectProperty.SetValue(obj, value, null);
				if (obj.GetType() == typeof(Control))
					(obj as Control).Refresh();
			}
		}

		public void UpdateObject(Form _this, ref object obj, string propertyName, object value)
		{
			try
			{
				_this.Invoke(new UpdateTheObject(this.UpdateObject), new object[] { obj, propertyName, value });
				if (obj.GetType() == typeof(Control))
					(obj as Control).Refresh();
			}
			catch (ObjectDisposedException)
			{

			}
		}
		public void Update_TEXT(Form _this, ref Label control, string text)
		{
			try
			{
				// The IsDisposed check and the Invoke are separate steps, so the form can still be
				// disposed between them; the catch below handles that case.
				if (!_this.IsDisposed)
					_this.Invoke(new UpdateTheObject(this.UpdateObject), new object[] { control, "Text", text });
			}
			catch (ObjectDisposedException)
			{

			}
		}
		public void Update_ENABLED(Form _this, Control control, bool enabled)
		{
			try
			{
				if (!_this.IsDisposed)
					_this.Invoke(new UpdateTheObject(this.UpdateObject), new object[] { control, "Enabled", enabled });
			}
			catch (ObjectDisposedException)
			{

			}
		}
		public void Update_VALUE(Form _this, ProgressBar control, int value)
		{
			try
			{
				if (!_this.IsDisposed)
					_this.Invoke(new UpdateTheObject(this.UpdateObject), new object[] { control, "Value", value });
			}
			catch (ObjectDisposedException)
			{

			}
		}
	}
}
