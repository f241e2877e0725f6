using FenteLio.License;

namespace Beldaza.Core.License
{
    /// <summary>
    /// Hands on the read key of the licence file. The product's read key is not part of this
    /// source: like the licence assistant started on its own, it hands on "Invalid", with which
    /// the licence protector opens no licence file.
    /// </summary>
    internal class MainKeyholder : IKeyholder
    {
        private const string READ_KEY = "Invalid";

        public void ApplyKey(IKeyConcerned keyConcerned)
        {
            keyConcerned.ApplyKey(READ_KEY);
        }
    }
}
