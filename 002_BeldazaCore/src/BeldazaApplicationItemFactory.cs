using Beldaza.Core.Structure;
using FenteLio;

namespace Beldaza.Core
{
    /// <summary>
    /// Creates main component instances 
    /// </summary>
    public class BeldazaApplicationItemFactory : IBeldazaApplicationItemFactory
    {
        /// <summary>
        /// Default factory instance
        /// </summary>
        private static IBeldazaApplicationItemFactory m_defaultFactory;

        /// <summary>
        /// Default construction not visible. Should be created only using the static Default member
        /// Test instances can be injected through SetForTest()
        /// </summary>
        internal BeldazaApplicationItemFactory() { }

        /// <summary>
        /// Returns this static factory or injected test instance
        /// </summary>
        public static IBeldazaApplicationItemFactory Default
        {
            // Created lazily on first access and cached, so every caller shares one instance until
            // SetForTest replaces it. Lazy creation here has no locking.
            get { return m_defaultFactory ?? (m_defaultFactory = new BeldazaApplicationItemFactory()); }
        }

        /// <summary>
        /// Injects a test factory instance to be used within the whole application
        /// </summary>
        public static void SetForTest(IBeldazaApplicationItemFactory defaultFactory)
        {
            // Passing null makes the next Default access build a fresh production factory again.
            m_defaultFactory = defaultFactory;
        }

        /// <summary>
        /// Each call returns a new structure bound to the given project; nothing is cached per
        /// project.
        /// </summary>
        public IBeldazaStructure CreateStructure(IBeldazaProject project)
        {
            return new BeldazaStructure(project);
        }
    }
}
