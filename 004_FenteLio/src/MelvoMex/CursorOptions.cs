namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Which features of a layer a cursor visits; any other value visits the whole feature class.
    /// </summary>
    public enum CursorOptions
    {
        SelectedOnly,
        UnselectedOnly,
        AutoRelease
    }
}
