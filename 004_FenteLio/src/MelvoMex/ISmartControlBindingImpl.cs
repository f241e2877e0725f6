using System.Collections.Generic;
using System.Windows.Forms;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Non-generic side of a control binding, used to find which controls a binding reads from and
    /// to push control values back to the item.
    /// </summary>
    public interface ISmartControlBindingImpl
    {
        /// <summary>
        /// Gets the enumerable collection of names of controls which we depend on via this binding 
        /// </summary>
        IEnumerable<string> ControlNames { get; }

        /// <summary>
        /// Determines whether the specified control is used in the binding
        /// </summary>
        bool DependsOnControl(Control control);

        /// <summary>
        /// Updates the data item with the value of its associated control
        /// </summary>
        void UpdateItemByControl();
    }
}
