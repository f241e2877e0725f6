using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Gui;

namespace Beldaza.Core.Model.Diagram
{
    /// <summary>
    /// List mediator whose check boxes mirror each diagram's Enabled flag and whose add command
    /// opens CreateDiagramDialog.
    /// </summary>
    internal class DiagramListMediator : DatasetEnableableItemListMediator<IBeldazaDiagram>
    {
        #region Public methods and properties

        /// <summary>
        /// The cast throws if anything other than a CheckedListBox was assigned as the list.
        /// </summary>
        public new CheckedListBox ItemsList
        {
            get { return ((CheckedListBox) base.ItemsList); }
            set { base.ItemsList = value; }
        }

        public DiagramListMediator()
        {
            NewItemStrategy = new NewDiagramConstructionStrategy(this);
        }

        public IBeldazaApplication Application { get; set; }

        /// <summary>
        /// Application must be set before this call, because it is handed to the add strategy here.
        /// The boxes are checked before the ItemCheck handler is attached, so the initial checks
        /// are not written back to the diagrams.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            ((NewDiagramConstructionStrategy) NewItemStrategy).Application = Application;
            UpdateChecked();
            ItemsList.ItemCheck += ItemsList_ItemCheck;
        }

        /// <summary>
        /// Only checks boxes and never clears them. It relies on Items and the list's entries
        /// sharing the same order, since index i is used for both.
        /// </summary>
        public void UpdateChecked()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items [i].Enabled)
                {
                    ItemsList.SetItemChecked(i, true);
                }
            }
        }

        /// <summary>
        /// ItemCheck fires before the box changes. Setting NewValue back to CurrentValue cancels
        /// the click while an animation runs. Entries that are not diagrams are ignored.
        /// </summary>
        public void ItemsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (Application.Logics.Animator.IsAnimating)
            {
                e.NewValue = e.CurrentValue;
                return;
            }

            var diagram = ItemsList.Items [e.Index] as IBeldazaDiagram;
            if (diagram != null)
            {
                diagram.Enabled = (e.NewValue == CheckState.Checked);
            }
        }

        /// <summary>
        /// Reads the list's check marks rather than each diagram's Enabled flag.
        /// </summary>
        public IEnumerable<IBeldazaDiagram> EnabledItems
        {
            get { return ItemsList.CheckedItems.OfType<IBeldazaDiagram>(); }
        }

        public IEnumerable<IBeldazaDiagram> Selection
        {
            get { return SelectedItems; }
        }

        #endregion
    }

    /// <summary>
    /// Add command: it opens the create dialog with the current project's structure and the
    /// mediator's diagram set, then adds the result.
    /// </summary>
    internal class NewDiagramConstructionStrategy : INewListItemStrategy
    {
        private readonly DatasetItemListControlMediator<IBeldazaDiagram> m_datasetItemListControlMediator;

        #region Public methods and properties

        public NewDiagramConstructionStrategy(DatasetItemListControlMediator<IBeldazaDiagram> datasetItemListControlMediator)
        {
            m_datasetItemListControlMediator = datasetItemListControlMediator;
        }

        public IWin32Window OwnerWindow { get; set; }

        public IBeldazaApplication Application { get; set; }

        private IBeldazaStructure Structure
        {
            get { return Application.ProjectRepository.CurrentProject.Structure; }
        }

        private IBeldazaDiagrams Diagrams
        {
            get { return (IBeldazaDiagrams) m_datasetItemListControlMediator.Dataset; }
        }

        #endregion

        #region Interface implementation

        /// <summary>
        /// The dialog has already checked the name and validated the definition before returning
        /// OK. An empty name is replaced by a free one from the set. The new diagram is selected
        /// only when Add returns one.
        /// </summary>
        public void AddItem()
        {
            using (var dlg = new CreateDiagramDialog {Structure = Structure, Diagrams = Diagrams})
            {
                if (dlg.ShowDialog(OwnerWindow) != DialogResult.OK)
                {
                    return;
                }

                IBeldazaDiagramDefinition def = dlg.DiagramDefinition;
                if (def == null)
                {
                    throw new Exception("diagram definition is not created");
                }

                if (string.IsNullOrEmpty(def.Name))
                {
                    def.Name = Diagrams.GetFreeName();
                }

                IBeldazaDiagram diagram = Diagrams.Add(def);
                if (diagram != null)
                {
                    m_datasetItemListControlMediator.SelectItemById(diagram.ID);
                }
            }
        }

        #endregion
    }

}
