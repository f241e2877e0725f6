using System.Windows.Forms;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// How a list control adds a new item, e.g. by asking the user for its name.
    /// </summary>
    public interface INewListItemStrategy
    {
        /// <summary>
        /// Owner of the dialogs that AddItem shows.
        /// </summary>
        IWin32Window OwnerWindow { get; set; }
        void AddItem();
    }
}
