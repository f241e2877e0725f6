namespace Beldaza.Core.Measurements.Catchment
{
	internal partial class AddCatchmentDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblCatchmentFilePath;
		private System.Windows.Forms.TextBox txtCatchmentFilePath;
		private System.Windows.Forms.Button btnOpenFromDialog;
		private System.Windows.Forms.GroupBox gbCatchmentName;
		private System.Windows.Forms.TextBox txtCatchmentManualName;
		private System.Windows.Forms.RadioButton rbSpecifyNameManually;
		private System.Windows.Forms.RadioButton rbChooseNameFromField;
		private MelvoMex.Controls.TableFieldsCombobox cmbCatchmentFields;
		private System.Windows.Forms.Button btnHelp;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddCatchmentDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.lblCatchmentFilePath = new System.Windows.Forms.Label();
			this.txtCatchmentFilePath = new System.Windows.Forms.TextBox();
			this.btnOpenFromDialog = new System.Windows.Forms.Button();
			this.gbCatchmentName = new System.Windows.Forms.GroupBox();
			this.cmbCatchmentFields = new MelvoMex.Controls.TableFieldsCombobox();
			this.txtCatchmentManualName = new System.Windows.Forms.TextBox();
			this.rbSpecifyNameManually = new System.Windows.Forms.RadioButton();
			this.rbChooseNameFromField = new System.Windows.Forms.RadioButton();
			this.btnHelp = new System.Windows.Forms.Button();
			this.gbCatchmentName.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// lblCatchmentFilePath
			// 
			resources.ApplyResources(this.lblCatchmentFilePath, "lblCatchmentFilePath");
			this.lblCatchmentFilePath.Name = "lblCatchmentFilePath";
			// 
			// txtCatchmentFilePath
			// 
			resources.ApplyResources(this.txtCatchmentFilePath, "txtCatchmentFilePath");
			this.txtCatchmentFilePath.Name = "txtCatchmentFilePath";
			this.txtCatchmentFilePath.ReadOnly = true;
			// 
			// btnOpenFromDialog
			// 
			resources.ApplyResources(this.btnOpenFromDialog, "btnOpenFromDialog");
			this.btnOpenFromDialog.Name = "btnOpenFromDialog";
			this.btnOpenFromDialog.UseVisualStyleBackColor = true;
			this.btnOpenFromDialog.Click += new System.EventHandler(this.btnOpenFromDialog_Click);
			// 
			// gbCatchmentName
			// 
			resources.ApplyResources(this.gbCatchmentName, "gbCatchmentName");
			this.gbCatchmentName.Controls.Add(this.cmbCatchmentFields);
			this.gbCatchmentName.Controls.Add(this.txtCatchmentManualName);
			this.gbCatchmentName.Controls.Add(this.rbSpecifyNameManually);
			this.gbCatchmentName.Controls.Add(this.rbChooseNameFromField);
			this.gbCatchmentName.Name = "gbCatchmentName";
			this.gbCatchmentName.TabStop = false;
			// 
			// cmbCatchmentFields
			// 
			resources.ApplyResources(this.cmbCatchmentFields, "cmbCatchmentFields");
			this.cmbCatchmentFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCatchmentFields.Filter = MelvoMex.Controls.TableFieldTypeFilter.All;
			this.cmbCatchmentFields.FormattingEnabled = true;
			this.cmbCatchmentFields.Name = "cmbCatchmentFields";
			this.cmbCatchmentFields.Table = null;
			// 
			// txtCatchmentManualName
			// 
			resources.ApplyResources(this.txtCatchmentManualName, "txtCatchmentManualName");
			this.txtCatchmentManualName.Name = "txtCatchmentManualName";
			// 
			// rbSpecifyNameManually
			// 
			resources.ApplyResources(this.rbSpecifyNameManually, "rbSpecifyNameManually");
			this.rbSpecifyNameManually.Name = "rbSpecifyNameManually";
			this.rbSpecifyNameManually.UseVisualStyleBackColor = true;
			this.rbSpecifyNameManually.CheckedChanged += new System.EventHandler(this.OnCatchmentNameSpecificationWayChanged);
			// 
			// rbChooseNameFromField
			// 
			resources.ApplyResources(this.rbChooseNameFromField, "rbChooseNameFromField");
			this.rbChooseNameFromField.Checked = true;
			this.rbChooseNameFromField.Name = "rbChooseNameFromField";
			this.rbChooseNameFromField.TabStop = true;
			this.rbChooseNameFromField.UseVisualStyleBackColor = true;
			this.rbChooseNameFromField.CheckedChanged += new System.EventHandler(this.OnCatchmentNameSpecificationWayChanged);
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// AddCatchmentDialog
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.gbCatchmentName);
			this.Controls.Add(this.btnOpenFromDialog);
			this.Controls.Add(this.txtCatchmentFilePath);
			this.Controls.Add(this.lblCatchmentFilePath);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "AddCatchmentDialog";
			this.gbCatchmentName.ResumeLayout(false);
			this.gbCatchmentName.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
