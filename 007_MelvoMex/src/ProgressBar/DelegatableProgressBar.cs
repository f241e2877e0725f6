/*
 * A child bar that covers a fraction of its parent's range. Each change in its own position is
 * converted to a fraction of its own Maximum, scaled by the share and passed to the parent's Step.
 * Messages go to the parent unless they are empty. Cancellation checks are delegated to the
 * parent.
 */
using System;
using FenteLio.MelvoMex;

namespace MelvoMex.ProgressBar
{
    internal class DelegatableProgressBar : SmartProgressBar
    {
        private readonly ISmartProgressBar m_parent;
        private readonly double m_share;

        public DelegatableProgressBar(ISmartProgressBar parent, double share)
        {
            m_parent = parent;
            m_share = share;
        }

        public override string Message
        {
            get
            {
                return m_parent.Message;
            }

            set 
            {
                // Null or empty messages are ignored. A child initialized with string.Empty
                // therefore leaves the parent's text unchanged.
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }

                m_parent.Message = value;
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
                if (m_parent == null)
                {
                    throw new InvalidOperationException("Parent is not specified");
                }

                // NaN in the stored value counts as uninitialized. The base constructor sets it to
                // zero.
                if (double.IsNaN(m_current))
                {
                    throw new InvalidOperationException("Not initialized progress bar");
                }

                if (double.IsNaN(value))
                {
                    throw new InvalidOperationException("Invalid value");
                }

                double delta = value - m_current;
                m_current = value;

                if (m_parent != null)
                {
                    // For example, with Maximum 50, share 25 and a move from 10 to 20, the parent
                    // steps 10 / 50 * 25 = 5. With Maximum 0 the parent steps 0. The parent's Step
                    // checks for cancellation and can throw.
                    m_parent.Step(((Maximum != 0) ? delta / Maximum : 0) * m_share );
                }
            }
        }

        /// <summary>
        /// The message and max passed in are ignored, so the child's own Maximum and position stay
        /// the same. The parent's state is applied again, and its position is restored because its
        /// Update may reset it to zero.
        /// </summary>
        public override void Update(string message, double max)
        {
            double currentPosition = m_parent.Position;

            m_parent.Update(m_parent.Message, m_parent.Maximum);

            m_parent.SetPosition(currentPosition);
        }

        public override void ValidateCanceled()
        {
            m_parent.ValidateCanceled();
        }
    }
}
