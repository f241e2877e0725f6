/*
 * Extends the progressor with optional start and last registered timestamps, a duration and a
 * ParametersChanged event.
 */
using System;

namespace FenteLio
{
    public interface IBeldazaCommulativeRainAnimatableProgressor : IBeldazaAnimatableProgressor
    {
        DateTime? StartTimestamp { get; }
        DateTime? LastRegisteredTimeStamp { get; }
        TimeSpan Duration { get; }
        event EventHandler ParametersChanged;
    }
}
