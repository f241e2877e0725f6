// The ArcObjects stand-in (ESRI.ArcGIS root namespace). ArcMap and its ArcObjects API are a host program that
// is not rebuilt here: this assembly holds only the types and members that the project's code uses.
using System;

namespace ESRI.ArcGIS
{
    /// <summary>The ArcGIS products a runtime can be bound to.</summary>
    public enum ProductCode
    {
        Engine = 0,
        Desktop = 1,
        Server = 2,
        EngineOrDesktop = 3
    }

    /// <summary>ESRI's own licence binding. The stand-in has no ArcGIS runtime to bind: it always refuses.</summary>
    public static class RuntimeManager
    {
        public static bool BindLicense(ProductCode productCode)
        {
            return false;
        }
    }

    /// <summary>
    /// An indexed (parameterised) COM property such as <c>IFields.Field[i]</c>, which C# can't declare on an
    /// interface: the interface's property returns this helper, whose indexer reads and writes the value.
    /// </summary>
    public sealed class IndexedProperty<TIndex, TValue>
    {
        private readonly Func<TIndex, TValue> m_get;
        private readonly Action<TIndex, TValue> m_set;

        public IndexedProperty(Func<TIndex, TValue> get, Action<TIndex, TValue> set = null)
        {
            m_get = get;
            m_set = set;
        }

        public TValue this[TIndex index]
        {
            get { return m_get(index); }
            set
            {
                if (m_set == null)
                {
                    throw new NotSupportedException("The property is read-only.");
                }
                m_set(index, value);
            }
        }
    }

    /// <summary>An indexed COM property with two indexes, such as <c>IWorkspace2.NameExists[type, name]</c>.</summary>
    public sealed class IndexedProperty<TIndex1, TIndex2, TValue>
    {
        private readonly Func<TIndex1, TIndex2, TValue> m_get;

        public IndexedProperty(Func<TIndex1, TIndex2, TValue> get)
        {
            m_get = get;
        }

        public TValue this[TIndex1 index1, TIndex2 index2]
        {
            get { return m_get(index1, index2); }
        }
    }
}
