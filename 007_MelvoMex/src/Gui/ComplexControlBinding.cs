/*
 * Binds any control that also implements IItemPresentingControl<T>. When there is no item, the
 * control's CurrentItem is cleared to null.
 */
using System.Windows.Forms;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
    public class ComplexControlBinding<TControl, T> : SingleControlBinding<TControl,T> 
        where TControl : Control 
        where T : class
    {
        public ComplexControlBinding(TControl control)
            : base(control)
        {
            DefaultValue = null;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the control does not implement
        /// IItemPresentingControl&lt;T&gt;.
        /// </summary>
        protected override void SetControlToDefault()
        {
            ((IItemPresentingControl<T>) Control).CurrentItem = default(T);
        }
    }
}
