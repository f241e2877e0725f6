/*
 * Wraps one ArcGIS geodatabase cursor for searching, updating or inserting rows, and owns its
 * release. Instances come from the static Make methods, each of which calls an Init method. Each
 * Init replaces the held cursor through the Cursor setter, which first flushes and releases the
 * old cursor. Rows are read either by calling GetNext and reading CurrentRow, or by enumerating
 * Rows or Features, which step the same underlying cursor. Buffered insert cursors flush every
 * FlushPerRows inserts and once more on release, which happens on Dispose, on finalization and at
 * the end of an enumeration, all through DisposeInternal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using System.Diagnostics;
using FenteLio.MelvoMex;
using MelvoMex.Properties;
using MelvoMex.Utils;

namespace MelvoMex.Dataset
{
	public sealed class SmartRowCursor : IDisposable
	{
		/// <summary>
		/// Lowest flush interval: buffered inserts flush at least this many rows apart, and
		/// useBuffering without an explicit interval uses exactly this value.
		/// </summary>
		const int MIN_INSERTED_ROWS_FOR_FLUSH = 100;

		#region Creator methods

		/// <summary>
		/// Joins converted items with commas and skips any item whose string is null or empty. With
		/// no converter, Convert.ToString is used, which turns a null item into an empty string.
		/// Quoting wraps each item in single quotes and doubles any quote inside it. Example: items
		/// 1, null, 3 give 1,3; quoted items a'b and c give 'a''b','c'. A null sequence gives an
		/// empty string.
		/// </summary>
		public static string CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, string> converter, bool quoted)
		{
			if (items != null)
			{
				StringBuilder result = new StringBuilder();
				foreach (T item in items)
				{
					string itemString = converter != null ? converter.Invoke(item) : Convert.ToString(item);
					if (!String.IsNullOrEmpty(itemString))
					{
						// A comma is added only when text already exists and doesn't end in one,
						// so an unquoted item ending in a comma is not followed by a second comma.
						if (result.Length > 0 && result[result.Length - 1] != ',')
						{
							result.Append(",");
						}

						if (quoted)
						{
							result.Append("'").Append(itemString.Replace("'", "''")).Append("'");
						}
						else
						{
							result.Append(itemString);
						}
					}
				}
				return result.ToString();
			}
			return string.Empty;
		}

		public static string CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, string> converter)
		{
			return CreateCommaSeparatedList(items, converter, false);
		}

		public static string CreateCommaSeparatedList<T>(IEnumerable<T> items, bool quoted)
		{
			return CreateCommaSeparatedList(items, null, quoted);
		}

		public static string CreateCommaSeparatedList<T>(IEnumerable<T> items)
		{
			return CreateCommaSeparatedList(items, null);
		}

		/// <summary>
		/// This overload and the feature class and table search overloads throw ArgumentException
		/// for a null source; the element overload instead requires one of its two data sources.
		/// The other factories pass their arguments straight on.
		/// </summary>
		public static SmartRowCursor MakeSearchCursor(IFeatureLayer layer, IQueryFilter queryFilter, bool recycling,
																			CursorOptions options)
		{
			if (layer == null)
			{				
				throw new ArgumentException(Resources.FEATURE_LAYER_CANT_BE_NULL, "layer");
			}
			SmartRowCursor result = new SmartRowCursor();
			result.InitSearchCursor(layer, queryFilter, recycling, options);
			return result;
		}

		public static SmartRowCursor MakeSearchCursor(ISelectionSet selectionSet, IQueryFilter queryFilter, bool recycling)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitSearchCursor(selectionSet, queryFilter, recycling);
			return result;
		}


		public static SmartRowCursor MakeSearchCursor(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
		{
			if (featureClass == null)
			{
				throw new ArgumentException(Resources.FEATURE_CLASS_CANT_BE_NULL, "featureClass");
			}
			SmartRowCursor result = new SmartRowCursor();
			result.InitSearchCursor(featureClass, queryFilter, recycling);
			return result;
		}

		public static SmartRowCursor MakeSearchCursor(IDatabaseElement element, IQueryFilter queryFilter, bool recycling)
		{
			if (element.EsriFeatureClass == null && element.EsriTable == null)
			{
				throw new ArgumentException(Resources.ELEMENT_MUST_USE_VALID_DATA_SOURCE, "element");
			}
			SmartRowCursor result = new SmartRowCursor();
			// IsFeatureClass alone picks the feature class or table path; the check above only
			// ensures that at least one source exists.
			if (element.IsFeatureClass)
			{
				result.InitSearchCursor((IFeatureClass)element.EsriFeatureClass, queryFilter, recycling);
			}
			else
			{
				result.InitSearchCursor((ITable)element.EsriTable, queryFilter, recycling);
			}
			return result;
		}

		public static SmartRowCursor MakeSearchCursor(ITable table, IQueryFilter queryFilter, bool recycling)
		{
			if (table == null)
			{
				throw new ArgumentException("Table can't be null", "table");
			}
			SmartRowCursor result = new SmartRowCursor();
			result.InitSearchCursor(table, queryFilter, recycling);
			return result;
		}

		public static SmartRowCursor MakeSearchCursor(ICursor cursor)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitSearchCursor(cursor);
			return result;
		}

		public static SmartRowCursor MakeSearchCursor(IFeatureCursor featureCursor)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitSearchCursor(featureCursor);
			return result;
		}

		public static SmartRowCursor MakeSearchCursor(ITable table, int[] oids)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitSearchCursor(table, oids);
			return result;
		}

		public static SmartRowCursor MakeUpdateCursor(IFeatureLayer layer, IQueryFilter queryFilter,
																			CursorOptions options)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitUpdateCursor(layer, queryFilter, options);
			return result;
		}

		public static SmartRowCursor MakeUpdateCursor(IFeatureClass featureClass, IQueryFilter queryFilter)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitUpdateCursor(featureClass, queryFilter);
			return result;
		}

		public static SmartRowCursor MakeUpdateCursor(ITable table, IQueryFilter queryFilter)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitUpdateCursor(table, queryFilter);
			return result;
		}

		public static SmartRowCursor MakeUpdateCursor(ISelectionSet2 selectionSet, IQueryFilter queryFilter)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitUpdateCursor(selectionSet, queryFilter);
			return result;
		}

		public static SmartRowCursor MakeInsertCursor(IFeatureLayer layer)
		{
			return MakeInsertCursor(layer, false);
		}

		public static SmartRowCursor MakeInsertCursor(IFeatureLayer layer, bool useBuffering)
		{
			// Insert factories that take a layer use its FeatureClass, and a feature class is
			// inserted into as an ITable.
			return MakeInsertCursor(layer.FeatureClass, useBuffering);
		}

		public static SmartRowCursor MakeInsertCursor(IFeatureLayer layer, int flushPerRows)
		{
			return MakeInsertCursor(layer.FeatureClass, flushPerRows);
		}

		public static SmartRowCursor MakeInsertCursor(IFeatureClass featureClass)
		{
			return MakeInsertCursor(featureClass, false);
		}

		public static SmartRowCursor MakeInsertCursor(IFeatureClass featureClass, bool useBuffering)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitInsertCursor(featureClass, useBuffering);
			return result;
		}

		public static SmartRowCursor MakeInsertCursor(IFeatureClass featureClass, int flushPerRows)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitInsertCursor(featureClass, flushPerRows);
			return result;
		}

		public static SmartRowCursor MakeInsertCursor(ITable table)
		{
			return MakeInsertCursor(table, false);
		}

		public static SmartRowCursor MakeInsertCursor(ITable table, bool useBuffering)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitInsertCursor(table, useBuffering);
			return result;
		}

		public static SmartRowCursor MakeInsertCursor(ITable table, int flushPerRows)
		{
			SmartRowCursor result = new SmartRowCursor();
			result.InitInsertCursor(table, flushPerRows);
			return result;
		}
		#endregion

		#region Initialization methods

		public void InitSearchCursor(IFeatureLayer layer, IQueryFilter queryFilter, bool recycling,
											CursorOptions options)
		{
			// SelectedOnly and UnselectedOnly go through the layer; any other option passes only
			// the layer's feature class, so the layer's selection plays no part.
			switch (options)
			{
				case CursorOptions.SelectedOnly:
					Cursor = (ICursor)GdbUtils.GetSearchFeatureCursorForSelection(layer, queryFilter, recycling);
					break;
				case CursorOptions.UnselectedOnly:
					Cursor = (ICursor)GdbUtils.GetSearchFeatureCursorForUnselectedFeature(layer, queryFilter,
																												recycling);
					break;
				default:
					Cursor = (ICursor)GdbUtils.GetSearchFeatureCursor(layer.FeatureClass, queryFilter, recycling);
					break;
			}
			ReleaseRowAfterStep = false;
		}

		public void InitSearchCursor(ISelectionSet selectionSet, IQueryFilter queryFilter, bool recycling)
		{
			Cursor = (ICursor)GdbUtils.GetSearchFeatureCursor(selectionSet, queryFilter, recycling);
			ReleaseRowAfterStep = false;
		}

		public void InitSearchCursor(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
		{
			Cursor = (ICursor)GdbUtils.GetSearchFeatureCursor(featureClass, queryFilter, recycling);
			ReleaseRowAfterStep = false;
		}


		public void InitSearchCursor(ITable table, IQueryFilter queryFilter, bool recycling)
		{
			Cursor = GdbUtils.GetSearchCursor(table, queryFilter, recycling);
			ReleaseRowAfterStep = false;
		}

		public void InitSearchCursor(ICursor cursor)
		{
			Cursor = cursor;
			ReleaseRowAfterStep = false;
		}

		public void InitSearchCursor(IFeatureCursor featureCursor)
		{
			Cursor = (ICursor)featureCursor;
			ReleaseRowAfterStep = false;
		}

		public void InitSearchCursor(ITable table, int[] oids)
		{
			Cursor = ToCursor(table, oids);
			ReleaseRowAfterStep = false;
		}

		private ICursor ToCursor(ITable table, int[] oids)
		{
			// A null or empty list becomes a single -1, so GetRows still gets a non-empty array;
			// since geodatabase ObjectIDs are positive, the cursor yields no rows. The true
			// argument asks for a recycling cursor.
			if (oids == null || oids.Length == 0)
			{
				oids = new int[] {-1};
			}
			return table.GetRows(oids, true);
		}

		/// <summary>
		/// Update cursors always pass false in the argument where the search variants pass the
		/// caller's recycling flag.
		/// </summary>
		public void InitUpdateCursor(IFeatureLayer layer, IQueryFilter queryFilter, CursorOptions options)
		{
			switch (options)
			{
				case CursorOptions.SelectedOnly:
					Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(layer, queryFilter, false);
					break;
				case CursorOptions.UnselectedOnly:
					Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursorForUnselectedFeature(layer, queryFilter, false);
					break;
				default:
					Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(layer.FeatureClass, queryFilter, false);
					break;
			}

			ReleaseRowAfterStep = false;
		}

		public void InitUpdateCursor(IFeatureClass featureClass, IQueryFilter queryFilter)
		{
			Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(featureClass, queryFilter, false);
			ReleaseRowAfterStep = false;
		}

		public void InitUpdateCursor(ITable table, IQueryFilter queryFilter)
		{
			Cursor = GdbUtils.GetUpdateCursor(table, queryFilter, false);
			ReleaseRowAfterStep = false;
		}

		private void InitUpdateCursor(ISelectionSet2 selectionSet, IQueryFilter queryFilter)
		{
			Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(selectionSet, queryFilter, false);
			ReleaseRowAfterStep = false;
		}

		public void InitInsertCursor(IFeatureLayer layer)
		{
			InitInsertCursor(layer, false);
		}

		public void InitInsertCursor(IFeatureLayer layer, bool useBuffering)
		{
			InitInsertCursor(layer.FeatureClass, useBuffering);
		}

		public void InitInsertCursor(IFeatureLayer layer, int flushPerRows)
		{
			InitInsertCursor(layer.FeatureClass, flushPerRows);
		}

		public void InitInsertCursor(IFeatureClass featureClass)
		{
			InitInsertCursor(featureClass, false);
		}

		public void InitInsertCursor(IFeatureClass featureClass, bool useBuffering)
		{
			InitInsertCursor((ITable)featureClass, useBuffering);
		}

		public void InitInsertCursor(IFeatureClass featureClass, int flushPerRows)
		{
			InitInsertCursor((ITable)featureClass, flushPerRows);
		}

		public void InitInsertCursor(ITable table)
		{
			InitInsertCursor(table, false);
		}

		/// <summary>
		/// Setting Cursor first flushes the previous cursor under the old MakeFlush value; only
		/// after that are the new buffering settings stored.
		/// </summary>
		public void InitInsertCursor(ITable table, bool useBuffering)
		{
			Cursor = GdbUtils.GetInsertCursor(table, useBuffering);
			ReleaseRowAfterStep = false;

			MakeFlush = useBuffering;
			FlushPerRows = MIN_INSERTED_ROWS_FOR_FLUSH;
		}

		public void InitInsertCursor(ITable table, int flushPerRows)
		{
			// This overload always asks for a buffered cursor, whatever interval is given.
			Cursor = GdbUtils.GetInsertCursor(table, true);
			ReleaseRowAfterStep = false;

			MakeFlush = true;
			// Intervals below 100 are raised to 100. For example, 20 becomes 100, while 250 stays
			// 250 and flushes after the 250th, 500th and later inserts.
			FlushPerRows = flushPerRows < MIN_INSERTED_ROWS_FOR_FLUSH ? MIN_INSERTED_ROWS_FOR_FLUSH : flushPerRows;
		}

		#endregion

		private SmartRowCursor()
		{
		}

        /// <summary>
        /// Runs the release path if Dispose was never called; nothing is flushed unless the cursor
        /// was set up with buffering.
        /// </summary>
        ~SmartRowCursor()
        {
            Dispose(false);
        }
		
		private ICursor m_cursor;
		private int m_insertedRowsCount;

		/// <summary>
		/// Assigning a cursor first runs DisposeInternal on the current one, so every Init call
		/// also resets CurrentRow, ReleaseRowAfterStep and the insert count.
		/// </summary>
		private ICursor Cursor
		{
			get { return m_cursor; }
			set
			{
				DisposeInternal();
				m_cursor = value;
			}
		}

		private bool MakeFlush { get; set; }
		private int FlushPerRows { get; set; }

		/// <summary>
		/// When true, GetNext and enumeration release each row's COM object before fetching the
		/// next, so a row kept from an earlier step must not be used afterwards. Every Init and
		/// DisposeInternal set this back to false, so set it after initializing.
		/// </summary>
		public bool ReleaseRowAfterStep { get; set; }

		public bool GetNext()
		{
			if (ReleaseRowAfterStep)
			{
				CommonUtils.ReleaseComObject(CurrentRow);
			}

			// CurrentRow becomes null once the cursor is exhausted, and the result reports whether
			// a row was read.
			return (CurrentRow = Cursor.NextRow()) != null;
		}

		public IRow CurrentRow { get; private set; }
		public IFeature CurrentFeature
		{
			get { return CurrentRow as IFeature; }
		}

		public void UpdateCurrent()
		{
			// UpdateCurrent and DeleteCurrent act through the cursor on the row it last returned,
			// so they belong to cursors made by the update factories.
			Cursor.UpdateRow(CurrentRow);
		}

		public void DeleteCurrent()
		{
			Cursor.DeleteRow();
		}

		public int FindField(string esriName)
		{
			// With no cursor, before initialization or after release, this returns -1, just as it
			// does for a field the cursor lacks.
			if (m_cursor != null)
			{
				return m_cursor.FindField(esriName);
			}
			return -1;
		}

		public int InsertRow(IRowBuffer rowBuffer)
		{
			object result = Cursor.InsertRow(rowBuffer);
			m_insertedRowsCount++;
			// The count runs from the cursor's creation, so with FlushPerRows at 100 the flush
			// comes after the 100th, 200th and later inserts; without buffering nothing is flushed
			// here.
			if (MakeFlush && m_insertedRowsCount%FlushPerRows == 0)
			{
				Flush();
			}
			try
			{
				// The returned value is the new row's ObjectID. A value that can't be converted
				// gives -1, while a null value converts to 0.
				return Convert.ToInt32(result);
			}
			catch
			{
				return -1;
			}
		}

		public int InsertFeature(IFeatureBuffer featureBuffer)
		{
			return InsertRow(featureBuffer);
		}

		private void Flush()
		{
			Cursor.Flush();
		}

		#region IDisposable Members

		private bool IsDisposed { get; set; }

		/// <summary>
		/// The IsDisposed guard makes repeated calls do nothing, and the release work is the same
		/// whether Dispose or the finalizer calls it.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
				if (disposing)
				{
					GC.SuppressFinalize(this);
				}
				DisposeInternal();
				IsDisposed = true;
			}
		}

		private void DisposeInternal()
		{
			// A failing flush is only traced, so the COM release and state reset below still
			// happen.
			try
			{
				if (m_cursor != null && MakeFlush)
				{
					Flush();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			CommonUtils.ReleaseComObject(m_cursor);
			m_cursor = null;
			CurrentRow = null;
			ReleaseRowAfterStep = false;
			m_insertedRowsCount = 0;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Iterators

		/// <summary>
		/// Each access makes a new one-pass iterator over the same underlying cursor. A foreach
		/// disposes that iterator when it ends, which also releases this object's cursor.
		/// </summary>
		public IEnumerable<IFeature> Features
		{
			get { return new FeatureIterator(this); }
		}

		public IEnumerable<IRow> Rows
		{
			get { return new RowIterator(this); }
		}

		#endregion

		/// <summary>
		/// The iterator is its own enumerable and enumerator, so GetEnumerator hands back this same
		/// object and it can be enumerated only once; Reset is not supported.
		/// </summary>
		private class BaseIterator : IDisposable, IEnumerator, IEnumerable
		{
			private IRow m_row;
			private SmartRowCursor m_parent;

			public BaseIterator(SmartRowCursor cursor)
			{
				m_parent = cursor;
			}

			public void Dispose()
			{
				m_row = null;
				if (m_parent != null)
				{
					// Releases the parent's cursor and clears its row and settings, so after a
					// foreach the parent needs a new Init call before it can read again.
					m_parent.DisposeInternal();
				}
				m_parent = null;
			}

			public bool MoveNext()
			{
				if (m_parent.ReleaseRowAfterStep)
				{
					CommonUtils.ReleaseComObject(m_row);
				}
				bool result = (m_row = m_parent.Cursor.NextRow()) != null;
				// The parent's CurrentRow is updated only for a real row, so at the end it keeps
				// the last row, whereas GetNext sets it to null.
				if (m_row != null)
				{
					m_parent.CurrentRow = m_row;
				}
				return result;
			}

			public IRow CurrentRow
			{
				get { return m_row; }
			}

			#region IEnumerator implementation

			object IEnumerator.Current
			{
				get { return CurrentRow; }
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this;
			}

			public void Reset()
			{
				throw new NotSupportedException();
			}

			#endregion
		}

		private sealed class FeatureIterator : BaseIterator, IEnumerator<IFeature>, IEnumerable<IFeature>
		{
			public FeatureIterator(SmartRowCursor cursor)
				: base(cursor)
			{
			}

			public IFeature Current
			{
				// Rows that are not features come back as null.
				get { return CurrentRow as IFeature; }
			}

			public IEnumerator<IFeature> GetEnumerator()
			{
				return this;
			}
		}

		private sealed class RowIterator : BaseIterator, IEnumerator<IRow>, IEnumerable<IRow>
		{
			public RowIterator(SmartRowCursor cursor)
				: base(cursor)
			{
			}

			public IRow Current
			{
				get { return CurrentRow; }
			}

			public IEnumerator<IRow> GetEnumerator()
			{
				return this;
			}
		}
	}
}
