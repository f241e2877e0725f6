// The ArcObjects stand-in (ESRI.ArcGIS.Catalog, ESRI.ArcGIS.CatalogUI, ESRI.ArcGIS.CartoUI). ArcMap and its
// ArcObjects API are a host program that is not rebuilt here: only the types and members that the project's
// code uses. The host's catalog dialogs show nothing and count as cancelled.
using System.Collections.Generic;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Catalog
{
    public interface IGxObject
    {
        string FullName { get; }
    }

    public interface IEnumGxObject
    {
        IGxObject Next();
    }

    public interface IGxDataset
    {
        IDataset Dataset { get; }
    }

    /// <summary>Shows file geodatabases in a catalog dialog.</summary>
    public class GxFilterFileGeodatabasesClass
    {
    }

    /// <summary>Shows polygon feature classes in a catalog dialog.</summary>
    public class GxFilterPolygonFeatureClassesClass
    {
    }
}

namespace ESRI.ArcGIS.CatalogUI
{
    public interface IGxDialog
    {
        string Title { get; set; }
        string Name { get; set; }
        IGxObject FinalLocation { get; }
        bool DoModalOpen(int parentWindow, out IEnumGxObject selection);
        bool DoModalSave(int parentWindow);
    }

    /// <summary>ArcMap's catalog browser dialog: it keeps its settings; opening it shows nothing and is cancelled.</summary>
    public class GxDialogClass : IGxDialog
    {
        private readonly List<object> m_filters = new List<object>();

        public string Title { get; set; }
        public string Name { get; set; }
        public IGxObject FinalLocation { get { return null; } }

        public void AddFilter(object filter, bool defaultFilter)
        {
            m_filters.Add(filter);
        }

        public bool DoModalOpen(int parentWindow, out IEnumGxObject selection)
        {
            selection = null;
            return false;
        }

        public bool DoModalSave(int parentWindow)
        {
            return false;
        }
    }

    public interface ISpatialReferenceDialog
    {
        ISpatialReference DoModalEdit(ISpatialReference spatialReference, bool isNewSpatialReference, bool hasZ, bool hasM,
            bool coordPageReadOnly, bool domainPageReadOnly, int hWnd);
    }

    /// <summary>ArcMap's spatial reference editor: it shows nothing and is cancelled (null).</summary>
    public class SpatialReferenceDialogClass : ISpatialReferenceDialog
    {
        public ISpatialReference DoModalEdit(ISpatialReference spatialReference, bool isNewSpatialReference, bool hasZ, bool hasM,
            bool coordPageReadOnly, bool domainPageReadOnly, int hWnd)
        {
            return null;
        }
    }
}

namespace ESRI.ArcGIS.CartoUI
{
    /// <summary>The namespace is imported by the code, which uses none of its types.</summary>
    internal static class NamespaceHolder
    {
    }
}
