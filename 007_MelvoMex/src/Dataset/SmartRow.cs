/*
 * Holds one table or feature class row as an in-memory array of field values, indexed in the same
 * order as the ESRI table's fields. Values enter in bulk from an ESRI row buffer or another smart
 * row, or one at a time through the indexers. Indexer writes move the status from Unchanged to
 * Modified and raise RowValueChanged unless an internal update session is open. ToRowBuffer writes
 * back only the editable fields whose buffer value differs. Blob fields are turned into byte
 * arrays on read and into memory blob streams on write.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset
{
    public class SmartRow : ISmartRow, IDistinguishable, ISmartRowProvider, IDisposable
    {
        /// <summary>
        /// Stays -1 for plain tables, so Shape reads null and ignores writes there.
        /// </summary>
        private readonly int m_shapeFieldIndex = -1;

        /// <summary>
        /// One slot per field of the ESRI table, in ESRI field order; bulk loads and write-backs
        /// stop at the smaller of this length and the buffer's field count.
        /// </summary>
        private object[] m_values;
        /// <summary>
        /// Set only by InternalUpdateKeeper; while true, value changes raise no event.
        /// </summary>
        private bool m_internalUpdate;

        /// <summary>
        /// Starts as a new row: the -1 OID gives status Created.
        /// </summary>
        internal SmartRow(IDatabaseElement element) : this(element, -1)
        {
        }

        /// <summary>
        /// A non-negative OID marks an existing row, which starts Unchanged; -1 marks a row not yet
        /// stored, which starts Created.
        /// </summary>
        internal SmartRow(IDatabaseElement element, int oid)
        {
            Element = element;
            m_values = new object[element.EsriTable.Fields.FieldCount];
            OID = oid;
            RowStatus = oid >=0 ? SmartRowStatus.Unchanged : SmartRowStatus.Created;
            m_shapeFieldIndex = element.EsriFeatureClass != null ? element.EsriFeatureClass.FindField(element.Fields.ShapeFieldName) : -1;
        }

        #region ISmartRow members

        #region Events

        public event OnRowValueChanged RowValueChanged;

        /// <summary>
        /// RowValueChanged is read twice here, so a handler removed between the null check and the
        /// call could still be a problem on another thread.
        /// </summary>
        private void SendRowValueChangedEvent(int valueIndex, object previousValue)
        {
            if (RowValueChanged != null && !m_internalUpdate)
            {
                RowValueChanged(this, valueIndex, previousValue);
            }
        }

        #endregion


        public IDatabaseElement Element { get; private set; }

        public object GetValue(int index)
        {
            return this[index];
        }

        public ESRI.ArcGIS.Geometry.IGeometry Shape
        {
            get
            {
                // A negative index means the element has no feature class or no shape field.
                if (m_shapeFieldIndex < 0)
                {
                    return null;
                }
                return this[m_shapeFieldIndex] as ESRI.ArcGIS.Geometry.IGeometry;
            }
            set
            {
                if (m_shapeFieldIndex >= 0)
                {
                    this[m_shapeFieldIndex] = value;
                }
            }
        }

        public int OID { get; private set; }

        /// <summary>
        /// Only the OID is set here; RowStatus is left for the caller to change.
        /// </summary>
        public void OnNewRowInserted(int oid)
        {
            OID = oid;
        }

        /// <summary>
        /// The value of ID field, if element has it, or null
        /// </summary>
        public string ID
        {
            get
            {
                // The index is looked up again on every read. A non-string ID value reads as null.
                int idIndex = Element.Fields.FindEsriIndex(Element.Fields.IdFieldName);
                if (idIndex >= 0)
                {
                    return this[idIndex] as string;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns value of the field with the specified internal name, converting it to nullable type.
        /// Failed conversion returns null
        /// </summary>
        /// <typeparam name="T">Type of returned value - int, double and so on</typeparam>
        /// <param name="internalFieldName">Internal field name of the field</param>
        /// <returns>Value of the field</returns>
        public T? GetNullableRowValue<T>(string internalFieldName) where T : struct
        {
            // The name indexer throws ArgumentException for an unknown field before any conversion
            // is tried.
            return this[internalFieldName].ToNullableType<T>();
        }

        /// <summary>
        /// Returns value of the field with the specified internal name, converting it to the type of default value of T
        /// Faile conversion returns default value
        /// </summary>
        /// <typeparam name="T">Type of returned value - int, double and so on</typeparam>
        /// <param name="internalFieldName">Internal field name of the field</param>
        /// <returns>Value of the field</returns>
        public T GetRowValue<T>(string internalFieldName) where T : class
        {
            return this[internalFieldName].ToType<T>(null);
        }

        public SmartRowStatus RowStatus { get; set; }

        /// <summary>
        /// Writes straight into m_values, so no RowValueChanged event is raised and Unchanged does
        /// not become Modified. Geometry is stored as a copy made with CreateCopy, so later edits
        /// to the buffer's shape do not reach this row.
        /// </summary>
        public void FromRowBuffer(IRowBuffer rowBuffer)
        {
            for (int i = 0; i < Math.Min(rowBuffer.Fields.FieldCount, m_values.Length); i++)
            {
                m_values[i] = rowBuffer.Fields.get_Field(i).Type != esriFieldType.esriFieldTypeGeometry
                                  ? GetRowValue(rowBuffer, i)
                                  : (GetRowValue(rowBuffer, i) as ESRI.ArcGIS.Geometry.IGeometry).CreateCopy();
            }

            //must be exclusive internal updates - value changes !=UpdateValue status change
            if (rowBuffer is IRow)
            {
                // A plain IRowBuffer that is not an IRow leaves OID as it was.
                OID = ((IRow) rowBuffer).HasOID ? ((IRow) rowBuffer).OID : -1;
            }
            // A buffer with a valid OID promotes a new row to Unchanged. Modified and other states
            // are left unchanged.
            if (OID >= 0 && RowStatus == SmartRowStatus.Created)
            {
                RowStatus = SmartRowStatus.Unchanged;
            }
        }

        /// <summary>
        /// Same load as FromRowBuffer, except geometry slots keep their current value, so an edited
        /// shape survives a refresh of the attributes.
        /// </summary>
        public void FromRowBufferWithoutGeometry(IRowBuffer rowBuffer)
        {
            for (int i = 0; i < Math.Min(rowBuffer.Fields.FieldCount, m_values.Length); i++)
            {
                if (rowBuffer.Fields.get_Field(i).Type != esriFieldType.esriFieldTypeGeometry)
                {
                    m_values[i] = GetRowValue(rowBuffer, i);
                }
            }

            //must be exclusive internal updates - value changes !=UpdateValue status change
            if (rowBuffer is IRow)
            {
                OID = ((IRow)rowBuffer).HasOID ? ((IRow)rowBuffer).OID : -1;
            }
            if (OID >= 0 && RowStatus == SmartRowStatus.Created)
            {
                RowStatus = SmartRowStatus.Unchanged;
            }
        }

        /// <summary>
        /// Copies through the int indexer, so each differing value can raise an event and mark the
        /// row Modified. The status is then overwritten with the source row's status and OID.
        /// </summary>
        public void FromSmartRow(ISmartRow row)
        {
            for (int i = 0; i < Math.Min(row.Element.EsriTable.Fields.FieldCount, m_values.Length); i++)
            {
                this[i] = row[i];
            }
            //must be exclusive internal updates - value changes !=UpdateValue status change
            OID = row.OID;
            RowStatus = row.RowStatus;
        }

        /// <summary>
        /// Each editable field's current buffer value is read and compared first, and it is written
        /// only when it differs. Fields that are not editable, such as the OID or ones the
        /// geodatabase maintains, are skipped.
        /// </summary>
        public void ToRowBuffer(IRowBuffer rowBuffer)
        {
            for (int i = 0; i < Math.Min(rowBuffer.Fields.FieldCount, m_values.Length); i++)
            {
                IField field = rowBuffer.Fields.get_Field(i);
                if (field.Editable)
                {
                    // Blob fields are compared as byte arrays, the same form they were loaded in.
                    var rowValue = field.Type != esriFieldType.esriFieldTypeBlob
                                      ? GetRowValue(rowBuffer, i)
                                      : GetRowBlobValue(rowBuffer, i);
                    if (!rowValue.AreObjectsEqual(m_values[i]))
                    {
                        if (field.Type != esriFieldType.esriFieldTypeBlob)
                        {
                            SetRowValue(rowBuffer, i, m_values[i]);
                        }
                        else
                        {
                            SetRowBlobValue(rowBuffer, i, m_values[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the value array and element, so the row must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            m_values = null;
            Element = null;
        }

        public object this[string internalFieldName]
        {
            get
            {
                // A valid index must also be below the value array length, since the element's
                // field list and the ESRI table can differ.
                int fieldIndex = Element.Fields.FindEsriIndex(internalFieldName);
                if (fieldIndex < 0 || fieldIndex >= m_values.Length)
                {
                    throw new ArgumentException(string.Format("Field '{0}' is not found in the database", internalFieldName ?? string.Empty), "internalFieldName");
                }
                return this[fieldIndex];
            }
            set
            {
                // Unlike the getter, no check is made here before using the index.
                int fieldIndex = Element.Fields.FindEsriIndex(internalFieldName);
                this[fieldIndex] = value;
            }
        }

        public object this[int index]
        {
            get
            {
                return m_values[index];
            }
            set
            {
                // Writing an equal value is a no-op: no status change and no event.
                if (AreEqualValues(m_values[index], value))
                {
                    return;
                }
                var previousValue = m_values[index];
                m_values[index] = value;
                // Only Unchanged becomes Modified; a Created row stays Created.
                if (RowStatus == SmartRowStatus.Unchanged)
                {
                    RowStatus = SmartRowStatus.Modified;
                }
                SendRowValueChangedEvent(index, previousValue);
            }
        }

        private bool AreEqualValues(object value1, object value2)
        {
            // Boxed value types pass Equals but fail the reference check. For example, two
            // separate boxed ints of 5 fall through to the conversion checks below, which then
            // find them equal.
            if (value1 == null || value1.Equals(value2))
            {
                if (value1 == value2)
                {
                    return true;
                }
            }

            //it converts type of value1 to type of value2. If all conversions failed or some values are not convertible to another ones -false

            if (value1 == null || value2 == null ||
                !(value1 is IConvertible) || !(value2 is IConvertible))
            {
                return false;
            }

            
            // When exactly one side is an enum, the enum is converted to the other value's type.
            // For example, an enum whose underlying value is 2 compared with int 2 converts to 2
            // and matches.
            if (value1 is Enum && !(value2 is Enum))
            {
                //if value1 is enum just convert value2 type to value1 type and compare
                return AreEqualWithConversionToSecondType(value1, value2);
            }
            if (value2 is Enum && !(value1 is Enum))
            {
                return AreEqualWithConversionToSecondType(value2, value1);
            }
            //if both types are enums or both are not enums - convert in both ways
            return AreEqualWithConversionToSecondType(value1, value2) && AreEqualWithConversionToSecondType(value2, value1);
        }

        private bool AreEqualWithConversionToSecondType(object value1, object value2)
        {
            try
            {
                // Uses the current culture, so string and number comparisons can depend on the
                // machine's culture settings.
                return ((IConvertible)value1).ToType(value2.GetType(), CultureInfo.CurrentCulture).Equals(value2);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Internal updates - keep session

        /// <summary>
        /// Dispose the returned object to end the session, for example with a using block around
        /// the updates.
        /// </summary>
        public IDisposable CreateInternalUpdateSession()
        {
            return new InternalUpdateKeeper(this);
        }

        private class InternalUpdateKeeper : IDisposable, IBeldazaRowIdenifiersUpdater
        {
            private SmartRow m_row;

            public InternalUpdateKeeper(SmartRow row)
            {
                m_row = row;
                // The flag is a plain bool, not a counter. Disposing any keeper clears it even
                // while another session is still open. It suppresses events only; the Unchanged to
                // Modified status change still happens.
                m_row.m_internalUpdate = true;
            }

            public void Dispose()
            {
                m_row.m_internalUpdate = false;
                m_row = null;
            }

            /// <summary>
            /// Lets code that has only the session object set the OID without a public setter on
            /// the row.
            /// </summary>
            void IBeldazaRowIdenifiersUpdater.SetNewOid(int oid)
            {
                m_row.OID = oid;
            }
        }
        #endregion


        public ISmartRow Clone()
        {
            // Passing the OID first sets the starting status. FromSmartRow then copies the values
            // and the source's status.
            SmartRow result = new SmartRow(Element, OID);
            result.FromSmartRow(this);
            return result;
        }

        #endregion

        #region ISmartRowProvider members

        /// <summary>
        /// Lets a SmartRow be passed wherever a row provider is expected.
        /// </summary>
        public ISmartRow Row
        {
            get { return this; }
        }

        #endregion

        #region Static service functions
        private static object GetRowValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            // Blob fields go through the byte array export; all others are returned as stored.
            return rowBuffer.Fields.get_Field(fieldIndex).Type == esriFieldType.esriFieldTypeBlob
                ? GetRowBlobValue(rowBuffer, fieldIndex)
                : GetRowValueAsIs(rowBuffer, fieldIndex);
        }

        private static object GetRowValueAsIs(IRowBuffer rowBuffer, int fieldIndex)
        {
            // An index out of range or a null buffer gives null instead of an exception.
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                var result = rowBuffer.Value[fieldIndex];
                // DBNull is turned into null so that comparisons and conversions only see null.
                return Convert.IsDBNull(result) ? null : result;
            }
            return null;
        }

        private static byte[] GetRowBlobValue(IRowBuffer rowBuffer, int blobFieldIndex)
        {
            // A blob value that is not a memory blob stream reads as null.
            var blobStream = GetRowValueAsIs(rowBuffer, blobFieldIndex) as ESRI.ArcGIS.esriSystem.IMemoryBlobStream;
            if (blobStream != null)
            {
                Object variant;
                ((ESRI.ArcGIS.esriSystem.IMemoryBlobStreamVariant)blobStream).ExportToVariant(out variant);
                return variant as byte[];
            }
            return null;
        }

        private static void SetRowValue(IRowBuffer rowBuffer, int fieldIndex, object value)
        {
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                // Null is stored as DBNull, the null marker the geodatabase expects.
                if (value == null)
                {
                    rowBuffer.Value[fieldIndex] = DBNull.Value;
                }
                else if (value is bool)
                {
                    //-1 and 0 (esri true and false)
                    rowBuffer.Value[fieldIndex] = (bool) value ? (short) -1 : (short) 0;
                }
                else if (value is TimeSpan)
                {
                    // The TimeSpan's ticks become a DateTime counted from 1 January of year 1. For
                    // example, a 1 hour span is stored as 01:00 on that date.
                    rowBuffer.Value[fieldIndex] = new DateTime(((TimeSpan) value).Ticks);
                }
                else
                {
                    rowBuffer.Value[fieldIndex] = value;
                }
            } 
        }

        private static void SetRowBlobValue(IRowBuffer rowBuffer, int fieldIndex, object value)
        {
            //have to release manually because COM vvariant is created
            ESRI.ArcGIS.esriSystem.IMemoryBlobStream blobStream = null;
            byte[] dataArray = null;
            try
            {
                // A null value leaves blobStream null, so the field is written as DBNull.
                if (value != null)
                {
                    blobStream = new ESRI.ArcGIS.esriSystem.MemoryBlobStreamClass();
                    if (value is string)
                    {
                        // Strings use the system's default encoding, so the stored bytes depend on
                        // the machine's code page.
                        dataArray = Encoding.Default.GetBytes((string) value);
                    }
                    else if (value is bool)
                    {
                        dataArray = BitConverter.GetBytes((bool) value);
                    }
                    else if (value is char)
                    {
                        dataArray = BitConverter.GetBytes((char) value);
                    }
                    else if (value is float)
                    {
                        dataArray = BitConverter.GetBytes((float) value);
                    }
                    else if (value is double)
                    {
                        dataArray = BitConverter.GetBytes((double) value);
                    }
                    else if (value is int)
                    {
                        dataArray = BitConverter.GetBytes((int)value);
                    }
                    else if (value is long)
                    {
                        dataArray = BitConverter.GetBytes((long) value);
                    }
                    else if (value is short)
                    {
                        dataArray = BitConverter.GetBytes((short) value);
                    }
                    else if (value is uint)
                    {
                        dataArray = BitConverter.GetBytes((uint) value);
                    }
                    else if (value is ulong)
                    {
                        dataArray = BitConverter.GetBytes((ulong)value);
                    }
                    else if (value is ushort)
                    {
                        dataArray = BitConverter.GetBytes((ushort)value);
                    }
                    else if (value is byte[])
                    {
                        dataArray = (byte[])value;
                    }

                    // A type not matched above leaves dataArray null, so an empty stream is
                    // written.
                    if (dataArray != null)
                    {
                        ESRI.ArcGIS.esriSystem.IMemoryBlobStreamVariant variantStream = (ESRI.ArcGIS.esriSystem.IMemoryBlobStreamVariant)blobStream;
                        variantStream.ImportFromVariant(dataArray);
                    }
                }
                SetRowValue(rowBuffer, fieldIndex, blobStream);
            }
            catch (Exception)
            {
                // Any failure while building or writing the stream stores DBNull instead.
                SetRowValue(rowBuffer, fieldIndex, null);
            }
            finally
            {
                // The stream is released on every path, whether the write succeeded or not.
                blobStream.ReleaseComObject();
            }
        }

        #endregion

    }
}
