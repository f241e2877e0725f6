namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Counts values as they come, for the class breaks of a result raster.
    /// </summary>
    public interface IDynamicResultHistogram
    {
        void AddValue(double currentValue);

        /// <summary>
        /// The counted values in ascending order and how often each occurred.
        /// </summary>
        void GetHistogramValues(out double[] values, out long[] frequencies);
    }
}
