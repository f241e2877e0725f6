/*
 * Declares a time interval with a start and an end that accepts added timestamps and tests for
 * overlap with another interval and for containing a time.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaInterval
    {
        DateTime Start { get; }
        DateTime End { get; }
        void Add(DateTime timestamp);
        bool Overlaps(IBeldazaInterval other);
        bool Contains(DateTime dateTime);
    }
}
