/*
 * Describes a raster grid by its column and row counts, its lower-left corner Xmin/Ymin, one cell
 * size and a no-data value. It maps this to and from BeldazaXmlRasterSettings, whose fields are
 * named NCols, NRows, XLLCorner, YLLCorner, CellSize and NoDataValue. Cells are square: CellSizeY
 * has no field of its own. Clone, AssignFrom and FromSerializableSettings write through the
 * setters, which use the base class's ChangePropertyWithNotifications.
 */
using System;
using Beldaza.Core.Settings.Xml;
using FenteLio;

namespace Beldaza.Core.Settings
{
    internal class BeldazaRasterSettings : BeldazaSettingsSet, IBeldazaRasterSettings
    {
        private int m_colcount;
        public int ColCount
        {
            get { return m_colcount; }
            set { ChangePropertyWithNotifications(value, () => ColCount, newValue => m_colcount = newValue); }
        }

        private int m_rowcount;
        public int RowCount
        {
            get { return m_rowcount; }
            set { ChangePropertyWithNotifications(value, () => RowCount, newValue => m_rowcount = newValue); }
        }

        private double m_xmin;
        public double Xmin
        {
            get { return m_xmin; }
            set { ChangePropertyWithNotifications(value, () => Xmin, newValue => m_xmin = newValue); }
        }

        private double m_ymin;
        public double Ymin
        {
            get { return m_ymin; }
            set { ChangePropertyWithNotifications(value, () => Ymin, newValue => m_ymin = newValue); }
        }

        private double m_cellsizex;
        public double CellSizeX
        {
            get { return m_cellsizex; }
            set { ChangePropertyWithNotifications(value, () => CellSizeX, newValue => m_cellsizex = newValue); }
        }

        /// <summary>
        /// Aliases CellSizeX: reading returns it and writing overwrites it. For example, setting
        /// CellSizeX to 1000 and then CellSizeY to 500 leaves both at 500.
        /// </summary>
        public double CellSizeY
        {
            get { return CellSizeX; }
            set { CellSizeX = value; }
        }

        private double m_nodata;
        public double NoData
        {
            get { return m_nodata; }
            set { ChangePropertyWithNotifications(value, () => NoData, newValue => m_nodata = newValue); }
        }

        /// <summary>
        /// CellSizeY is not listed because copying CellSizeX already sets it.
        /// </summary>
        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaRasterSettings
            {
                RowCount = RowCount,
                ColCount = ColCount,
                Xmin = Xmin,
                Ymin = Ymin,
                CellSizeX = CellSizeX,
                NoData = NoData,
            };
        }

        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            // Null and foreign types throw InvalidCastException before any field changes. Only
            // CellSizeX is copied, so a source whose CellSizeY differs from its CellSizeX loses
            // that value.
            if (!(other is IBeldazaRasterSettings))
            {
                throw new InvalidCastException("other parameter is expected to be IBeldazaRasterSettings");
            }
            var typedOther = (IBeldazaRasterSettings)other;
            this.RowCount = typedOther.RowCount;
            this.ColCount = typedOther.ColCount;
            this.Xmin = typedOther.Xmin;
            this.Ymin = typedOther.Ymin;
            this.CellSizeX = typedOther.CellSizeX;
            this.NoData = typedOther.NoData;
        }

        public override bool Equals(object obj)
        {
            // Doubles are compared with ==, so a NaN in any of them, for example as the no-data
            // value, makes the set unequal even to its own clone.
            if (obj == null || !(obj is IBeldazaRasterSettings))
            {
                return false;
            }
            var typedObj = (IBeldazaRasterSettings)obj;
            return ColCount == typedObj.ColCount
                   && RowCount == typedObj.RowCount
                   && Xmin == typedObj.Xmin
                   && Ymin == typedObj.Ymin
                   && CellSizeX == typedObj.CellSizeX
                   && NoData == typedObj.NoData;
        }

        /// <summary>
        /// XOR of all six field hashes; CellSizeY is left out because here it always equals
        /// CellSizeX.
        /// </summary>
        public override int GetHashCode()
        {
            return Xmin.GetHashCode()
                   ^ Ymin.GetHashCode()
                   ^ ColCount.GetHashCode()
                   ^ RowCount.GetHashCode()
                   ^ CellSizeX.GetHashCode()
                   ^ NoData.GetHashCode();
        }

        /// <summary>
        /// Xmin and Ymin become the lower-left corner values, and only CellSizeX is written, as the
        /// single CellSize.
        /// </summary>
        internal BeldazaXmlRasterSettings ToSerializableSettings()
        {
            return new BeldazaXmlRasterSettings
            {
                NCols = this.ColCount,
                NRows = this.RowCount,
                XLLCorner = this.Xmin,
                YLLCorner = this.Ymin,
                CellSize = this.CellSizeX,
                NoDataValue = this.NoData
            };
        }

        /// <summary>
        /// Reads the single CellSize into CellSizeX, which sets CellSizeY too; a null argument
        /// throws NullReferenceException.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlRasterSettings serializableSettings)
        {
            ColCount = serializableSettings.NCols;
            RowCount = serializableSettings.NRows;
            Xmin = serializableSettings.XLLCorner;
            Ymin = serializableSettings.YLLCorner;
            CellSizeX = serializableSettings.CellSize;
            NoData = serializableSettings.NoDataValue;
        }
    }
}
