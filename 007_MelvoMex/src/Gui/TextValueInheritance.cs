/*
 * Copies text from one control to another on every TextChanged of the source, instead of only when
 * the source is validated.
 */
namespace MelvoMex.Gui
{
    internal class TextValueInheritance : ValueInheritanceBinding<System.Windows.Forms.Control>
    {
        protected override void SubscribeChangeEvent()
        {
            SourceControl.TextChanged += OnControlValidated;
        }

        protected override void UnsubscribeChangeEvent()
        {
            if (SourceControl != null)
            {
                SourceControl.TextChanged -= OnControlValidated;
            }
        }
    }
}
