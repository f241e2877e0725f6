/*
 * Raises change, create and delete events for objects of a geodatabase object class, and each
 * handler receives the affected IObject; the events object is disposable, so its owner disposes it
 * when done listening.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    public interface ISmartObjectClassEvents: IDisposable
    {
        event OnObjectClassChangeEventHandler OnChange;
        event OnObjectClassCreateEventHandler OnCreate;
        event OnObjectClassDeleteEventHandler OnDelete;
    }

    public delegate void OnObjectClassChangeEventHandler(IObject obj);
    public delegate void OnObjectClassCreateEventHandler(IObject obj);
    public delegate void OnObjectClassDeleteEventHandler(IObject obj);
}
