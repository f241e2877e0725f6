/*
 * Binds a TextBox's Text to a property of T. With no item the text becomes DefaultValue, an empty
 * string unless replaced.
 */
using System.Windows.Forms;

namespace MelvoMex.Gui
{
    public class TextBoxBinding<T> : SingleControlBinding<TextBox, T> where T : class
    {
        public TextBoxBinding(TextBox control)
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
