namespace FenteLio.MelvoMex
{
    /// <summary>
    /// An interface marking implementator is able to throw <see cref="SmartCancelException"/> which are used to provide cancels in Smart
    /// </summary>
    public interface IUserCancelValidator
    {
        /// <summary>
        /// Validates the state represented by the implementator and throws <see cref="SmartCancelException"/> if cancelled is true
        /// </summary>
        void ValidateCanceled();
    }
}
