/*
 * Keeps one DateTimePicker's value flowing into another. It transfers on every ValueChanged of the
 * source instead of the base class's Validated event, so the target follows each change.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace MelvoMex.Gui
{
    internal class DateTimeValueInheritance : ValueInheritanceBinding<DateTimePicker>
    {
        protected override void SubscribeChangeEvent()
        {
            SourceControl.ValueChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            if (SourceControl != null)
            {
                SourceControl.ValueChanged -= OnControlValidated;
            }
        }
    }
}
