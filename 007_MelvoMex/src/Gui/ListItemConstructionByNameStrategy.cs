/*
 * Adds a list item by asking the user for a name in a dialog. It creates a new item from the
 * mediator's dataset and gives it the trimmed name, then selects it in the list. An existing name
 * only shows a message.
 */
using System.Windows.Forms;
using FenteLio.MelvoMex;
using MelvoMex.Dialogs;
using MelvoMex.Properties;
using MelvoMex.Utils;

namespace MelvoMex.Gui
{
	public class ListItemConstructionByNameStrategy<T> : INewListItemStrategy where T: class, IDistinguishable, IRenamable
	{
		private readonly DatasetItemListControlMediator<T> m_datasetItemListControlMediator;

		public ListItemConstructionByNameStrategy(DatasetItemListControlMediator<T> datasetItemListControlMediator)
		{
			m_datasetItemListControlMediator = datasetItemListControlMediator;
		}

		/// <summary>
		/// The mediator's Initialize sets this to the list's form, so AddItem should run only after
		/// that.
		/// </summary>
		public IWin32Window OwnerWindow	{ get; set;	}
		private ISmartList<T> Items { get { return m_datasetItemListControlMediator.Dataset.Items; } }

		public void AddItem()
		{
			using (var d = new EnterStringValueDialog(m_datasetItemListControlMediator.NewNameDialogText, m_datasetItemListControlMediator.AddButton))
			{
				d.valueTextBox.MaxLength = m_datasetItemListControlMediator.MaxIdLength;
				if (d.ShowDialog(OwnerWindow) == DialogResult.OK)
				{
					string newTagId = d.valueTextBox.Text.Trim();
					if (m_datasetItemListControlMediator.Dataset.Exists(newTagId))
					{
						CommonUtils.ShowInfoMessage(OwnerWindow, Resources.ITEM_EXISTS);
						return;
					}
					// The dataset must also implement IObjectConstructorFactory<T>, or this cast
					// throws.
					T tag = ((IObjectConstructorFactory<T>)m_datasetItemListControlMediator.Dataset).CreateNewItem();
					tag.AssignId(newTagId);
					Items.Add(tag);
					// Selects by the id now on the item, which also makes it the mediator's
					// default id.
					m_datasetItemListControlMediator.SelectItemById(tag.ID);
				}
			}
		}
	}
}
