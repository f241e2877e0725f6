using MelvoMex;

namespace MelvoMex.Controls
{
    partial class ItemSelectionControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private readonly SelectedItemsListStrategy m_selectedItemsListStrategy;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemSelectionControl));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlListToolbar = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstSelectedItems = new System.Windows.Forms.ListBox();
            this.cmbAvailableItems = new TableContentCombobox(this.components);
            this.pnlMain.SuspendLayout();
            this.pnlListToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageList.Images.SetKeyName(0, "add.bmp");
            this.imageList.Images.SetKeyName(1, "delete.bmp");
            this.imageList.Images.SetKeyName(2, "movedown.bmp");
            this.imageList.Images.SetKeyName(3, "moveup.bmp");
            this.imageList.Images.SetKeyName(4, "select.bmp");
            this.imageList.Images.SetKeyName(5, "unselect.bmp");
            this.imageList.Images.SetKeyName(6, "Rename.bmp");
            this.imageList.Images.SetKeyName(7, "FindOnMap.bmp");
            this.imageList.Images.SetKeyName(8, "SelectOnMap.bmp");
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Controls.Add(this.pnlListToolbar);
            this.pnlMain.Controls.Add(this.lstSelectedItems);
            this.pnlMain.Controls.Add(this.cmbAvailableItems);
            this.pnlMain.Name = "pnlMain";
            // 
            // pnlListToolbar
            // 
            resources.ApplyResources(this.pnlListToolbar, "pnlListToolbar");
            this.pnlListToolbar.Controls.Add(this.btnDelete);
            this.pnlListToolbar.Controls.Add(this.btnAdd);
            this.pnlListToolbar.Name = "pnlListToolbar";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.ImageList = this.imageList;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.ImageList = this.imageList;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // lstSelectedItems
            // 
            resources.ApplyResources(this.lstSelectedItems, "lstSelectedItems");
            this.lstSelectedItems.Name = "lstSelectedItems";
            // 
            // cmbAvailableItems
            // 
            resources.ApplyResources(this.cmbAvailableItems, "cmbAvailableItems");
            this.cmbAvailableItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAvailableItems.FormattingEnabled = true;
            this.cmbAvailableItems.Name = "cmbAvailableItems";
            this.cmbAvailableItems.UniqueValues = false;
            // 
            // ItemSelectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "ItemSelectionControl";
            this.pnlMain.ResumeLayout(false);
            this.pnlListToolbar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlListToolbar;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstSelectedItems;
        private TableContentCombobox cmbAvailableItems;
    }
}
