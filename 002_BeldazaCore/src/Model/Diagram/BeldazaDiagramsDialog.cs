/*
 * Modeless dialog that lists the application's diagrams in a checked list, with add, delete,
 * select-all, show, hide, help and close buttons. Two mediators drive the list: SelectListMediator
 * handles select and unselect all, and DiagramListMediator binds the list to the Diagrams dataset
 * and handles add and delete. Application and Diagrams must be set before the form loads, because
 * OnLoad hands them to the mediator. Definitions are saved after each add or delete and again when
 * the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Beldaza.Core.Help;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Model.Diagram
{
    /// <summary>
    /// Диалоговое окно управления списком диаграмм
    /// </summary>
    public class BeldazaDiagramsDialog : StandardApplicationDialog
    {
        readonly SelectListMediator m_selectMediator;
        private readonly DiagramListMediator m_diagramListMediator;

        private IContainer components;
        private ImageList imageList;
        private ToolTip toolTip;
        private GroupBox gbSensors;
        private Panel pnlListToolbar;
        private Button btnDelete;
        private Button btnClose;
        private Button btnUnselectAll;
        private Button btnSelectAll;
        private Button btnAdd;
        private Button btnHide;
        private Button btnShow;
        private CheckedListBox clbItems;
        private Button btnHelp;

        /// <summary>
        ///  Инициализирует новый экземпляр класса <see cref="BeldazaDiagramsDialog"/>.
        /// </summary>
        public BeldazaDiagramsDialog()
        {
            InitializeComponent();

            m_selectMediator = new SelectListMediator { ItemsList = clbItems, SelectAllButton = btnSelectAll, UnselectAllButton = btnUnselectAll };

            // Renaming is turned off by passing no button; new IDs are limited to 100 characters,
            // and both the default ID and the prompt text are empty.
            m_diagramListMediator = new DiagramListMediator
                                              {
                                                  DeleteButton = btnDelete,
                                                  AddButton = btnAdd,
                                                  ItemsList = clbItems,
                                                  MaxIdLength = 100,
                                                  NewNameDialogText = "",
                                                  DefaultItemId = "",
                                                  RenameButton = null
                                              };
        }

        /// <summary>
        /// Help code
        /// </summary>
        protected override BeldazaHelpCode HelpCode
        {
            get { return BeldazaHelpCode.ListDiagrams; }
        }

        /// <summary>
        /// Свойство для доступа к текущему приложению.
        /// </summary>
        public IBeldazaApplication Application { get; set; }

        private IEsriDiagramContext DiagramContext
        {
            get { return (IEsriDiagramContext)Application.ApplicationContext; }
        }

        /// <summary>
        /// Все диаграммы приложения
        /// </summary>
        public IBeldazaDiagrams Diagrams { get; set; }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Mediator setup happens here rather than in the constructor because Application and
            // Diagrams are assigned only after construction.
            base.OnLoad(e);

            try
            {
                m_selectMediator.Initialize();

                m_diagramListMediator.Application = Application;
                m_diagramListMediator.Dataset = Diagrams;
                m_diagramListMediator.Initialize();

                // Subscribed after the mediator is initialized, so any click handlers it attached
                // during Initialize run before this save.
                btnAdd.Click += btnEditClick;
                btnDelete.Click += btnEditClick;

                // The add, delete and selection buttons are locked while an animation runs; the
                // state is read once, at load.
                pnlListToolbar.Enabled = !Application.Logics.Animator.IsAnimating;
            }
            catch (Exception ex)
            {
                // Any setup failure is shown as a message, and the dialog stays open.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void DoCustomDispose()
        {
            m_selectMediator.Dispose();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            // Acts on the mediator's EnabledItems, not on the highlighted row; diagrams whose
            // window is already shown are left as they are.
            foreach (var diagram in m_diagramListMediator.EnabledItems)
            {
                DiagramContext.ShowDiagramIfHidden(diagram.EsriDiagram);
            }
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            foreach (var diagram in m_diagramListMediator.EnabledItems)
            {
                DiagramContext.HideDiagramIfVisible(diagram.EsriDiagram);
            }
        }

        private void btnEditClick(Object sender, EventArgs e)
        {
            try
            {
                // Saving first persists the added or deleted definition; UpdateChecked then
                // refreshes the check marks in the list.
                Diagrams.Save();
                m_diagramListMediator.UpdateChecked();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void BeldazaDiagramsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A save error is reported but does not cancel closing, since e.Cancel is never
                // set.
                Diagrams.Save();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Designer layout. Texts, sizes and tooltips come from the form's resources, and only
        /// Hide, Show, Close and Help get click handlers here, since Add and Delete are wired in
        /// OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(BeldazaDiagramsDialog));
            imageList = new ImageList(components);
            toolTip = new ToolTip(components);
            btnDelete = new Button();
            btnAdd = new Button();
            btnSelectAll = new Button();
            btnUnselectAll = new Button();
            gbSensors = new GroupBox();
            clbItems = new CheckedListBox();
            btnHide = new Button();
            btnShow = new Button();
            pnlListToolbar = new Panel();
            btnClose = new Button();
            btnHelp = new Button();
            gbSensors.SuspendLayout();
            pnlListToolbar.SuspendLayout();
            SuspendLayout();
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.FromArgb(212, 208, 200);
            imageList.Images.SetKeyName(0, "add.bmp");
            imageList.Images.SetKeyName(1, "delete.bmp");
            imageList.Images.SetKeyName(2, "movedown.bmp");
            imageList.Images.SetKeyName(3, "moveup.bmp");
            imageList.Images.SetKeyName(4, "select.bmp");
            imageList.Images.SetKeyName(5, "unselect.bmp");
            imageList.Images.SetKeyName(6, "Rename.bmp");
            imageList.Images.SetKeyName(7, "FindOnMap.bmp");
            imageList.Images.SetKeyName(8, "SelectOnMap.bmp");
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.ImageList = imageList;
            btnDelete.Name = "btnDelete";
            toolTip.SetToolTip(btnDelete, resources.GetString("btnDelete.ToolTip"));
            btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            resources.ApplyResources(btnAdd, "btnAdd");
            btnAdd.ImageList = imageList;
            btnAdd.Name = "btnAdd";
            toolTip.SetToolTip(btnAdd, resources.GetString("btnAdd.ToolTip"));
            btnAdd.UseVisualStyleBackColor = true;
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(btnSelectAll, "btnSelectAll");
            btnSelectAll.ImageList = imageList;
            btnSelectAll.Name = "btnSelectAll";
            toolTip.SetToolTip(btnSelectAll, resources.GetString("btnSelectAll.ToolTip"));
            btnSelectAll.UseVisualStyleBackColor = true;
            // 
            // btnUnselectAll
            // 
            resources.ApplyResources(btnUnselectAll, "btnUnselectAll");
            btnUnselectAll.ImageList = imageList;
            btnUnselectAll.Name = "btnUnselectAll";
            toolTip.SetToolTip(btnUnselectAll, resources.GetString("btnUnselectAll.ToolTip"));
            btnUnselectAll.UseVisualStyleBackColor = true;
            // 
            // gbSensors
            // 
            resources.ApplyResources(gbSensors, "gbSensors");
            gbSensors.Controls.Add(clbItems);
            gbSensors.Controls.Add(btnHide);
            gbSensors.Controls.Add(btnShow);
            gbSensors.Controls.Add(pnlListToolbar);
            gbSensors.Name = "gbSensors";
            gbSensors.TabStop = false;
            toolTip.SetToolTip(gbSensors, resources.GetString("gbSensors.ToolTip"));
            // 
            // clbItems
            // 
            resources.ApplyResources(clbItems, "clbItems");
            clbItems.CheckOnClick = true;
            clbItems.FormattingEnabled = true;
            clbItems.Name = "clbItems";
            toolTip.SetToolTip(clbItems, resources.GetString("clbItems.ToolTip"));
            // 
            // btnHide
            // 
            resources.ApplyResources(btnHide, "btnHide");
            btnHide.Name = "btnHide";
            toolTip.SetToolTip(btnHide, resources.GetString("btnHide.ToolTip"));
            btnHide.UseVisualStyleBackColor = true;
            btnHide.Click += btnHide_Click;
            // 
            // btnShow
            // 
            resources.ApplyResources(btnShow, "btnShow");
            btnShow.Name = "btnShow";
            toolTip.SetToolTip(btnShow, resources.GetString("btnShow.ToolTip"));
            btnShow.UseVisualStyleBackColor = true;
            btnShow.Click += btnShow_Click;
            // 
            // pnlListToolbar
            // 
            resources.ApplyResources(pnlListToolbar, "pnlListToolbar");
            pnlListToolbar.Controls.Add(btnUnselectAll);
            pnlListToolbar.Controls.Add(btnSelectAll);
            pnlListToolbar.Controls.Add(btnAdd);
            pnlListToolbar.Controls.Add(btnDelete);
            pnlListToolbar.Name = "pnlListToolbar";
            toolTip.SetToolTip(pnlListToolbar, resources.GetString("pnlListToolbar.ToolTip"));
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Name = "btnClose";
            toolTip.SetToolTip(btnClose, resources.GetString("btnClose.ToolTip"));
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            toolTip.SetToolTip(btnHelp, resources.GetString("btnHelp.ToolTip"));
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            // 
            // BeldazaDiagramsDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnHelp);
            Controls.Add(btnClose);
            Controls.Add(gbSensors);
            Name = "BeldazaDiagramsDialog";
            toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            FormClosing += BeldazaDiagramsDialog_FormClosing;
            gbSensors.ResumeLayout(false);
            pnlListToolbar.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Освобождает ресурсы диалога.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs on both dispose paths, before the designer components and the base form are
            // released.
            DoCustomDispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
