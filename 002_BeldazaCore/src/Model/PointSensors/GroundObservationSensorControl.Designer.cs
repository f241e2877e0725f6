namespace Beldaza.Core.Model.PointSensors
{
    partial class GroundObservationSensorControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lblYPosition;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroundObservationSensorControl));
            this.cmbSensorType = new MelvoMex.Controls.DomainValuesCombobox(this.components);
            this.lblSensorType = new System.Windows.Forms.Label();
            this.grbPosition = new System.Windows.Forms.GroupBox();
            this.chbSelectOnMap = new System.Windows.Forms.CheckBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.nmY = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.nmX = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.lblStationCode = new System.Windows.Forms.Label();
            this.txtStationCode = new System.Windows.Forms.TextBox();
            this.cmbGroundMeasurementType = new MelvoMex.Controls.DomainValuesCombobox(this.components);
            this.lblGroundMeasurementsType = new System.Windows.Forms.Label();
            lblYPosition = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblXPosition = new System.Windows.Forms.Label();
            this.grbPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblYPosition
            // 
            resources.ApplyResources(lblYPosition, "lblYPosition");
            lblYPosition.Name = "lblYPosition";
            // 
            // lblXPosition
            // 
            resources.ApplyResources(lblXPosition, "lblXPosition");
            lblXPosition.Name = "lblXPosition";
            // 
            // cmbSensorType
            // 
            resources.ApplyResources(this.cmbSensorType, "cmbSensorType");
            this.cmbSensorType.CanNullValue = false;
            this.cmbSensorType.Domain = null;
            this.cmbSensorType.DomainNamesFilter = null;
            this.cmbSensorType.DomainValuesFilter = null;
            this.cmbSensorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSensorType.FormattingEnabled = true;
            this.cmbSensorType.MaxViewNames = 8;
            this.cmbSensorType.Name = "cmbSensorType";
            this.cmbSensorType.SelectedDomainIndex = -1;
            this.cmbSensorType.SelectedDomainName = null;
            this.cmbSensorType.SelectedDomainValue = null;
            // 
            // lblSensorType
            // 
            resources.ApplyResources(this.lblSensorType, "lblSensorType");
            this.lblSensorType.Name = "lblSensorType";
            // 
            // grbPosition
            // 
            resources.ApplyResources(this.grbPosition, "grbPosition");
            this.grbPosition.Controls.Add(this.chbSelectOnMap);
            this.grbPosition.Controls.Add(lblYPosition);
            this.grbPosition.Controls.Add(lblXPosition);
            this.grbPosition.Controls.Add(this.nmY);
            this.grbPosition.Controls.Add(this.nmX);
            this.grbPosition.Name = "grbPosition";
            this.grbPosition.TabStop = false;
            // 
            // chbSelectOnMap
            // 
            resources.ApplyResources(this.chbSelectOnMap, "chbSelectOnMap");
            this.chbSelectOnMap.ImageList = this.imageList;
            this.chbSelectOnMap.Name = "chbSelectOnMap";
            this.chbSelectOnMap.UseVisualStyleBackColor = true;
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
            // nmY
            // 
            resources.ApplyResources(this.nmY, "nmY");
            this.nmY.Max = double.MaxValue;
            this.nmY.Min = double.MinValue;
            this.nmY.Name = "nmY";
            this.nmY.Precision = -1;
            this.nmY.Value = null;
            // 
            // nmX
            // 
            resources.ApplyResources(this.nmX, "nmX");
            this.nmX.Max = double.MaxValue;
            this.nmX.Min = double.MinValue;
            this.nmX.Name = "nmX";
            this.nmX.Precision = -1;
            this.nmX.Value = null;
            // 
            // lblStationCode
            // 
            resources.ApplyResources(this.lblStationCode, "lblStationCode");
            this.lblStationCode.Name = "lblStationCode";
            // 
            // txtStationCode
            // 
            resources.ApplyResources(this.txtStationCode, "txtStationCode");
            this.txtStationCode.Name = "txtStationCode";
            // 
            // cmbGroundMeasurementType
            // 
            resources.ApplyResources(this.cmbGroundMeasurementType, "cmbGroundMeasurementType");
            this.cmbGroundMeasurementType.CanNullValue = false;
            this.cmbGroundMeasurementType.Domain = null;
            this.cmbGroundMeasurementType.DomainNamesFilter = null;
            this.cmbGroundMeasurementType.DomainValuesFilter = null;
            this.cmbGroundMeasurementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroundMeasurementType.FormattingEnabled = true;
            this.cmbGroundMeasurementType.MaxViewNames = 8;
            this.cmbGroundMeasurementType.Name = "cmbGroundMeasurementType";
            this.cmbGroundMeasurementType.SelectedDomainIndex = -1;
            this.cmbGroundMeasurementType.SelectedDomainName = null;
            this.cmbGroundMeasurementType.SelectedDomainValue = null;
            // 
            // lblGroundMeasurementsType
            // 
            resources.ApplyResources(this.lblGroundMeasurementsType, "lblGroundMeasurementsType");
            this.lblGroundMeasurementsType.Name = "lblGroundMeasurementsType";
            // 
            // GroundObservationSensorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cmbSensorType);
            this.Controls.Add(this.lblSensorType);
            this.Controls.Add(this.grbPosition);
            this.Controls.Add(this.lblStationCode);
            this.Controls.Add(this.txtStationCode);
            this.Controls.Add(this.cmbGroundMeasurementType);
            this.Controls.Add(this.lblGroundMeasurementsType);
            this.Name = "GroundObservationSensorControl";
            resources.ApplyResources(this, "$this");
            this.grbPosition.ResumeLayout(false);
            this.grbPosition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private MelvoMex.Controls.DomainValuesCombobox cmbSensorType;
        private System.Windows.Forms.Label lblSensorType;
        private System.Windows.Forms.GroupBox grbPosition;
        private System.Windows.Forms.CheckBox chbSelectOnMap;
        private MelvoMex.Controls.SmartNumericControl nmY;
        private MelvoMex.Controls.SmartNumericControl nmX;
        private System.Windows.Forms.Label lblStationCode;
        private System.Windows.Forms.TextBox txtStationCode;
        private MelvoMex.Controls.DomainValuesCombobox cmbGroundMeasurementType;
        private System.Windows.Forms.Label lblGroundMeasurementsType;
        private System.Windows.Forms.ImageList imageList;
    }
}
