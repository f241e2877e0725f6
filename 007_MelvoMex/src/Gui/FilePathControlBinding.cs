/*
 * Binds a FilePathControl's Text to a property of T. With no item the text becomes DefaultValue,
 * an empty string unless replaced.
 */
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
    public class FilePathControlBinding<T> : SingleControlBinding<FilePathControl, T> where T : class
    {
        public FilePathControlBinding(FilePathControl control)
            : base(control)
        {
            DefaultValue = string.Empty;
        }

        protected override void SetControlToDefault()
        {
            Control.Text = DefaultValue as string;
        }
    }
}
