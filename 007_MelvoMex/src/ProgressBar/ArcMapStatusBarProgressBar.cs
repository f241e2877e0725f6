/*
 * Drives the progress bar of an ArcObjects IStatusBar. Initialize shows the bar with a range from
 * zero to the rounded maximum and a step of one. Each change of Current becomes a Step call when
 * the value rises by exactly one, or a direct Position assignment otherwise. Hide hides the bar
 * and clears message pane zero. Dispose drops the status bar reference, so later Message or
 * Current writes throw InvalidOperationException.
 */
using System;
using ESRI.ArcGIS.esriSystem;

namespace MelvoMex.ProgressBar
{
    public class ArcMapStatusBarProgressBar : SmartProgressBar
    {
        #region Fields
        
        private IStatusBar m_statusBar;

        #endregion

        #region Constructors

        public ArcMapStatusBarProgressBar(IStatusBar statusBar)
        {
            m_statusBar = statusBar;
        }

        #endregion

        #region Properties

        public override string Message
        {
            get
            {
                ValidateStatusBar();

                return m_statusBar.ProgressBar.Message;
            }

            set
            {
                ValidateStatusBar();

                m_statusBar.ProgressBar.Message = value;
            }
        }

        protected override double Current
        {
            get
            {
                return m_current;
            }

            set
            {
                ValidateStatusBar();

                if (double.IsNaN(value))
                {
                    throw new InvalidOperationException("Invalid value");
                }

                // Uses the step size of one given to ShowProgressBar. For example, 4 to 5 calls
                // Step, while 4 to 6 or 5 to 3 sets Position directly.
                bool step = value - m_current == 1;

                m_current = value;

                if (step)
                {
                    m_statusBar.ProgressBar.Step();
                }
                else
                {
                    // Rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
                    m_statusBar.ProgressBar.Position = (int) Math.Round(m_current);
                }
            }
        }

        #endregion

        #region Public methods

        private void ValidateStatusBar()
        {
            if (m_statusBar == null)
            {
                throw new InvalidOperationException("Not initialized progress bar");
            }
        }

        #endregion

        #region ProgressBarBase implementation

        public override void Hide()
        {
            if (m_statusBar == null)
            {
                return;
            }

            m_statusBar.HideProgressBar();

            // Clears the text in pane zero, which ShowProgressBar may have filled.
            m_statusBar.set_Message(0, string.Empty);
        }

        public override void Initialize(string message, double max)
        {
            if (m_statusBar == null)
            {
                return;
            }

            // Without a progress bar, the base Initialize is skipped, so Maximum, Message and the
            // position keep their earlier values.
            if (m_statusBar.ProgressBar == null)
            {
                return;
            }

            // A null message becomes empty for the ArcObjects call. The maximum is rounded, not
            // raised, so 7.4 gives 7.
            m_statusBar.ShowProgressBar(message ?? string.Empty, MIN_VALUE, (int) Math.Round(max),
                                        1, true);

            base.Initialize(message, max);
        }

        public override void Update(string message, double max)
        {
            // Shows the bar again with the new range; the base Update then resets the position to
            // zero through Current.
            m_statusBar.ShowProgressBar(message ?? string.Empty, MIN_VALUE, (int) Math.Round(max),
                                        1, true);

            base.Update(message, max);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // After this, Hide does nothing and the ValidateStatusBar checks throw.
            m_statusBar = null;
        }

        #endregion
    }
}
