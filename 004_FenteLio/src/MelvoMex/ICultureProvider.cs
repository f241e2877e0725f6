using System.Globalization;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Gives the culture that the user interface is shown in.
    /// </summary>
    public interface ICultureProvider
    {
        CultureInfo GetUiCulture();
    }
}
