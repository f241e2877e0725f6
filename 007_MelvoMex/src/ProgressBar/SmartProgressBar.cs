/*
 * Base for progress bars that track a double position against a Maximum, while derived classes
 * decide how Message and Current are displayed. Step checks for cancellation and then adds to the
 * position under a lock. SetPosition and CoverRest set the position under the same lock. The
 * Prepare methods reset the range to 0 to 100 and build a task-sharing object, from which
 * CreateShareCoverer hands out child bars. Dispose fills the bar to Maximum and then hides it.
 */
using System;
using System.Xml.Serialization;
using ESRI.ArcGIS.esriSystem;
using FenteLio.MelvoMex;

namespace MelvoMex.ProgressBar {

	public abstract class SmartProgressBar : ISmartProgressBar, IDisposable, ITrackCancelProvider, IUserCancelValidator {
		#region Constants

		protected const int MIN_VALUE = 0;
		protected const int STANDARD_MAX_VALUE = 100;

		#endregion

		#region Fields

		protected double m_current;
		private ProgressBarTaskSharing m_taskSharing;

		private readonly object m_positionLock = new object();

		#endregion

		#region Constructors

		protected SmartProgressBar()
		{
			// Both start at zero, so CoverRest on a bar that was never initialized returns without
			// writing Current.
			Maximum = MIN_VALUE;
			m_current = MIN_VALUE;
		}

		~SmartProgressBar()
		{
			// Dispose(false) skips CoverRest, Hide and SuppressFinalize.
			Dispose(false);
		}

		#endregion

		#region Properties

		[XmlIgnore]
		public double Maximum
		{
			get;
			protected set;
		}

		public abstract string Message
		{
			get;
			set;
		}

		protected abstract double Current
		{
			get;
			set;
		}

		#endregion

		#region Public methods

		public virtual void Initialize(string message, double max)
		{
			Maximum = max;
			Message = message;

			// Current is assigned last so derived setters already see the new Maximum and Message;
			// DelegatableProgressBar divides by Maximum.
			Current = 0;
		}

		public virtual void Update(string message, double max)
		{
			Maximum = max;
			Message = message;

			Current = 0;
		}

		public double Position
		{
			get
			{
				return Current;
			}
		}

		public void Step(double delta)
		{
			ValidateCanceled();

			lock (m_positionLock)
			{
				// The read and the write happen under one lock, so two threads stepping at once
				// cannot both add to the same old value.
				Current = Current + delta;
			}
		}

		public void Step()
		{
			// ValidateCanceled runs here and again inside Step(1), so one Step() checks twice.
			ValidateCanceled();

			Step(1);
		}

		public void SetPosition(double value)
		{
			lock (m_positionLock)
			{
				Current = value;
			}
		}

		public virtual void ValidateCanceled()
		{
		}
		
		public void PrepareSimpleTaskSharing(int tasksCount)
		{
			lock (m_positionLock)
			{
				// Initialize is called while the lock is held; .NET locks can be re-entered by the
				// same thread.
				Initialize(string.Empty, STANDARD_MAX_VALUE);
				m_taskSharing = new ProgressBarEqualTaskSharing(Maximum, tasksCount);
			}
		}

		public void PrepareWeightedTaskSharing(params int[] weights)
		{
			lock (m_positionLock)
			{
				Initialize(string.Empty, STANDARD_MAX_VALUE);
				m_taskSharing = new ProgressBarWeightedTaskSharing(Maximum, weights);
			}
		}

		public ISmartProgressBar CreateShareCoverer()
		{
			// Only the two Prepare methods set m_taskSharing, so one of them must run before this.
			return m_taskSharing.CreateNextShareCoverer(this);
		}

		public void CoverRest()
		{
			lock(m_positionLock)
			{
				// Compares exactly and returns early when the bar is already full, so no extra
				// display update happens.
				if (Current == Maximum)
				{
					return;
				}

				Current = Maximum;
			}
		}

		#endregion

		#region ProgressBarBase region

		public virtual void Hide()
		{
		}

		#endregion

		#region IDisposable region

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The bar is filled before it is hidden.
				CoverRest();

				Hide();
				GC.SuppressFinalize(this);
			}
		}

		#endregion

		#region ITrackCancelProvider implementation

		public ITrackCancel GetCancelTracker()
		{
			var factory = new ArcMapCancelTrackerFactory();

			return factory.Create(this);
		}

		#endregion

		#region Nested classes

		/// <summary>
		/// Forwards IStepProgressor calls to an ISmartProgressBar. The step is fixed at one and the
		/// range starts at MIN_VALUE.
		/// </summary>
		protected class EsriStepProgressorAdapter : IStepProgressor
		{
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
					return (int) m_progressBar.Maximum;
				}

				set
				{
					// The base Update sets the null message and resets the position to zero along
					// with the new maximum.
					m_progressBar.Update(null, value);
				}
			}

			public int MinRange
			{
				get
				{
					return MIN_VALUE;
				}

				set
				{
				}
			}

			public int OffsetPosition(int offsetValue)
			{
				m_progressBar.Step(offsetValue);

				return (int) m_progressBar.Position;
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

			public int StepValue
			{
				get
				{
					return 1;
				}

				set
				{
				}
			}
		}

		#endregion
	}
}
