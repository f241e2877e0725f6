// The ArcObjects stand-in (ESRI.ArcGIS.Catalog, ESRI.ArcGIS.CatalogUI, ESRI.ArcGIS.CartoUI). ArcMap and its
// ArcObjects API are a host program that is not rebuilt here: only the types and members that the project's
// code uses. ArcMap's catalog and coordinate system dialogs are plain WinForms dialogs owned by the window they
// are given: the catalog dialog saves through a save-file dialog (the chosen name in its folder), opens a file
// geodatabase through a folder dialog (a *.gdb folder only) and a polygon feature class by its file in a *.gdb
// folder of the stand-in's format; the coordinate system dialog reads an ESRI WKT .prj file. Cancel cancels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.DataSourcesGDB;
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

    /// <summary>A folder or geodatabase that a catalog dialog hands out.</summary>
    internal class GxObject : IGxObject
    {
        public GxObject(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
    }

    /// <summary>A dataset that a catalog dialog hands out, opened.</summary>
    internal sealed class GxDataset : GxObject, IGxDataset
    {
        public GxDataset(string fullName, IDataset dataset) : base(fullName)
        {
            Dataset = dataset;
        }

        public IDataset Dataset { get; private set; }
    }

    internal sealed class EnumGxObject : IEnumGxObject
    {
        private readonly Queue<IGxObject> m_objects;

        public EnumGxObject(params IGxObject[] objects)
        {
            m_objects = new Queue<IGxObject>(objects);
        }

        public IGxObject Next()
        {
            return m_objects.Count > 0 ? m_objects.Dequeue() : null;
        }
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

    /// <summary>
    /// ArcMap's catalog browser dialog. Saving asks for a name in a folder; opening asks for what its filter
    /// shows: a file geodatabase (a *.gdb folder) or a polygon feature class (its file in a *.gdb folder).
    /// A choice that the filter doesn't show is refused and the dialog asks again.
    /// </summary>
    public class GxDialogClass : IGxDialog
    {
        private readonly List<object> m_filters = new List<object>();
        private readonly FileGDBWorkspaceFactoryClass m_geodatabases = new FileGDBWorkspaceFactoryClass();

        public string Title { get; set; }
        public string Name { get; set; }
        public IGxObject FinalLocation { get; private set; }

        public void AddFilter(object filter, bool defaultFilter)
        {
            m_filters.Add(filter);
        }

        public bool DoModalOpen(int parentWindow, out IEnumGxObject selection)
        {
            IWin32Window owner = Owner(parentWindow);
            IGxObject chosen = m_filters.Any(f => f is GxFilterPolygonFeatureClassesClass) ? ChoosePolygonClass(owner) : ChooseGeodatabase(owner);
            selection = chosen == null ? null : new EnumGxObject(chosen);
            return chosen != null;
        }

        public bool DoModalSave(int parentWindow)
        {
            using (var dialog = new SaveFileDialog { Title = Title })
            {
                if (dialog.ShowDialog(Owner(parentWindow)) != DialogResult.OK) return false;
                Name = Path.GetFileName(dialog.FileName);
                FinalLocation = new GxObject(Path.GetDirectoryName(dialog.FileName));
                return true;
            }
        }

        private IGxObject ChooseGeodatabase(IWin32Window owner)
        {
            using (var dialog = new FolderBrowserDialog { Description = Title, ShowNewFolderButton = false })
            {
                while (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    if (m_geodatabases.IsWorkspace(dialog.SelectedPath)) return new GxObject(dialog.SelectedPath);
                    MessageBox.Show(owner, "Choose a file geodatabase (a folder named *.gdb).", Title);
                }
            }
            return null;
        }

        private IGxObject ChoosePolygonClass(IWin32Window owner)
        {
            using (var dialog = new OpenFileDialog { Title = Title, Filter = "Feature classes of a file geodatabase (*.xml)|*.xml" })
            {
                while (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    string folder = Path.GetDirectoryName(dialog.FileName);
                    string name = Path.GetFileNameWithoutExtension(dialog.FileName);
                    if (m_geodatabases.IsWorkspace(folder))
                    {
                        var workspace = m_geodatabases.OpenFromFile(folder, 0);
                        if (((IWorkspace2)workspace).get_NameExists(esriDatasetType.esriDTFeatureClass, name))
                        {
                            IFeatureClass featureClass = ((IFeatureWorkspace)workspace).OpenFeatureClass(name);
                            if (featureClass.ShapeType == esriGeometryType.esriGeometryPolygon)
                                return new GxDataset(Path.Combine(folder, name), (IDataset)featureClass);
                        }
                    }
                    MessageBox.Show(owner, "Choose a polygon feature class of a file geodatabase (its file in a folder named *.gdb).", Title);
                }
            }
            return null;
        }

        /// <summary>The host's window of that handle (null: the dialog has no owner).</summary>
        internal static IWin32Window Owner(int hWnd)
        {
            return Control.FromHandle(new IntPtr(hWnd));
        }
    }

    public interface ISpatialReferenceDialog
    {
        ISpatialReference DoModalEdit(ISpatialReference spatialReference, bool isNewSpatialReference, bool hasZ, bool hasM,
            bool coordPageReadOnly, bool domainPageReadOnly, int hWnd);
    }

    /// <summary>ArcMap's spatial reference editor: the coordinate system of an ESRI WKT .prj file that the user opens; Cancel gives null.</summary>
    public class SpatialReferenceDialogClass : ISpatialReferenceDialog
    {
        public ISpatialReference DoModalEdit(ISpatialReference spatialReference, bool isNewSpatialReference, bool hasZ, bool hasM,
            bool coordPageReadOnly, bool domainPageReadOnly, int hWnd)
        {
            using (var dialog = new OpenFileDialog { Title = "Spatial Reference: " + spatialReference.Name, Filter = "Coordinate systems (*.prj)|*.prj" })
            {
                while (dialog.ShowDialog(GxDialogClass.Owner(hWnd)) == DialogResult.OK)
                {
                    try
                    {
                        return SpatialReferences.FromText(File.ReadAllText(dialog.FileName));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(GxDialogClass.Owner(hWnd), ex.Message, dialog.Title);
                    }
                }
            }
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
