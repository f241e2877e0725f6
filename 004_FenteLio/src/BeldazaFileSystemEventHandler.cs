namespace FenteLio
{
    /// <summary>
    /// Handles a file created or changed in a tracked directory.
    /// </summary>
    public delegate void BeldazaFileSystemEventHandler(object sender, BeldazaFileSystemEventArgs e);
}
