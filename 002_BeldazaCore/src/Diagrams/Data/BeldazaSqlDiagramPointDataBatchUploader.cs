/*
 * Reads ground measurement time series from a SQL Server database and passes them to the diagram
 * buffer. DoUploadAllInInterval first checks that the buffer's update definition needs ground
 * measurements. ReadContent then builds one filter per qualifying point sensor and opens the
 * shared connection. For each filter, ReadContentFromSqlDatabase finds a matching row in the
 * sensor table and reads its values within the filter's time range. Content that is not empty goes
 * to ProcessPointFileContent. The helper queries run on m_sqlConnection, which is open only inside
 * ReadContent.
 */
using System.Data.SqlClient;
using Beldaza.Core.Animation;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using FenteLio;
using MelvoMex.Gui;
using MelvoMex.Utils;
using System;
using System.Collections.Generic;

namespace Beldaza.Core.Diagrams.Data
{
    public class BeldazaSqlDiagramPointDataBatchUploader : BeldazaAnimationDataBatchUplaoderBase
    {
        /// <summary>
        /// Table and column names used to find a sensor row by its device number and sensor type
        /// id.
        /// </summary>
        private static class SensorNames
        {
            public const string TableName = "dbo.BodenSensors";
            public const string Id = "id";
            public const string DeviceId = "GeraeteNummer";
            public const string SensorTypeId = "SensorTypId";
        }

        /// <summary>
        /// Table and column names used to read the timestamped values of one sensor row.
        /// </summary>
        private static class TsNames
        {
            public const string TableName = "dbo.TimeSeries";
            public const string Timestamp = "Timestamp";
            public const string Value = "valueNEZcorrData";
            public const string SensorId = "BodenSensorId";
        }

        private class TimeSeriesValue
        {
            public DateTime Timestamp { get; set; }
            public double Value { get; set; }
        }

        //maximal number of characters in the stationName 
        private const int STATION_LENGTH = 4;

        /// <summary>
        /// The minute-precision format used for the end bound. The start bound appends ":ss" to it.
        /// </summary>
        private const string SQL_DATETIME_FORMAT = "yyyyMMdd HH:mm";

        /// <summary>
        /// Must be set before upload; Validate throws when it is null.
        /// </summary>
        public IBeldazaDiagramBuffer DiagramBuffer { get; set; }
        /// <summary>
        /// Created and opened only inside ReadContent. The lookup and series queries depend on it
        /// being open, so they cannot run outside that block.
        /// </summary>
        private SqlConnection m_sqlConnection;

        /// <summary>
        /// No query is made when the update definition has no ground-measurement based diagram.
        /// Empty content is not passed on.
        /// </summary>
        protected override void DoUploadAllInInterval()
        {
            if (!DiagramBuffer.DiagramUpdateDefinition.IsAnyGroundMeasurementsBasedDiagram)
            {
                return;
            }
            IBeldazaRaingaugeFileContent ct = ReadContent();
            if (ct.IsEmpty)
            {
                return;
            }
            DiagramBuffer.ProcessPointFileContent(ct);
        }

        protected override void Validate()
        {
            base.Validate();
            if (DiagramBuffer == null)
            {
                throw new Exception("DiagramBuffer is missing");
            }
        }

        private IBeldazaRaingaugeFileContent ReadContent()
        {
            DateTime start = this.AnimatableDefinition.GetAnimatableStart();
            DateTime end = this.AnimatableDefinition.GetAnimatableEnd();

            var filters = new BeldazaPointMeasurementAccumulatedFilter();
            // Only sensors that have a measurement type and are not remote sensors get a filter.
            foreach (IBeldazaPointSensorRoleInDiagram role in this.DiagramBuffer.DiagramUpdateDefinition.PointSensorRoles)
            {
                if (role.Sensor.MeasurementType.HasValue &&
                    role.Sensor.SensorType != BeldazaPointSensorType.RemoteSensor)
                {
                    // Reads are incremental. If the buffer already holds data up to MaxDate, the
                    // filter starts one second later. Example: MaxDate 10:15:00 gives a start of
                    // 10:15:01, so the inclusive BETWEEN does not return the 10:15:00 row again.
                    var lastTimeSerieBorder = this.DiagramBuffer.GetUpperBoundaryForPointData(role);
                    DateTime innerStart = start;
                    if (lastTimeSerieBorder != null)
                    {
                        innerStart = lastTimeSerieBorder.MaxDate.AddSeconds(1);
                    }

                    filters.AddFilter(new BeldazaGroundMeasurementFilter(role.Sensor.CreateGroundSensorName())
                        {
                            Start = innerStart,
                            End = end
                        });
                }
            }

            // InvalidOperationException and SqlException, whether from opening or from the
            // queries, are turned into ValidationException with the same message. The connection
            // is closed in finally before the using block disposes it.
            using (m_sqlConnection = new SqlConnection(GetConnectionString()))
            {
                IBeldazaRaingaugeFileContent content;
                try
                {
                    m_sqlConnection.Open();
                    content = this.ReadContentFromSqlDatabase(filters);
                }
                catch (InvalidOperationException ex)
                {
                    throw new ValidationException(ex.Message);
                }
                catch (SqlException ex)
                {
                    throw new ValidationException(ex.Message);
                }
                finally
                {
                    m_sqlConnection.Close();
                }
                return content;
            }
        }

        /// <summary>
        /// A sensor with no matching row gets no series at all. A matched sensor gets a series even
        /// when the query returns no values.
        /// </summary>
        private IBeldazaRaingaugeFileContent ReadContentFromSqlDatabase(IBeldazaPointMeasurementAccumulatedFilter filters)
        {
            IBeldazaRaingaugeFileContent ct = new BeldazaRaingaugeFileContent();
            foreach (var filter in filters)
            {
                int? bodenSensorId = GetBodenSensorByStandortNameAndBeldazaSensorName(filter.SensorName);

                if (bodenSensorId != null)
                {
                    List<TimeSeriesValue> measurementList = GetSeriesByStartEndId(filter.Start, filter.End, (int)bodenSensorId);
                    ct.AddTimeSerie(filter.SensorName);
                    foreach (var measurement in measurementList)
                    {
                        double value = measurement.Value;
                        DateTime timeStamp = measurement.Timestamp;
                        IBeldazaRaingaugeTimeSerieValue tsValue = new BeldazaRaingaugeTimeSerieValue
                        {
                            Measurement = value,
                            Timestamp = timeStamp,
                        };
                        ct.AppendValue(filter.SensorName, tsValue);
                    }
                }
            }
            return ct;
        }

        private string GetConnectionString()
        {
            string initialCatalog = this.Settings.RaingaugeData.SqlInitialCatalog;
            // A null catalog leaves the Initial Catalog clause out. Any other value, including an
            // empty one, is written into the string.
            string initCat = (initialCatalog == null) ? string.Empty : string.Format(" Initial Catalog = {0};", initialCatalog);
            return string.Format("Data Source = {0};{1} User ID = {2}; Password = {3}; MultipleActiveResultSets = True;",
                this.Settings.RaingaugeData.UrlSqlServer, initCat,
                this.Settings.RaingaugeData.SqlUserName, this.Settings.RaingaugeData.SqlPassword);
        }

        /// <summary>
        /// Maps the measurement type to the accepted SensorTypId values: Rainfall accepts 0 or 2,
        /// and Discharge accepts 1. Any other type returns null without a query.
        /// </summary>
        private int? GetBodenSensorByStandortNameAndBeldazaSensorName(IBeldazaGroundSensorName sensorName)
        {
            string stationName = sensorName.StationName;
            BeldazaGroundMeasurementType type = sensorName.MeasurementType;
            var boDenIds = new HashSet<int?>();
            switch (type)
            {
                case BeldazaGroundMeasurementType.Rainfall:
                    boDenIds.Add(0);
                    boDenIds.Add(2);
                    break;
                case BeldazaGroundMeasurementType.Discharge:
                    boDenIds.Add(1);
                    break;
                default:
                    return null;
            }

            return GetBodenSensorIdByStationAndType(stationName, boDenIds);
        }

        private int? GetBodenSensorIdByStationAndType(string stationName, ICollection<int?> types)
        {
            // Reads the whole sensor table with no WHERE clause and filters the rows here. The
            // first matching row wins, in whatever order the server returns rows, because there is
            // no ORDER BY.
            var statement = string.Format("SELECT {0},{1},{2} FROM {3}", SensorNames.Id, SensorNames.DeviceId, SensorNames.SensorTypeId, SensorNames.TableName);
            using (SqlCommand selectCommand = new SqlCommand(statement, m_sqlConnection))
            {
                using (SqlDataReader dataReader = selectCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Rows with a null id are skipped.
                        int? id = DefaultValuesConverter.ToNullableInteger(dataReader[SensorNames.Id]);
                        if (id != null)
                        {
                            string deviceId = Convert.ToString(dataReader[SensorNames.DeviceId]);
                            // Only the last STATION_LENGTH characters of the device number are
                            // compared. For example, "AB1234" becomes "1234". Shorter values are
                            // compared whole, so "123" never matches a four-character station
                            // name.
                            if (deviceId.Length > STATION_LENGTH)
                            {
                                deviceId = deviceId.Substring(deviceId.Length - STATION_LENGTH, STATION_LENGTH);
                            }
                            if (deviceId == stationName)
                            {
                                int? type = DefaultValuesConverter.ToNullableInteger(dataReader[SensorNames.SensorTypeId]);
                                // A row with a null type id never matches, even if its station
                                // name does.
                                if (type != null && (types.Contains((int)type)))
                                {
                                    return id;
                                }
                            }
                        }
                    }   
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the sensor's values ordered by timestamp through ORDER BY. Rows whose timestamp
        /// or value is null are dropped.
        /// </summary>
        private List<TimeSeriesValue> GetSeriesByStartEndId(DateTime start, DateTime end, int bodenSensorId)
        {
            List<TimeSeriesValue> measurementList = new List<TimeSeriesValue>();
            // The start bound keeps its seconds and the end bound is formatted to the minute. With
            // BETWEEN, both ends are inclusive.
            string startTime = start.ToString(SQL_DATETIME_FORMAT + ":ss");
            string endTime = end.ToString(SQL_DATETIME_FORMAT);

            var statement = string.Format("SELECT {0},{1} FROM {2} WHERE {3} = @sensorId AND {4} BETWEEN (@start) AND (@end) ORDER BY {5}",
                TsNames.Timestamp, TsNames.Value, TsNames.TableName, TsNames.SensorId,
                TsNames.Timestamp, TsNames.Timestamp);
            using (SqlCommand selectCommand = new SqlCommand(statement, m_sqlConnection))
            {
                // The sensor id is a query parameter. The bounds are passed as the formatted
                // strings built above.
                selectCommand.Parameters.AddWithValue("@sensorId", bodenSensorId);
                selectCommand.Parameters.AddWithValue("@start", startTime);
                selectCommand.Parameters.AddWithValue("@end", endTime);
                using (SqlDataReader dataReader = selectCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        DateTime? timestamp = DefaultValuesConverter.ToNullableType<DateTime>(dataReader[TsNames.Timestamp]);
                        double? value = DefaultValuesConverter.ToNullableDouble(dataReader[TsNames.Value]);
                        if (timestamp != null && value != null)
                        {
                            measurementList.Add(new TimeSeriesValue { Timestamp = (DateTime)timestamp, Value = (double)value });
                        }
                    }
                }
            }
            return measurementList;
        }
    }
}
