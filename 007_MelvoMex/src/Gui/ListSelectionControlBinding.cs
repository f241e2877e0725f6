/*
 * Binds an ItemSelectionControl's selected items to a property of T. No change event is hooked, so
 * the item is updated from the control only when UpdateItemByControl is called.
 */
using System.ComponentModel;
using MelvoMex.Controls;

namespace MelvoMex.Gui
{
    public class ListSelectionControlBinding<T> : SingleControlBinding<ItemSelectionControl, T> where T : class
    {
        public ListSelectionControlBinding(ItemSelectionControl control)
            : base(control)
        {
            DefaultValue = new BindingList<string>();
        }

        protected override void SetControlToDefault()
        {
            Control.SelectedItems = (BindingList<string>) DefaultValue;
        }

        protected override void SubscribeChangeEvent()
        {
        }

        protected override void UnsubscribeChangeEvent()
        {
        }
    }
}
