/*
 * Gives the current time in UTC through a lazily created, process-wide default timer, which tests
 * can replace through SetForTest.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Animation
{
    public class BeldazaAnimationTimer : IBeldazaAnimationTimer
    {
        private static IBeldazaAnimationTimer m_defaultTimer;
        public static IBeldazaAnimationTimer Default
        {
            get
            {
                if(m_defaultTimer == null)
                {
                    m_defaultTimer = new BeldazaAnimationTimer();
                }
                return m_defaultTimer;
            }
        }

        /// <summary>
        /// Passing null makes the next read of Default create a real timer again.
        /// </summary>
        public static void SetForTest(IBeldazaAnimationTimer timer)
        {
            m_defaultTimer = timer;
        }

        public DateTime Now
        {
            // Local time converted to UTC, so callers always compare times in UTC.
            get { return DateTime.Now.ToUniversalTime(); }
        }
    }

    class BeldazaAnimationTimerForTest : IBeldazaAnimationTimer
    {
        public DateTime Now { get; set; }
    }
}
