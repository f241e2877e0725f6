/*
 * Wraps a color picker in a user control, exposing its value as Color and relaying the picker's
 * change notifications through ValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.GraphControls.Settings
{
	public partial class ColorSettingControl : UserControl
	{
		public ColorSettingControl()
		{
			InitializeComponent();
		}
		
		public Color Color
		{
			set
			{
				this.colorControl.Value = value;
			}
			get
			{
				return this.colorControl.Value;
			}
		}
		
		public event EventHandler ValueChanged;

		void ColorControlValueChanged(object sender, EventArgs e)
		{
			// Passes the picker's sender and arguments on unchanged; nothing is raised when no
			// handler is subscribed.
			if (this.ValueChanged != null)
				this.ValueChanged(sender, e);
		}

	}
}
