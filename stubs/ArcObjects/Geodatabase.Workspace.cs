// The ArcObjects stand-in (ESRI.ArcGIS.Geodatabase: workspaces). ArcMap and its ArcObjects API are a host program
// that is not rebuilt here. A workspace is a folder in the stand-in's own plain format (no Esri file can be read):
// a geodatabase is a folder named *.gdb (*.mdb for a personal one) holding one XML file a table, feature class or
// raster catalog (<name>.xml, see Geodatabase.Storage.cs), one ESRI ASCII grid a raster dataset (<name>.asc with
// <name>.prj), the rasters of a catalog in <catalog>.rasters/, and the coded-value domains in _domains.xml.
// One workspace object stands for one folder in the process, and it keeps the datasets it has read: everything in
// the process sees their rows at once. The files are written on Flush, when an update cursor is read to its end,
// on schema changes, when an edit operation or edit session ends, by the geoprocessing tools, and at process exit.
// Scratch workspaces (temporary folders, deleted at exit) and in-memory ones keep their tables in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>The kinds of workspace that the factories open.</summary>
    internal enum WorkspaceKind
    {
        Geodatabase,
        Folder,
        Raster,
        InMemory
    }

    /// <summary>HRESULTs that ArcObjects raises and that the code tests.</summary>
    internal static class GdbErrors
    {
        public const int NoWriteAccess = unchecked((int)0x8004022D);
        public const int TableNotFound = unchecked((int)0x80040351);
        public const int TableExists = unchecked((int)0x80040352);
        public const int RowNotFound = unchecked((int)0x80040952);
        public const int InvalidSql = unchecked((int)0x80040358);
        public const int NotAWorkspace = unchecked((int)0x80040228);
        public const int Failed = unchecked((int)0x80004005);

        public static COMException Error(string message, int code)
        {
            return new COMException(message, code) { Source = "ESRI GeoDatabase" };
        }
    }

    /// <summary>A name of a workspace or dataset that opens it again.</summary>
    internal sealed class GdbName : IName, IDatasetName
    {
        private readonly Func<object> m_open;

        public GdbName(string name, string nameString, Func<object> open)
        {
            Name = name;
            NameString = nameString;
            m_open = open;
        }

        public string Name { get; set; }

        public string NameString { get; set; }

        public esriDatasetType Type { get; set; }

        public object Open()
        {
            return m_open();
        }
    }

    internal sealed class EnumDataset : IEnumDataset, IEnumDatasetName
    {
        private readonly IList<object> m_items;
        private int m_position;

        public EnumDataset(IEnumerable<object> items)
        {
            m_items = items.ToList();
        }

        public IDataset Next()
        {
            return m_position < m_items.Count ? (IDataset)m_items[m_position++] : null;
        }

        IDatasetName IEnumDatasetName.Next()
        {
            return m_position < m_items.Count ? (IDatasetName)m_items[m_position++] : null;
        }

        public void Reset()
        {
            m_position = 0;
        }
    }

    /// <summary>A workspace: a geodatabase folder, a plain folder (shapefiles, grids) or an in-memory workspace.</summary>
    internal sealed class Workspace : IWorkspace, IWorkspace2, IFeatureWorkspace, IFeatureWorkspaceManage, IWorkspaceDomains,
        IWorkspaceEdit2, ISQLSyntax, IRasterWorkspaceEx, IRasterWorkspace, IDataset
    {
        private static readonly Dictionary<string, Workspace> Opened = new Dictionary<string, Workspace>(StringComparer.Ordinal);
        private readonly Dictionary<string, Table> m_tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, GridDataset> m_rasters = new Dictionary<string, GridDataset>(StringComparer.OrdinalIgnoreCase);
        private List<IDomain> m_domains;
        private bool m_editing;

        static Workspace()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, args) => SaveAll();
            AppDomain.CurrentDomain.DomainUnload += (sender, args) => SaveAll();
        }

        private Workspace(string path, WorkspaceKind kind, IWorkspaceFactory factory, bool scratch)
        {
            PathName = path;
            Kind = kind;
            WorkspaceFactory = factory;
            IsScratch = scratch;
            m_nameExists = new IndexedProperty<esriDatasetType, string, bool>(get_NameExists);
        }

        /// <summary>The workspace of a folder, the same object for the same folder in the whole process.</summary>
        internal static Workspace Open(string path, WorkspaceKind kind, IWorkspaceFactory factory, bool scratch = false)
        {
            string fullPath = kind == WorkspaceKind.InMemory ? path : System.IO.Path.GetFullPath(path).TrimEnd('/', '\\');
            string key = kind + ":" + fullPath;
            lock (Opened)
            {
                Workspace workspace;
                if (!Opened.TryGetValue(key, out workspace))
                {
                    workspace = new Workspace(fullPath, kind, factory, scratch);
                    Opened[key] = workspace;
                }
                return workspace;
            }
        }

        /// <summary>Forgets a folder's workspace (after the folder was created anew or deleted).</summary>
        internal static void Forget(string path)
        {
            string fullPath = System.IO.Path.GetFullPath(path).TrimEnd('/', '\\');
            lock (Opened)
            {
                foreach (WorkspaceKind kind in Enum.GetValues(typeof(WorkspaceKind))) Opened.Remove(kind + ":" + fullPath);
            }
        }

        internal static void SaveAll()
        {
            List<Workspace> workspaces;
            lock (Opened)
            {
                workspaces = Opened.Values.ToList();
            }
            foreach (var workspace in workspaces.Where(w => w.OnDisk))
            {
                try
                {
                    workspace.SaveDirty();
                }
                catch (Exception)
                {
                    // Nothing can be reported at exit.
                }
            }
        }

        internal WorkspaceKind Kind { get; private set; }

        internal bool IsScratch { get; private set; }

        /// <summary>Whether tables are written to files: not in memory, nor in scratch workspaces (temporary, deleted at exit).</summary>
        internal bool OnDisk
        {
            get { return Kind != WorkspaceKind.InMemory && !IsScratch; }
        }

        private readonly IndexedProperty<esriDatasetType, string, bool> m_nameExists;

        // ---- IWorkspace ----

        public string PathName { get; private set; }

        public esriWorkspaceType Type
        {
            get
            {
                return Kind == WorkspaceKind.Geodatabase ? esriWorkspaceType.esriLocalDatabaseWorkspace : esriWorkspaceType.esriFileSystemWorkspace;
            }
        }

        public IWorkspaceFactory WorkspaceFactory { get; private set; }

        public IEnumDatasetName get_DatasetNames(esriDatasetType datasetType)
        {
            return new EnumDataset(DatasetEntries(datasetType).Select(e => (object)new GdbName(e.Key, Combine(e.Key), () => OpenDataset(e.Key, e.Value)) { Type = e.Value }));
        }

        public IEnumDataset get_Datasets(esriDatasetType datasetType)
        {
            return new EnumDataset(DatasetEntries(datasetType).Select(e => OpenDataset(e.Key, e.Value)));
        }

        /// <summary>The datasets in the folder (and those only kept in memory), by name and type.</summary>
        private IEnumerable<KeyValuePair<string, esriDatasetType>> DatasetEntries(esriDatasetType type)
        {
            var entries = new Dictionary<string, esriDatasetType>(StringComparer.OrdinalIgnoreCase);
            if (Kind != WorkspaceKind.InMemory && Directory.Exists(PathName))
            {
                if (Kind != WorkspaceKind.Raster)
                {
                    foreach (var file in Directory.GetFiles(PathName, "*.xml").Where(f => !System.IO.Path.GetFileName(f).StartsWith("_")))
                    {
                        var kind = TableStorage.ReadKind(file);
                        if (kind.HasValue) entries[System.IO.Path.GetFileNameWithoutExtension(file)] = kind.Value;
                    }
                }
                foreach (var file in Directory.GetFiles(PathName, "*.asc"))
                {
                    entries[Kind == WorkspaceKind.Geodatabase ? System.IO.Path.GetFileNameWithoutExtension(file) : System.IO.Path.GetFileName(file)] =
                        esriDatasetType.esriDTRasterDataset;
                }
            }
            foreach (var table in m_tables.Values.Where(t => !t.IsDeleted)) entries[table.Name] = table.DatasetType;
            foreach (var raster in m_rasters.Values.Where(r => !r.IsDeleted)) entries[raster.Name] = esriDatasetType.esriDTRasterDataset;
            return entries.Where(e => Matches(type, e.Value)).OrderBy(e => e.Key, StringComparer.OrdinalIgnoreCase).ToList();
        }

        private static bool Matches(esriDatasetType requested, esriDatasetType type)
        {
            return requested == esriDatasetType.esriDTAny || requested == type
                || (requested == esriDatasetType.esriDTGeo && type != esriDatasetType.esriDTTable);
        }

        private object OpenDataset(string name, esriDatasetType type)
        {
            return type == esriDatasetType.esriDTRasterDataset ? (object)OpenRasterDataset(name) : OpenTable(name);
        }

        internal string Combine(string name)
        {
            return Kind == WorkspaceKind.InMemory ? name : System.IO.Path.Combine(PathName, name);
        }

        // ---- IWorkspace2 ----

        public IndexedProperty<esriDatasetType, string, bool> NameExists
        {
            get { return m_nameExists; }
        }

        public bool get_NameExists(esriDatasetType datasetType, string name)
        {
            return DatasetEntries(datasetType).Any(e => string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        // ---- IFeatureWorkspace ----

        public ITable CreateTable(string name, IFields fields, UID clsid, UID extclsid, string configKeyword)
        {
            // clsid, extclsid and configKeyword are dropped in this stub, unlike ArcObjects, which
            // uses them for the table's class, its class extension and its storage settings.
            return CreateTableOfKind(name, fields, esriDatasetType.esriDTTable, null, null);
        }

        /// <summary>
        /// featureType, clsid, extclsid and configKeyword are dropped in this stub, so every
        /// feature class comes out the same whatever type is asked for, unlike ArcObjects, which
        /// uses featureType to make simple, annotation, dimension or other kinds of feature class.
        /// </summary>
        public IFeatureClass CreateFeatureClass(string name, IFields fields, UID clsid, UID extclsid, esriFeatureType featureType,
            string shapeFieldName, string configKeyword)
        {
            return (IFeatureClass)CreateTableOfKind(name, fields, esriDatasetType.esriDTFeatureClass, shapeFieldName, null);
        }

        internal Table CreateTableOfKind(string name, IFields fields, esriDatasetType type, string shapeFieldName, string rasterFieldName)
        {
            CheckWritable();
            if (string.IsNullOrEmpty(name) || get_NameExists(esriDatasetType.esriDTAny, name))
            {
                throw GdbErrors.Error("The table " + name + " already exists.", GdbErrors.TableExists);
            }
            var table = Table.Create(this, name, fields, type, shapeFieldName, rasterFieldName);
            m_tables[name] = table;
            table.Save();
            return table;
        }

        public ITable OpenTable(string name)
        {
            return FindTable(name);
        }

        public IFeatureClass OpenFeatureClass(string name)
        {
            var featureClass = FindTable(name) as IFeatureClass;
            if (featureClass == null)
            {
                throw GdbErrors.Error("The feature class " + name + " was not found.", GdbErrors.TableNotFound);
            }
            return featureClass;
        }

        /// <summary>The table of that name, read from its file unless it is kept already (and was not changed on disk since).</summary>
        internal Table FindTable(string name)
        {
            Table table;
            string file = !OnDisk || name == null ? null : TableStorage.FileOf(this, name);
            if (m_tables.TryGetValue(name ?? string.Empty, out table) && !table.IsDeleted)
            {
                if (file == null || table.IsDirty || (File.Exists(file) && File.GetLastWriteTimeUtc(file) == table.FileTime))
                {
                    return table;
                }
            }
            if (file == null || !File.Exists(file) || !TableStorage.ReadKind(file).HasValue)
            {
                throw GdbErrors.Error("The table " + name + " was not found.", GdbErrors.TableNotFound);
            }
            table = TableStorage.Load(this, file);
            m_tables[table.Name] = table;
            return table;
        }

        internal void Remove(Table table)
        {
            m_tables.Remove(table.Name);
        }

        // ---- IFeatureWorkspaceManage ----

        public void DeleteByName(IDatasetName name)
        {
            var entry = DatasetEntries(esriDatasetType.esriDTAny).FirstOrDefault(e => string.Equals(e.Key, name.Name, StringComparison.OrdinalIgnoreCase));
            if (entry.Key == null)
            {
                throw GdbErrors.Error("The dataset " + name.Name + " was not found.", GdbErrors.TableNotFound);
            }
            ((IDataset)OpenDataset(entry.Key, entry.Value)).Delete();
        }

        // ---- IWorkspaceDomains ----

        private List<IDomain> Domains
        {
            get
            {
                if (m_domains == null)
                {
                    m_domains = Kind == WorkspaceKind.InMemory ? new List<IDomain>() : TableStorage.LoadDomains(DomainsFile);
                }
                return m_domains;
            }
        }

        private string DomainsFile
        {
            get { return System.IO.Path.Combine(PathName, "_domains.xml"); }
        }

        public void AddDomain(IDomain domain)
        {
            CheckWritable();
            if (get_DomainByName(domain.Name) != null)
            {
                throw GdbErrors.Error("The domain " + domain.Name + " already exists.", GdbErrors.Failed);
            }
            Domains.Add(domain);
            if (Kind != WorkspaceKind.InMemory) TableStorage.SaveDomains(DomainsFile, Domains);
        }

        public IDomain get_DomainByName(string domainName)
        {
            return Domains.FirstOrDefault(d => string.Equals(d.Name, domainName, StringComparison.OrdinalIgnoreCase));
        }

        // ---- IWorkspaceEdit ----

        public void StartEditing(bool withUndoRedo)
        {
            // withUndoRedo is ignored in this stub, and no undo or redo is kept for the session,
            // unlike ArcObjects, which keeps an undo and redo stack when it is asked for.
            CheckWritable();
            m_editing = true;
            foreach (var table in m_tables.Values) table.Data.AcceptChanges();
        }

        public void StopEditing(bool saveEdits)
        {
            // StartEditOperation and StartEditing each accept all changes, so StopEditing(false)
            // here only undoes edits made since the last of them. ArcObjects discards every edit
            // of the session.
            if (!saveEdits)
            {
                foreach (var table in m_tables.Values) table.RejectChanges();
            }
            m_editing = false;
            IsInEditOperation = false;
            SaveDirty();
        }

        public bool IsBeingEdited()
        {
            return m_editing;
        }

        /// <summary>Marks the state to which AbortEditOperation returns.</summary>
        public void StartEditOperation()
        {
            foreach (var table in m_tables.Values) table.Data.AcceptChanges();
            IsInEditOperation = true;
        }

        public void StopEditOperation()
        {
            // The changed tables are written to their files as soon as an operation stops. In
            // ArcObjects, a session's edits become permanent only when StopEditing saves them.
            IsInEditOperation = false;
            SaveDirty();
        }

        public void AbortEditOperation()
        {
            foreach (var table in m_tables.Values) table.RejectChanges();
            IsInEditOperation = false;
        }

        /// <summary>
        /// This body is empty, so undo and redo stay off, unlike ArcObjects, where this call turns
        /// them on for the edit session.
        /// </summary>
        public void EnableUndoRedo()
        {
        }

        public bool IsInEditOperation { get; private set; }

        internal void SaveDirty()
        {
            foreach (var table in m_tables.Values.Where(t => t.IsDirty).ToList()) table.Save();
        }

        /// <summary>Throws ArcObjects' "no write access" error where the folder is marked read-only.</summary>
        internal void CheckWritable()
        {
            if (Kind != WorkspaceKind.InMemory && Directory.Exists(PathName)
                && (new DirectoryInfo(PathName).Attributes & FileAttributes.ReadOnly) != 0)
            {
                throw GdbErrors.Error("No write access to " + PathName + ".", GdbErrors.NoWriteAccess);
            }
        }

        // ---- ISQLSyntax ----

        public string GetSpecialCharacter(esriSQLSpecialCharacters sqlSC)
        {
            switch (sqlSC)
            {
                case esriSQLSpecialCharacters.esriSQL_WildcardManyMatch: return "%";
                case esriSQLSpecialCharacters.esriSQL_WildcardSingleMatch: return "_";
                case esriSQLSpecialCharacters.esriSQL_DelimitedIdentifierPrefix:
                case esriSQLSpecialCharacters.esriSQL_DelimitedIdentifierSuffix: return "\"";
                default: return string.Empty;
            }
        }

        public void ParseColumnName(string fullName, out string dbName, out string ownerName, out string tableName, out string columnName)
        {
            dbName = ownerName = string.Empty;
            int dot = fullName.LastIndexOf('.');
            tableName = dot < 0 ? string.Empty : fullName.Substring(0, dot);
            columnName = fullName.Substring(dot + 1);
        }

        public string QualifyColumnName(string tableName, string columnName)
        {
            return string.IsNullOrEmpty(tableName) ? columnName : tableName + "." + columnName;
        }

        // ---- rasters ----

        public IRasterDataset CreateRasterDataset(string name, int numBands, rstPixelType pixelType, IRasterStorageDef storageDef,
            string configKeyword, IRasterDef rasterDef, object geometryDef)
        {
            CheckWritable();
            if (get_NameExists(esriDatasetType.esriDTAny, name))
            {
                throw GdbErrors.Error("The raster dataset " + name + " already exists.", GdbErrors.TableExists);
            }
            // numBands, configKeyword and geometryDef are not used here, unlike ArcObjects, which
            // creates the raster dataset with numBands bands.
            var raster = GridDataset.CreateEmpty(this, RasterFile(name), name, pixelType, storageDef,
                rasterDef != null ? rasterDef.SpatialReference : null);
            m_rasters[name] = raster;
            raster.Save();
            return raster;
        }

        /// <summary>A raster dataset: in a geodatabase by its name, in a folder by its file name (".asc" may be left off).</summary>
        public IRasterDataset OpenRasterDataset(string name)
        {
            GridDataset raster;
            if (m_rasters.TryGetValue(name, out raster) && !raster.IsDeleted && File.Exists(raster.FilePath)
                && (raster.IsDirty || File.GetLastWriteTimeUtc(raster.FilePath) == raster.FileTime))
            {
                return raster;
            }
            string file = RasterFile(name);
            if (!File.Exists(file) && Kind != WorkspaceKind.Geodatabase && !File.Exists(file + ".asc"))
            {
                throw GdbErrors.Error("The raster dataset " + name + " was not found.", GdbErrors.TableNotFound);
            }
            if (!File.Exists(file)) file += ".asc";
            if (!File.Exists(file))
            {
                throw GdbErrors.Error("The raster dataset " + name + " was not found.", GdbErrors.TableNotFound);
            }
            raster = GridDataset.Load(this, file, name);
            m_rasters[name] = raster;
            return raster;
        }

        internal string RasterFile(string name)
        {
            return Kind == WorkspaceKind.Geodatabase ? System.IO.Path.Combine(PathName, name + ".asc") : System.IO.Path.Combine(PathName, name);
        }

        public void DeleteRasterDataset(string name)
        {
            ((IDataset)OpenRasterDataset(name)).Delete();
        }

        internal void Remove(GridDataset raster)
        {
            m_rasters.Remove(raster.Name);
        }

        public IRasterCatalog CreateRasterCatalog(string name, IFields fields, string shapeFieldName, string rasterFieldName, string configKeyword)
        {
            return (IRasterCatalog)CreateTableOfKind(name, fields, esriDatasetType.esriDTRasterCatalog, shapeFieldName, rasterFieldName);
        }

        public IRasterCatalog OpenRasterCatalog(string name)
        {
            var catalog = FindTable(name) as IRasterCatalog;
            if (catalog == null)
            {
                throw GdbErrors.Error("The raster catalog " + name + " was not found.", GdbErrors.TableNotFound);
            }
            return catalog;
        }

        // ---- IDataset (the workspace itself) ----

        public string Name
        {
            get { return Kind == WorkspaceKind.InMemory ? PathName : System.IO.Path.GetFileName(PathName); }
        }

        esriDatasetType IDataset.Type
        {
            get { return esriDatasetType.esriDTContainer; }
        }

        IWorkspace IDataset.Workspace
        {
            get { return this; }
        }

        public IName FullName
        {
            get { return new GdbName(Name, PathName, () => this); }
        }

        /// <summary>Deletes the folder with all its datasets.</summary>
        public void Delete()
        {
            CheckWritable();
            m_tables.Clear();
            m_rasters.Clear();
            if (Kind != WorkspaceKind.InMemory && Directory.Exists(PathName)) Directory.Delete(PathName, true);
            Forget(PathName);
        }
    }
}

namespace ESRI.ArcGIS.DataSourcesGDB
{
    using ESRI.ArcGIS.Geodatabase;

    /// <summary>What the workspace factories of folders share: create, test and open a folder of one kind.</summary>
    public abstract class FolderWorkspaceFactory : IWorkspaceFactory
    {
        private readonly string m_progId;
        private readonly string m_extension;
        private readonly WorkspaceKind m_kind;

        internal FolderWorkspaceFactory(string progId, string extension, WorkspaceKind kind)
        {
            m_progId = progId;
            m_extension = extension;
            m_kind = kind;
        }

        public UID GetClassID()
        {
            return new UIDClass { Value = m_progId };
        }

        /// <summary>Creates the folder (with the kind's extension added where it is missing) and names it.</summary>
        public IName Create(string parentDirectory, string name, object connectionProperties, int hWnd)
        {
            if (m_extension != null && !name.EndsWith(m_extension, StringComparison.OrdinalIgnoreCase)) name += m_extension;
            string path = Path.Combine(parentDirectory, name);
            if (Directory.Exists(path) && (m_extension != null || Directory.EnumerateFileSystemEntries(path).Any()))
            {
                throw GdbErrors.Error("The workspace " + path + " already exists.", GdbErrors.TableExists);
            }
            Directory.CreateDirectory(path);
            Workspace.Forget(path);
            return new GdbName(name, path, () => OpenFromFile(path, 0));
        }

        public bool IsWorkspace(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && Directory.Exists(fileName)
                && (m_extension == null || fileName.TrimEnd('/', '\\').EndsWith(m_extension, StringComparison.OrdinalIgnoreCase));
        }

        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            if (!IsWorkspace(fileName))
            {
                throw GdbErrors.Error("The path " + fileName + " is no workspace of this kind.", GdbErrors.NotAWorkspace);
            }
            return Workspace.Open(fileName, m_kind, this);
        }
    }

    /// <summary>File geodatabases: folders named *.gdb.</summary>
    public class FileGDBWorkspaceFactoryClass : FolderWorkspaceFactory
    {
        public FileGDBWorkspaceFactoryClass() : base("esriDataSourcesGDB.FileGDBWorkspaceFactory", ".gdb", WorkspaceKind.Geodatabase)
        {
        }
    }

    /// <summary>Personal geodatabases: folders named *.mdb in the stand-in's format.</summary>
    public class AccessWorkspaceFactoryClass : FolderWorkspaceFactory
    {
        public AccessWorkspaceFactoryClass() : base("esriDataSourcesGDB.AccessWorkspaceFactory", ".mdb", WorkspaceKind.Geodatabase)
        {
        }
    }

    /// <summary>Temporary geodatabases under the system's temporary folder, deleted at process exit.</summary>
    public abstract class ScratchFactoryBase : FolderWorkspaceFactory, IScratchWorkspaceFactory2
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "arcobjects-scratch-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        private static int s_count;
        private IWorkspace m_default;

        static ScratchFactoryBase()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
            {
                try
                {
                    if (Directory.Exists(Root)) Directory.Delete(Root, true);
                }
                catch (Exception)
                {
                    // A scratch folder that can't be deleted stays in the temporary folder.
                }
            };
        }

        internal ScratchFactoryBase(string progId) : base(progId, ".gdb", WorkspaceKind.Geodatabase)
        {
        }

        public IWorkspace CreateNewScratchWorkspace()
        {
            Directory.CreateDirectory(Root);
            string path;
            do
            {
                path = Path.Combine(Root, "scratch" + System.Threading.Interlocked.Increment(ref s_count) + ".gdb");
            } while (Directory.Exists(path));
            Directory.CreateDirectory(path);
            return Workspace.Open(path, WorkspaceKind.Geodatabase, this, true);
        }

        public IWorkspace DefaultScratchWorkspace
        {
            get
            {
                string path = Path.Combine(Root, "default.gdb");
                if (m_default == null || !Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    m_default = Workspace.Open(path, WorkspaceKind.Geodatabase, this, true);
                }
                return m_default;
            }
        }
    }

    public class ScratchWorkspaceFactoryClass : ScratchFactoryBase
    {
        public ScratchWorkspaceFactoryClass() : base("esriDataSourcesGDB.ScratchWorkspaceFactory")
        {
        }
    }

    public class FileGDBScratchWorkspaceFactoryClass : ScratchFactoryBase
    {
        public FileGDBScratchWorkspaceFactoryClass() : base("esriDataSourcesGDB.FileGDBScratchWorkspaceFactory")
        {
        }
    }

    /// <summary>Workspaces kept in memory only, by name; nothing is written.</summary>
    public class InMemoryWorkspaceFactoryClass : IWorkspaceFactory
    {
        public UID GetClassID()
        {
            return new UIDClass { Value = "esriDataSourcesGDB.InMemoryWorkspaceFactory" };
        }

        public IName Create(string parentDirectory, string name, object connectionProperties, int hWnd)
        {
            return new GdbName(name, name, () => Workspace.Open(name, WorkspaceKind.InMemory, this));
        }

        public bool IsWorkspace(string fileName)
        {
            return false;
        }

        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            throw GdbErrors.Error("An in-memory workspace has no file.", GdbErrors.NotAWorkspace);
        }
    }
}

namespace ESRI.ArcGIS.DataSourcesFile
{
    using ESRI.ArcGIS.DataSourcesGDB;
    using ESRI.ArcGIS.Geodatabase;

    /// <summary>A plain folder as a workspace: its datasets are files in the stand-in's format (no .shp is read).</summary>
    public class ShapefileWorkspaceFactoryClass : FolderWorkspaceFactory
    {
        public ShapefileWorkspaceFactoryClass() : base("esriDataSourcesFile.ShapefileWorkspaceFactory", null, WorkspaceKind.Folder)
        {
        }
    }
}

namespace ESRI.ArcGIS.DataSourcesRaster
{
    using ESRI.ArcGIS.DataSourcesGDB;
    using ESRI.ArcGIS.Geodatabase;

    /// <summary>A folder of raster files: ESRI ASCII grids (.asc with their .prj).</summary>
    public class RasterWorkspaceFactoryClass : FolderWorkspaceFactory
    {
        public RasterWorkspaceFactoryClass() : base("esriDataSourcesRaster.RasterWorkspaceFactory", null, WorkspaceKind.Raster)
        {
        }
    }
}
