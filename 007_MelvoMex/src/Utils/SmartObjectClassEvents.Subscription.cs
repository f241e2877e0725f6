/*
 * Hooks the handlers to an object class's OnChange, OnCreate and OnDelete events on construction
 * and unhooks them in Release, which then drops the class reference; a class that raises none of
 * these events is kept but not subscribed.
 */
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Utils
{
	/// <summary>
	/// Subscription to the object class's own events, routed to the handlers beside.
	/// </summary>
	public partial class SmartObjectClassEvents
	{
		public SmartObjectClassEvents(IObjectClass objectClass)
		{
			m_objectClass = objectClass;
			var objectClassEvents = m_objectClass as IObjectClassEvents_Event;
			if (objectClassEvents != null)
			{
				objectClassEvents.OnChange += ObjectClassEvents_OnChange;
				objectClassEvents.OnCreate += ObjectClassEvents_OnCreate;
				objectClassEvents.OnDelete += ObjectClassEvents_OnDelete;
			}
		}

		/// <summary>
		/// A second call does nothing, because the cleared reference casts to null.
		/// </summary>
		public void Release()
		{
			var objectClassEvents = m_objectClass as IObjectClassEvents_Event;
			if (objectClassEvents != null)
			{
				objectClassEvents.OnChange -= ObjectClassEvents_OnChange;
				objectClassEvents.OnCreate -= ObjectClassEvents_OnCreate;
				objectClassEvents.OnDelete -= ObjectClassEvents_OnDelete;
			}
			m_objectClass = null;
		}
	}
}
