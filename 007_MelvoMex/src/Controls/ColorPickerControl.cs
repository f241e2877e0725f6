/*
 * A picker control whose value is a Color, starting at white, reading and writing the base
 * picker's value.
 */
using System.Drawing;
using System.Windows.Forms;
using MelvoMex.Properties;

namespace MelvoMex.Controls
{
  internal class ColorPickerControl : PickerControl
  {
    public ColorPickerControl()
      : base(typeof(Color))
    {
      Value = Color.White;
    }

    public new Color Value
    {
      get { return (Color)base.Value; }
      set { base.Value = value; }
    }
  }
}
