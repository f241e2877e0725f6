namespace FOG.GraphControls.Settings
{
	partial class ColorSettingControl
	{
		private System.ComponentModel.IContainer components = null;
		private MelvoMex.Controls.ColorPickerControl colorControl;
		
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorSettingControl));
			this.colorControl = new MelvoMex.Controls.ColorPickerControl();
			this.SuspendLayout();
			// 
			// colorControl
			// 
			this.colorControl.BackColor = System.Drawing.SystemColors.Window;
			this.colorControl.Context = null;
			resources.ApplyResources(this.colorControl, "colorControl");
			this.colorControl.ForeColor = System.Drawing.SystemColors.WindowText;
			this.colorControl.Name = "colorControl";
			this.colorControl.ReadOnly = false;
			this.colorControl.Value = System.Drawing.Color.White;
			this.colorControl.ValueChanged += new System.EventHandler(this.ColorControlValueChanged);
			// 
			// ColorSettingControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.colorControl);
			this.Name = "ColorSettingControl";
			this.ResumeLayout(false);
		}
	}
}
