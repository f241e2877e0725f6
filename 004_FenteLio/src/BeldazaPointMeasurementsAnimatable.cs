namespace FenteLio
{
    /// <summary>
    /// Uploads the point measurements of the ground sensors while an animation runs.
    /// </summary>
    public interface IBeldazaPointMeasurementsAnimatable : IBeldazaSingleFileSourceAnimatable
    {
    }

    /// <summary>
    /// Creates the point measurements animatable for the animation mode.
    /// </summary>
    public interface IBeldazaPointMeasurementAnimatableFactory
    {
    }
}
