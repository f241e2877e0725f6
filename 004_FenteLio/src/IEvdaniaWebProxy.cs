/*
 * Declares one method that returns a System.Net WebProxy.
 */
using System.Net;


namespace FenteLio
{
    public interface IEvdaniaWebProxy
    {
        WebProxy getProxy();
    }
}
