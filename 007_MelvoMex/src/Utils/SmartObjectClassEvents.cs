/*
 * Passes object-class create, change and delete notifications on to subscribers through its own
 * events, raising each one only when a handler is attached. Disposal, whether explicit or from the
 * finalizer, ends by calling Release.
 */
using System;

using ESRI.ArcGIS.Geodatabase;

using FenteLio.MelvoMex;

namespace MelvoMex.Utils
{
	public partial class SmartObjectClassEvents : ISmartObjectClassEvents, IDisposable
	{
		#region Fields

		private IObjectClass m_objectClass;

		#endregion

		#region Ctor/Dtor

		~SmartObjectClassEvents()
		{
			Dispose(false);
		}

		#endregion

		public event OnObjectClassChangeEventHandler OnChange;

		public event OnObjectClassCreateEventHandler OnCreate;

		public event OnObjectClassDeleteEventHandler OnDelete;

		private void ObjectClassEvents_OnDelete(IObject obj)
		{
			if (OnDelete != null)
				OnDelete(obj);
		}

		private void ObjectClassEvents_OnCreate(IObject obj)
		{
			if (OnCreate != null)
				OnCreate(obj);
		}

		private void ObjectClassEvents_OnChange(IObject obj)
		{
			if (OnChange != null)
				OnChange(obj);
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}


		/// <summary>
		/// On the explicit path finalization is suppressed, so Release runs here and not a second
		/// time from the finalizer.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
				GC.SuppressFinalize(this);

			Release();
		}

		#endregion
	}
}
