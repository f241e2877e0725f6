/*
 * A progress bar that stores its position and message, displays nothing, and never reports
 * cancellation.
 */
namespace MelvoMex.ProgressBar
{
    public class DummyProgressBar : SmartProgressBar
    {
        protected override double Current
        {
            get
            {
                return m_current;
            }

            set
            {
                m_current = value;
            }
        }

        public override string Message
        {
            get; set;
        }
    }
}
