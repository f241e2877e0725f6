using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Represents an BELDAZA progress bar
    /// </summary>
    public interface ISmartProgressBar : IDisposable, ITrackCancelProvider, IUserCancelValidator
    {
        /// <summary>
        /// Resets the progress bar with new message and new maximum. Action position becomes 0
        /// </summary>
        /// <param name="message">Progress bar's message</param>
        /// <param name="max">Progress bar's maximum</param>
        void Initialize(string message, double max);

        /// <summary>
        /// Updates fields in the progress bar before first Step
        /// </summary>
        /// <param name="message">Progress bar's message</param>
        /// <param name="max">Progress bar's maximum</param>
        void Update(string message, double max);

        /// <summary>
        /// Gets and sets progress bar message
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Gets current maximum of progress bar
        /// </summary>
        double Maximum { get; }

        /// <summary>
        /// Covers rest of the progress bar
        /// </summary>
        void CoverRest();

        /// <summary>
        /// Hides progress bar
        /// </summary>
        void Hide();

        /// <summary>
        /// Sets current position value
        /// </summary>
        /// <param name="position">New position value</param>
        void SetPosition(double position);
        
        /// <summary>
        /// Increases current position by specified value
        /// </summary>
        /// <param name="delta">Value of increase</param>
        void Step(double delta);
        
        /// <summary>
        /// Increases current position by one unit
        /// </summary>
        void Step();

        /// <summary>
        /// Gets current position value
        /// </summary>
        double Position { get; }

        /// <summary>
        /// Prepares percentage "share-equal" sharing of the bar 
        /// between several tasks, the number is specified. So subsequent operations 
        /// can be performed
        /// </summary>
        /// <param name="tasksCount">A number of tasks to prepare sharing for</param>
        void PrepareSimpleTaskSharing(int tasksCount);

        /// <summary>
        /// Prepares percentage "share-weighted" sharing of the bar 
        /// between several tasks with specified weights. Then proportional 
        /// maximum is computed for each subtask and this part of the bar is completed, 
        /// then the next variant is sent etc.
        /// </summary>
        /// <param name="weights"></param>
        void PrepareWeightedTaskSharing(params int[] weights);

        /// <summary>
        /// Allows to cover the rest of the shared progress bar
        /// </summary>
        /// <returns>A progress bar that covers the rest of this progress bar</returns>
        ISmartProgressBar CreateShareCoverer();
    }
}
