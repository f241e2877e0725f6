/*
 * Binds a FolderPathControl's Text to a property of T. With no item the text becomes DefaultValue,
 * an empty string unless replaced.
 */
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
    public class FolderPathControlBinding<T> : SingleControlBinding<FolderPathControl, T> where T : class
    {
        public FolderPathControlBinding(FolderPathControl control)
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
