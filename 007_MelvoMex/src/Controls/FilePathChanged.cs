/*
 * Declares a callback signature that takes a single new path string.
 */
namespace MelvoMex.Controls
{
    public delegate void FilePathChanged(string newPath);
}
