namespace FenteLio
{
    /// <summary>
    /// An animatable fed by one file service.
    /// </summary>
    public interface IBeldazaSingleFileSourceAnimatable : IBeldazaAnimatable
    {
        IBeldazaFileService FileService { get; set; }
    }
}
