/*
 * Declares one read-write Enabled flag shared by types that can be switched on or off.
 */
namespace FenteLio
{
    public interface IEnableable
    {
        bool Enabled { get; set; }
    }
}
