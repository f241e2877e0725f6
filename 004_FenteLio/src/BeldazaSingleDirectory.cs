namespace FenteLio
{
    /// <summary>
    /// A file service over the files of one directory.
    /// </summary>
    public interface IBeldazaSingleDirectoryFileService : IBeldazaFileService
    {
        string DirectoryPath { get; set; }
    }

    /// <summary>
    /// A file enumerator over the files of one directory.
    /// </summary>
    public interface IBeldazaSingleDirectoryFileEnumerator : IBeldazaFileEnumerator
    {
        string DirectoryPath { get; set; }
    }

    /// <summary>
    /// A changes tracker that watches one directory.
    /// </summary>
    public interface IBeldazaSingleDirectoryFileChangesTracker : IBeldazaFileSystemChangesTracker
    {
        string DirectoryPath { get; set; }
    }
}
