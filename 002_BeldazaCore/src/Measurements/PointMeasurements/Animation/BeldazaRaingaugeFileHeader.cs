/*
 * Describes the columns of a raingauge file header. Columns keeps them in insertion order and a
 * dictionary indexes them by sensor name for ContainsSensor. LinesCount is a plain settable value.
 */
using System.Collections.Generic;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    internal class BeldazaRaingaugeFileHeader
    {
        #region Constructor

        public BeldazaRaingaugeFileHeader()
        {
            Columns = new List<BeldazaRaingaugeFileHeaderColumn>();
        }

        #endregion

        #region Public methods

        public void AddColumn(BeldazaRaingaugeFileHeaderColumn column)
        {
            // Dictionary.Add throws ArgumentException on a duplicate sensor name before the list
            // is touched, so Columns and the index never disagree through this method.
            m_columnsByName.Add(column.SensorName, column);
            Columns.Add(column);
        }

        #endregion Public methods

        private readonly Dictionary<IBeldazaGroundSensorName, BeldazaRaingaugeFileHeaderColumn> m_columnsByName =
            new Dictionary<IBeldazaGroundSensorName, BeldazaRaingaugeFileHeaderColumn>();

        #region Public getters

        public int LinesCount { get; set; }

        public IList<BeldazaRaingaugeFileHeaderColumn> Columns{ get; private set; }

        public bool ContainsSensor(IBeldazaGroundSensorName sensorName)
        {
            return m_columnsByName.ContainsKey(sensorName);
        }

        #endregion Public getters
    }
}
