/*
 * Binds a TrackBar's position to a property of T, writing back on every ValueChanged.
 */
using System.Windows.Forms;

namespace MelvoMex.Gui
{
    public class ScrollerBinding<T> : SingleControlBinding<TrackBar, T> where T : class
    {
        public ScrollerBinding(TrackBar control)
            : base(control)
        {
            DefaultValue = 0;
        }

        protected override void SetControlToDefault()
        {
            // DefaultValue must be a boxed int, 0 unless replaced. If the value lies outside the
            // bar's Minimum..Maximum range, setting it throws.
            Control.Value = (int)DefaultValue;
        }

        protected override void SubscribeChangeEvent()
        {
            Control.ValueChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            Control.ValueChanged -= OnControlValidated;
        }
    }
}
