using System;
using System.ComponentModel;
using System.Windows.Forms;
using MelvoMex.Dialogs;

namespace Beldaza.Core.Project
{
    partial class OpenProjectDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code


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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OpenProjectDialog));
            this.btnOpenFromDialog = new Button();
            this.txtDatabaseFilePath = new TextBox();
            this.lblDatabaseFilePath = new Label();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.SuspendLayout();

            resources.ApplyResources(this.btnOpenFromDialog, "btnOpenFromDialog");
            this.btnOpenFromDialog.Name = "btnOpenFromDialog";
            this.btnOpenFromDialog.UseVisualStyleBackColor = true;
            this.btnOpenFromDialog.Click += new EventHandler(this.BtnOpenFromDialogClick);

            resources.ApplyResources(this.txtDatabaseFilePath, "txtDatabaseFilePath");
            this.txtDatabaseFilePath.Name = "txtDatabaseFilePath";
            this.txtDatabaseFilePath.ReadOnly = true;

            resources.ApplyResources(this.lblDatabaseFilePath, "lblDatabaseFilePath");
            this.lblDatabaseFilePath.Name = "lblDatabaseFilePath";

            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;

            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnOpenFromDialog);
            this.Controls.Add(this.txtDatabaseFilePath);
            this.Controls.Add(this.lblDatabaseFilePath);
            this.Name = "OpenProjectDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        private Button btnOpenFromDialog;
        private TextBox txtDatabaseFilePath;
        private Label lblDatabaseFilePath;
        private Button btnCancel;
        private Button btnOk;
    }
}
