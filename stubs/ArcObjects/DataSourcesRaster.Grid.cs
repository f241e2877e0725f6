// The ArcObjects stand-in (raster datasets: ESRI ASCII grids). ArcMap and its ArcObjects API are a host program
// that is not rebuilt here. A raster dataset is one band in an ESRI ASCII grid (.asc, its spatial reference as
// ESRI WKT in the .prj beside it), read and written plainly: a grid whose values are all integers is read as
// PT_LONG (pixel arrays of int), any other as PT_FLOAT (float). Pixel arrays are indexed [x, y], y = 0 the top row.
// A raster created in a geodatabase takes the pixel type it is created with.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>A raster dataset kept in an ESRI ASCII grid file.</summary>
    internal sealed class GridDataset : IRasterDataset2, IDataset, IGeoDataset
    {
        private Array m_data;
        private IEnvelope m_requestedExtent;

        private GridDataset(Workspace workspace, string file, string name)
        {
            Workspace = workspace;
            FilePath = file;
            Name = name;
            TileWidth = TileHeight = 128;
        }

        internal Workspace Workspace { get; private set; }
        internal string FilePath { get; private set; }
        public string Name { get; private set; }
        internal int Width { get; private set; }
        internal int Height { get; private set; }
        internal double XMin { get; private set; }
        internal double YMin { get; private set; }
        internal double CellX { get; private set; }
        internal double CellY { get; private set; }
        internal double? NoData { get; set; }
        internal rstPixelType PixelType { get; private set; }
        internal int TileWidth { get; private set; }
        internal int TileHeight { get; private set; }
        internal bool IsDirty { get; private set; }
        internal bool IsDeleted { get; private set; }
        internal DateTime FileTime { get; private set; }
        public ISpatialReference SpatialReference { get; private set; }

        internal static GridDataset CreateEmpty(Workspace workspace, string file, string name, rstPixelType pixelType,
            IRasterStorageDef storageDef, ISpatialReference spatialReference)
        {
            var grid = new GridDataset(workspace, file, name)
            {
                PixelType = pixelType,
                SpatialReference = spatialReference ?? new UnknownCoordinateSystemClass()
            };
            if (storageDef != null)
            {
                if (storageDef.CellSize != null)
                {
                    grid.CellX = storageDef.CellSize.X;
                    grid.CellY = storageDef.CellSize.Y;
                }
                if (storageDef.TileWidth > 0) grid.TileWidth = storageDef.TileWidth;
                if (storageDef.TileHeight > 0) grid.TileHeight = storageDef.TileHeight;
            }
            grid.m_data = Array.CreateInstance(ElementType(pixelType), 0, 0);
            return grid;
        }

        /// <summary>Reads the header of a grid file and its .prj; the cells are read when first needed.</summary>
        internal static GridDataset Load(Workspace workspace, string file, string name)
        {
            var grid = new GridDataset(workspace, file, name);
            bool xCenter = false, yCenter = false;
            using (var reader = new StreamReader(file))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 0) continue;
                    if (parts.Length != 2 || !char.IsLetter(parts[0][0])) break;
                    double value = double.Parse(parts[1], CultureInfo.InvariantCulture);
                    switch (parts[0].ToLowerInvariant())
                    {
                        case "ncols": grid.Width = (int)value; break;
                        case "nrows": grid.Height = (int)value; break;
                        case "xllcorner": grid.XMin = value; break;
                        case "yllcorner": grid.YMin = value; break;
                        case "xllcenter": grid.XMin = value; xCenter = true; break;
                        case "yllcenter": grid.YMin = value; yCenter = true; break;
                        case "cellsize": grid.CellX = grid.CellY = value; break;
                        case "dx": grid.CellX = value; break;
                        case "dy": grid.CellY = value; break;
                        case "nodata_value":
                            grid.NoData = value;
                            if (parts[1].IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) grid.PixelType = rstPixelType.PT_FLOAT;
                            break;
                    }
                }
            }
            if (xCenter) grid.XMin -= grid.CellX / 2;
            if (yCenter) grid.YMin -= grid.CellY / 2;
            if (grid.PixelType != rstPixelType.PT_FLOAT) grid.PixelType = rstPixelType.PT_LONG;
            string prj = Path.ChangeExtension(file, ".prj");
            grid.SpatialReference = File.Exists(prj) ? SpatialReferences.FromText(File.ReadAllText(prj)) : new UnknownCoordinateSystemClass();
            grid.FileTime = File.GetLastWriteTimeUtc(file);
            return grid;
        }

        /// <summary>The cells, read from the file on first use (all integers: int, else float).</summary>
        internal Array Data
        {
            get
            {
                if (m_data == null)
                {
                    var tokens = ReadCellTokens();
                    bool integers = PixelType == rstPixelType.PT_LONG && tokens.All(t => t.IndexOfAny(new[] { '.', 'e', 'E', 'n', 'N' }) < 0);
                    PixelType = integers ? rstPixelType.PT_LONG : rstPixelType.PT_FLOAT;
                    m_data = Array.CreateInstance(ElementType(PixelType), Width, Height);
                    for (int i = 0; i < Width * Height && i < tokens.Length; i++)
                    {
                        object value = integers ? (object)int.Parse(tokens[i], CultureInfo.InvariantCulture)
                            : float.Parse(tokens[i], CultureInfo.InvariantCulture);
                        m_data.SetValue(value, i % Width, i / Width);
                    }
                }
                return m_data;
            }
        }

        private string[] ReadCellTokens()
        {
            var lines = File.ReadAllLines(FilePath).SkipWhile(l =>
            {
                var trimmed = l.TrimStart();
                return trimmed.Length == 0 || char.IsLetter(trimmed[0]);
            });
            return string.Join(" ", lines).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal static Type ElementType(rstPixelType pixelType)
        {
            switch (pixelType)
            {
                case rstPixelType.PT_U1:
                case rstPixelType.PT_U2:
                case rstPixelType.PT_U4:
                case rstPixelType.PT_UCHAR: return typeof(byte);
                case rstPixelType.PT_CHAR: return typeof(sbyte);
                case rstPixelType.PT_USHORT: return typeof(ushort);
                case rstPixelType.PT_SHORT: return typeof(short);
                case rstPixelType.PT_ULONG: return typeof(uint);
                case rstPixelType.PT_LONG: return typeof(int);
                case rstPixelType.PT_DOUBLE: return typeof(double);
                default: return typeof(float);
            }
        }

        /// <summary>Writes the grid and its .prj.</summary>
        internal void Save()
        {
            if (IsDeleted) return;
            try
            {
                CopyTo(FilePath);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw GdbErrors.Error("No write access to " + FilePath + ": " + ex.Message, GdbErrors.NoWriteAccess);
            }
            FileTime = File.GetLastWriteTimeUtc(FilePath);
            IsDirty = false;
        }

        internal void CopyTo(string file)
        {
            var data = Data;
            var text = new StringBuilder();
            text.Append("ncols ").Append(Width).Append('\n');
            text.Append("nrows ").Append(Height).Append('\n');
            text.Append("xllcorner ").Append(XMin.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
            text.Append("yllcorner ").Append(YMin.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
            if (CellX == CellY)
            {
                text.Append("cellsize ").Append(CellX.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
            }
            else
            {
                text.Append("dx ").Append(CellX.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
                text.Append("dy ").Append(CellY.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
            }
            bool floating = data.GetType().GetElementType() == typeof(float) || data.GetType().GetElementType() == typeof(double);
            if (NoData.HasValue) text.Append("NODATA_value ").Append(Format(NoData.Value, floating)).Append('\n');
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    if (x > 0) text.Append(' ');
                    text.Append(Format(Convert.ToDouble(data.GetValue(x, y)), floating));
                }
                text.Append('\n');
            }
            File.WriteAllText(file, text.ToString());
            string prj = Path.ChangeExtension(file, ".prj");
            if (SpatialReference is IUnknownCoordinateSystem)
            {
                if (File.Exists(prj)) File.Delete(prj);
            }
            else
            {
                string wkt;
                int length;
                ((IESRISpatialReferenceGEN)SpatialReference).ExportToESRISpatialReference(out wkt, out length);
                File.WriteAllText(prj, wkt);
            }
        }

        /// <summary>Floating grids keep a decimal point on every value, so that they are read back as floating.</summary>
        private static string Format(double value, bool floating)
        {
            if (!floating) return ((long)value).ToString(CultureInfo.InvariantCulture);
            string text = value.ToString("R", CultureInfo.InvariantCulture);
            return text.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? text + ".0" : text;
        }

        // ---- properties set through a raster ----

        internal void SetSize(int width, int height)
        {
            if (width == Width && height == Height) return;
            var old = Data;
            var resized = Array.CreateInstance(old.GetType().GetElementType(), width, height);
            Width = width;
            Height = height;
            m_data = resized;
            if (NoData.HasValue) Fill(resized, NoData.Value);
            ApplyExtent();
            IsDirty = true;
        }

        internal void SetExtent(IEnvelope extent)
        {
            m_requestedExtent = (IEnvelope)((IClone)extent).Clone();
            ApplyExtent();
            if (extent.SpatialReference != null && SpatialReference is IUnknownCoordinateSystem) SpatialReference = extent.SpatialReference;
            IsDirty = true;
        }

        private void ApplyExtent()
        {
            if (m_requestedExtent == null || m_requestedExtent.IsEmpty) return;
            XMin = m_requestedExtent.XMin;
            YMin = m_requestedExtent.YMin;
            if (Width > 0) CellX = m_requestedExtent.Width / Width;
            if (Height > 0) CellY = m_requestedExtent.Height / Height;
        }

        internal void SetPixelType(rstPixelType pixelType)
        {
            if (pixelType == PixelType && m_data != null) return;
            var old = Data;
            var converted = Array.CreateInstance(ElementType(pixelType), Width, Height);
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    converted.SetValue(Convert.ChangeType(old.GetValue(x, y), converted.GetType().GetElementType(), CultureInfo.InvariantCulture), x, y);
                }
            }
            m_data = converted;
            PixelType = pixelType;
            IsDirty = true;
        }

        private static void Fill(Array array, double value)
        {
            object typed = Convert.ChangeType(value, array.GetType().GetElementType(), CultureInfo.InvariantCulture);
            for (int x = 0; x < array.GetLength(0); x++)
            {
                for (int y = 0; y < array.GetLength(1); y++) array.SetValue(typed, x, y);
            }
        }

        // ---- pixel blocks ----

        /// <summary>Fills a block with the cells from (left, top); cells outside the raster and NoData cells are masked.</summary>
        internal void Read(int left, int top, PixelBlock block)
        {
            var data = Data;
            block.Reset(data.GetType().GetElementType());
            for (int x = 0; x < block.Width; x++)
            {
                for (int y = 0; y < block.Height; y++)
                {
                    int gx = left + x, gy = top + y;
                    if (gx < 0 || gy < 0 || gx >= Width || gy >= Height)
                    {
                        block.Valid[x, y] = false;
                        continue;
                    }
                    object value = data.GetValue(gx, gy);
                    block.Pixels.SetValue(value, x, y);
                    block.Valid[x, y] = !NoData.HasValue || Convert.ToDouble(value) != NoData.Value;
                }
            }
        }

        /// <summary>Writes a block's cells from (left, top); masked cells become NoData.</summary>
        internal void Write(int left, int top, PixelBlock block)
        {
            var data = Data;
            var type = data.GetType().GetElementType();
            for (int x = 0; x < block.Width; x++)
            {
                for (int y = 0; y < block.Height; y++)
                {
                    int gx = left + x, gy = top + y;
                    if (gx < 0 || gy < 0 || gx >= Width || gy >= Height) continue;
                    if (!block.Valid[x, y])
                    {
                        if (NoData.HasValue) data.SetValue(Convert.ChangeType(NoData.Value, type, CultureInfo.InvariantCulture), gx, gy);
                        continue;
                    }
                    data.SetValue(Convert.ChangeType(block.Pixels.GetValue(x, y), type, CultureInfo.InvariantCulture), gx, gy);
                }
            }
            IsDirty = true;
        }

        // ---- IRasterDataset2 ----

        public IRaster CreateFullRaster()
        {
            return new GridRaster(this);
        }

        // ---- IDataset, IGeoDataset ----

        public esriDatasetType Type { get { return esriDatasetType.esriDTRasterDataset; } }

        IWorkspace IDataset.Workspace { get { return Workspace; } }

        public IName FullName
        {
            get { return new GdbName(Name, FilePath, () => Workspace.OpenRasterDataset(Name)) { Type = esriDatasetType.esriDTRasterDataset }; }
        }

        public void Delete()
        {
            Workspace.CheckWritable();
            IsDeleted = true;
            Workspace.Remove(this);
            if (File.Exists(FilePath)) File.Delete(FilePath);
            string prj = Path.ChangeExtension(FilePath, ".prj");
            if (File.Exists(prj)) File.Delete(prj);
        }

        public IEnvelope Extent
        {
            get
            {
                var extent = new EnvelopeClass { SpatialReference = SpatialReference };
                extent.PutCoords(XMin, YMin, XMin + Width * CellX, YMin + Height * CellY);
                return extent;
            }
        }
    }

    /// <summary>A raster over a whole grid dataset: its properties, pixel blocks, cursors and its one band.</summary>
    internal sealed class GridRaster : IRaster2, IRasterProps, IRasterEdit, IRasterBandCollection
    {
        private readonly GridDataset m_grid;

        public GridRaster(GridDataset grid)
        {
            m_grid = grid;
        }

        public IRasterDataset RasterDataset { get { return m_grid; } }

        public IPixelBlock CreatePixelBlock(IPnt size)
        {
            return new PixelBlock((int)size.X, (int)size.Y, m_grid.Data.GetType().GetElementType());
        }

        /// <summary>A cursor over blocks of the given size (the whole raster as one block for none).</summary>
        public IRasterCursor CreateCursorEx(IPnt pixelBlockSize)
        {
            // ArcObjects chooses a block size itself when none is given, whereas this stub makes
            // the whole raster a single block.
            int width = pixelBlockSize == null ? m_grid.Width : (int)pixelBlockSize.X;
            int height = pixelBlockSize == null ? m_grid.Height : (int)pixelBlockSize.Y;
            return new GridCursor(m_grid, Math.Max(1, width), Math.Max(1, height));
        }

        // ---- IRasterProps ----

        public int Width
        {
            get { return m_grid.Width; }
            set { m_grid.SetSize(value, m_grid.Height); }
        }

        public int Height
        {
            get { return m_grid.Height; }
            set { m_grid.SetSize(m_grid.Width, value); }
        }

        public IEnvelope Extent
        {
            get { return m_grid.Extent; }
            set { m_grid.SetExtent(value); }
        }

        public object NoDataValue
        {
            get
            {
                return m_grid.NoData.HasValue
                    ? Convert.ChangeType(m_grid.NoData.Value, m_grid.Data.GetType().GetElementType(), CultureInfo.InvariantCulture) : null;
            }
            set { m_grid.NoData = value == null ? (double?)null : Convert.ToDouble(value is Array ? ((Array)value).GetValue(0) : value, CultureInfo.InvariantCulture); }
        }

        public rstPixelType PixelType
        {
            get
            {
                var unused = m_grid.Data;
                return m_grid.PixelType;
            }
            set { m_grid.SetPixelType(value); }
        }

        public IPnt MeanCellSize()
        {
            return new PntClass { X = m_grid.CellX, Y = m_grid.CellY };
        }

        // ---- IRasterEdit ----

        public void Write(IPnt tlc, IPixelBlock pixelBlock)
        {
            m_grid.Workspace.CheckWritable();
            m_grid.Write((int)tlc.X, (int)tlc.Y, (PixelBlock)pixelBlock);
        }

        /// <summary>Writes the grid file.</summary>
        public void Refresh()
        {
            m_grid.Save();
        }

        // ---- IRasterBandCollection ----

        /// <summary>The grid's one band, whatever the index.</summary>
        public IRasterBand Item(int index)
        {
            // The index is not checked or used, while ArcObjects returns the band at the given
            // index of the collection.
            return new GridRasterBand(m_grid);
        }
    }

    /// <summary>The one band of a grid dataset: its raw blocks.</summary>
    internal sealed class GridRasterBand : IRasterBand, IRawBlocks
    {
        private readonly GridDataset m_grid;

        public GridRasterBand(GridDataset grid)
        {
            m_grid = grid;
        }

        public IRasterInfo RasterInfo { get { return new GridInfo(m_grid); } }

        public IPixelBlock CreatePixelBlock()
        {
            return new PixelBlock(m_grid.TileWidth, m_grid.TileHeight, m_grid.Data.GetType().GetElementType());
        }

        public void ReadBlock(int tx, int ty, int level, IPixelBlock pixelBlock)
        {
            // The level argument is ignored: this stub reads full-resolution cells whatever
            // pyramid level is asked for, while ArcObjects reads the block from the pyramid level
            // given.
            m_grid.Read(tx * m_grid.TileWidth, ty * m_grid.TileHeight, (PixelBlock)pixelBlock);
        }

        /// <summary>Writes a tile into the grid and the grid to its file.</summary>
        public void WriteBlock(int tx, int ty, int level, IPixelBlock pixelBlock)
        {
            m_grid.Workspace.CheckWritable();
            // As in ReadBlock, the level is ignored and the block always goes into the
            // full-resolution cells, while ArcObjects writes to the given pyramid level.
            m_grid.Write(tx * m_grid.TileWidth, ty * m_grid.TileHeight, (PixelBlock)pixelBlock);
            m_grid.Save();
        }
    }

    internal sealed class GridInfo : IRasterInfo
    {
        private readonly GridDataset m_grid;

        public GridInfo(GridDataset grid)
        {
            m_grid = grid;
        }

        public int BlockWidth { get { return m_grid.TileWidth; } }
        public int BlockHeight { get { return m_grid.TileHeight; } }
        public IPnt CellSize { get { return new PntClass { X = m_grid.CellX, Y = m_grid.CellY }; } }
        public IEnvelope Extent { get { return m_grid.Extent; } }

        /// <summary>The upper left corner, where block (0, 0) begins.</summary>
        public IPoint Origin
        {
            get { return new PointClass { X = m_grid.XMin, Y = m_grid.YMin + m_grid.Height * m_grid.CellY, SpatialReference = m_grid.SpatialReference }; }
        }
    }

    /// <summary>Walks a grid block by block, left to right, top to bottom; edge blocks are cut to the grid.</summary>
    internal sealed class GridCursor : IRasterCursor
    {
        private readonly GridDataset m_grid;
        private readonly int m_blockWidth;
        private readonly int m_blockHeight;
        private int m_left;
        private int m_top;
        private PixelBlock m_block;

        public GridCursor(GridDataset grid, int blockWidth, int blockHeight)
        {
            m_grid = grid;
            m_blockWidth = blockWidth;
            m_blockHeight = blockHeight;
        }

        public IPixelBlock PixelBlock
        {
            get
            {
                if (m_block == null)
                {
                    m_block = new PixelBlock(Math.Min(m_blockWidth, m_grid.Width - m_left), Math.Min(m_blockHeight, m_grid.Height - m_top),
                        m_grid.Data.GetType().GetElementType());
                    m_grid.Read(m_left, m_top, m_block);
                }
                return m_block;
            }
        }

        public IPnt TopLeft { get { return new PntClass { X = m_left, Y = m_top }; } }

        public bool Next()
        {
            m_block = null;
            m_left += m_blockWidth;
            if (m_left >= m_grid.Width)
            {
                m_left = 0;
                m_top += m_blockHeight;
            }
            return m_top < m_grid.Height;
        }
    }

    /// <summary>A block of pixels of one band, with its NoData mask.</summary>
    internal sealed class PixelBlock : IPixelBlock3
    {
        public PixelBlock(int width, int height, Type elementType)
        {
            Width = Math.Max(0, width);
            Height = Math.Max(0, height);
            Reset(elementType);
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        internal Array Pixels { get; private set; }
        internal bool[,] Valid { get; private set; }

        internal void Reset(Type elementType)
        {
            if (Pixels == null || Pixels.GetType().GetElementType() != elementType) Pixels = Array.CreateInstance(elementType, Width, Height);
            Valid = new bool[Width, Height];
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++) Valid[x, y] = true;
            }
        }

        public object get_PixelData(int plane)
        {
            CheckPlane(plane);
            return Pixels;
        }

        public void set_PixelData(int plane, object value)
        {
            CheckPlane(plane);
            var array = (Array)value;
            if (array.GetType().GetElementType() == Pixels.GetType().GetElementType())
            {
                Pixels = array;
                return;
            }
            var type = Pixels.GetType().GetElementType();
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++) Pixels.SetValue(Convert.ChangeType(array.GetValue(x, y), type, CultureInfo.InvariantCulture), x, y);
            }
        }

        public object get_SafeArray(int plane)
        {
            return get_PixelData(plane);
        }

        public void set_SafeArray(int plane, object value)
        {
            set_PixelData(plane, value);
        }

        /// <summary>Masks the pixels that have the given value (the first of an array) as NoData.</summary>
        public void Mask(object maskValue)
        {
            if (maskValue == null) return;
            double value = Convert.ToDouble(maskValue is Array ? ((Array)maskValue).GetValue(0) : maskValue, CultureInfo.InvariantCulture);
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (Convert.ToDouble(Pixels.GetValue(x, y)) == value) Valid[x, y] = false;
                }
            }
        }

        private static void CheckPlane(int plane)
        {
            if (plane != 0) throw new ArgumentOutOfRangeException("plane", "A raster of the stand-in has one band.");
        }
    }
}
