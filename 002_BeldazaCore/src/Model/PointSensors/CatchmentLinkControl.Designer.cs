namespace Beldaza.Core.Model.PointSensors
{
    partial class CatchmentLinkControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.DataGridView dgvCatchments;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCatchments;
        private MelvoMex.Controls.TableContentCombobox cmbCatchments;
        private System.Windows.Forms.Panel pnlListToolbar;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatchmentLinkControl));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.dgvCatchments = new System.Windows.Forms.DataGridView();
            this.colCatchments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmbCatchments = new MelvoMex.Controls.TableContentCombobox(this.components);
            this.pnlListToolbar = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCatchments)).BeginInit();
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
            // dgvCatchments
            // 
            this.dgvCatchments.AllowUserToAddRows = false;
            this.dgvCatchments.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dgvCatchments, "dgvCatchments");
            this.dgvCatchments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCatchments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCatchments});
            this.dgvCatchments.Name = "dgvCatchments";
            this.dgvCatchments.RowHeadersVisible = false;
            this.dgvCatchments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // colCatchments
            // 
            this.colCatchments.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colCatchments, "colCatchments");
            this.colCatchments.Name = "colCatchments";
            this.colCatchments.ReadOnly = true;
            // 
            // cmbCatchments
            // 
            resources.ApplyResources(this.cmbCatchments, "cmbCatchments");
            this.cmbCatchments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCatchments.FormattingEnabled = true;
            this.cmbCatchments.Name = "cmbCatchments";
            this.cmbCatchments.UniqueValues = false;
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
            // CatchmentLinkControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvCatchments);
            this.Controls.Add(this.cmbCatchments);
            this.Controls.Add(this.pnlListToolbar);
            this.Name = "CatchmentLinkControl";
            this.Load += new System.EventHandler(this.CatchmentLinkControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCatchments)).EndInit();
            this.pnlListToolbar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
