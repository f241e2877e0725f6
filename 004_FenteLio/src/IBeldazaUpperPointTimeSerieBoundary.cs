using System;

namespace FenteLio
{
    /// <summary>
    /// The latest time up to which a ground sensor's values have been read.
    /// </summary>
    public interface IBeldazaUpperPointTimeSerieBoundary
    {
        DateTime MaxDate { get; set; }
    }
}
