/*
 * Lets ArcObjects code that expects an ITrackCancel or IStepProgressor report to an
 * ISmartProgressBar and stop when that bar signals cancellation. Create wraps the bar in a
 * CancelTrackerAdapter. Its Continue asks the bar through ValidateCanceled and remembers a
 * cancellation until Reset. Its progressor members forward Message, Position, Step and the maximum
 * to the bar. Show, Hide and the timer members do nothing.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using FenteLio.MelvoMex;

namespace MelvoMex.ProgressBar {
	internal class ArcMapCancelTrackerFactory {
		public ITrackCancel Create(ISmartProgressBar progressBar)
		{
            // The returned object is also an IStepProgressor, so a caller can cast it and drive
            // the same bar through progressor calls.
            return new CancelTrackerAdapter(progressBar);
		}
		
		#region Nested classes

		/// <summary>
		/// Forwards IStepProgressor calls to the smart bar. The IProgressDialog2 properties are
		/// only stored values; ShowDialog and HideDialog call the empty Show and Hide.
		/// </summary>
		private class EsriStepProgressorAdapter :  IStepProgressor, IProgressDialog2, ProgressDialog {
			private readonly ISmartProgressBar m_progressBar;
		
			public EsriStepProgressorAdapter(ISmartProgressBar progressBar)
			{
				m_progressBar = progressBar;
			}

			public void Hide()
			{
			}

			public string Message
			{
				get
				{
					return m_progressBar.Message;
				}

				set
				{
					m_progressBar.Message = value;
				}
			}

			public void Show()
			{
			}

			public void Step()
			{
				m_progressBar.Step();
			}

			public int MaxRange
			{
				get
				{
					return (int)m_progressBar.Maximum;
				}

				set
				{
					// Passes a null message to Update; the base SmartProgressBar.Update sets that
					// null message and also resets the position to zero.
					m_progressBar.Update(null, value);
				}
			}

			public int MinRange
			{
				get
				{
					// The range always starts at zero, and assigned values are discarded.
					return 0;
				}

				set
				{
				}
			}

			public int OffsetPosition(int offsetValue)
			{
				// Step(offsetValue) checks for cancellation first, so it can throw
				// OperationAbortedException before the position moves.
				m_progressBar.Step(offsetValue);

				return (int)m_progressBar.Position;
			}

			public int Position
			{
				get
				{
					return (int)m_progressBar.Position;
				}

				set
				{
					m_progressBar.SetPosition(value);
				}
			}

			public int StepValue
			{
				get
				{
					// The step is fixed at one and writes are ignored, so Step always advances the
					// bar by one unit.
					return 1;
				}

				set
				{
				}
			}

            #region IProgressDialog2 Members

            public void ShowDialog()
            {
                Show();
            }

            public void HideDialog()
            {
                Hide();
            }

            public bool CancelEnabled { get; set; }

            public string Description { get; set; }

            public string Title { get; set; }

            public esriProgressAnimationTypes Animation { get; set; }

            #endregion
        }

		private class CancelTrackerAdapter : TrackCancel, IStepProgressor {
			private readonly ISmartProgressBar m_progressBar;
			/// <summary>
			/// Latches the first observed cancellation so later Continue calls return false without
			/// asking the bar again; only Reset clears it.
			/// </summary>
			private bool m_wasCancelled;

			public CancelTrackerAdapter(ISmartProgressBar progressBar)
			{
				if (progressBar == null)
				{
					throw new System.ArgumentNullException("progressBar");
				}

				m_progressBar = progressBar;
			}

			/// <summary>
			/// Cancellation is never set from here; it is learned only from the bar inside
			/// Continue.
			/// </summary>
			public void Cancel()
			{
            }

			public void Reset()
			{
				m_wasCancelled = false;
			}

			/// <summary>
			/// Returns true while the bar's ValidateCanceled completes normally. The first
			/// OperationAbortedException sets the latch and returns false, and every later call
			/// returns false until Reset.
			/// </summary>
			public bool Continue()
			{
				if (m_wasCancelled)
				{
					return false;
				}
                
				try
				{
					// The bar reports cancellation by throwing rather than by returning a value,
					// so success is signalled by reaching the return.
					m_progressBar.ValidateCanceled();

					return true;
				}
				catch (OperationAbortedException)
				{
                    m_wasCancelled = true;
                    return false;
				}
			}

			public void StartTimer(int hWnd, int milliseconds)
			{
			}

			public void StopTimer()
			{
			}

			public int CheckTime
			{
				get; set;
			}

			public IProgressor Progressor
			{
				get; set;
			}

			public bool ProcessMessages
			{
				get; set;
			}

			public void TrackMouseMove(bool bYesNo)
			{
			}

			public void TrackNavigationKeys(bool bYesNo)
			{
			}

			public bool TimerFired
			{
				get
				{
					// No timer is kept, so this never reports a fired timer.
					return false;
				}
			}

			public bool CancelOnClick
			{
				get; set;
			}

			public bool CancelOnKeyPress
			{
				get; set;
			}

			public int Timeout
			{
				get; set;
			}

			#region IStepProgressor implementation

			public void Show()
			{
			}

			public void Step()
			{
				m_progressBar.Step();
			}

			public void Hide()
			{
			}

			public string Message
			{
				get
				{
					return m_progressBar.Message;
				}
				set
				{
					m_progressBar.Message = value;
				}
			}

			public int MinRange
			{
				get
				{
					return 0;
				}
				set
				{
				}
			}

			public int MaxRange
			{
				get
				{
					return (int) m_progressBar.Maximum;
				}
				set
				{
					// Unlike the other adapter, this calls Initialize. In the base class,
					// Initialize sets the new maximum and a null message and resets the position
					// to zero.
					m_progressBar.Initialize(null, value);
				}
			}

			public int StepValue
			{
				// The stored value has no effect, because Step always advances the bar by one.
				get;
				set;
			}

			public int Position
			{
				get
				{
					return (int) m_progressBar.Position;
				}
				set
				{
					m_progressBar.SetPosition(value);
				}
			}

			public int OffsetPosition(int offsetValue)
			{
				// Moves the bar with SetPosition instead of Step, so no cancellation check happens
				// here. For example, position 3 and offset 2 give 5.
				m_progressBar.SetPosition(m_progressBar.Position + offsetValue);

				return (int) m_progressBar.Position;
			}

			#endregion
		}

		#endregion
	}
}
