/*
 * Writes, replaces and expires rows of the TimeDiagramValues table, where each row holds a
 * timestamp, a quantity, a sensor or catchment id and a source code. Structure supplies the table,
 * and DiagramUpdateDefinition decides which ids take part in diagrams or count as aggregatable.
 * Inserting can first delete conflicting rows. Expiring rows takes three steps: it reads the
 * expired aggregatable rows, deletes all expired rows, and then lets the collected deaggregation
 * adjust the remaining aggregatable rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Model.TimeDiagram;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Utils;

namespace Beldaza.Core.Diagrams.Data.Time
{
	internal class BeldazaTimeDiagramValuesWriter
	{
		public IBeldazaStructure Structure { get; set; }

		public IBeldazaDiagramUpdateDefinition DiagramUpdateDefinition { get; set; }

		#region insert values
		public void InsertDiagramPoints(IEnumerable<IBeldazaTimeDiagramPoint> diagramPoints)
		{
			IDatabaseElement tableElement = Structure["TimeDiagramValues"];
			// One insert cursor serves all points and is disposed when the block ends.
			using (var cursor = SmartRowCursor.MakeInsertCursor(tableElement.EsriTable, true))
			{
				foreach (IBeldazaTimeDiagramPoint diagramPoint in diagramPoints)
				{
					// Points of point sensors with no time diagram are skipped, while catchment
					// points are always written.
					if (IsPointInAnyTimeDiagram(diagramPoint))
					{
						IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(tableElement.EsriTable);
						tableElement.SetRowValue(rowBuffer, "Timestamp", diagramPoint.Timestamp);
						tableElement.SetRowValue(rowBuffer, "Quantity", diagramPoint.Value);
						tableElement.SetRowValue(rowBuffer, "SensorId", diagramPoint.SensorId);
						// The source enum is written as a 16-bit integer.
						tableElement.SetRowValue(rowBuffer, "Source", (Int16)diagramPoint.ValueSource);
						cursor.InsertRow(rowBuffer);
					}
				}
			}
		}

		public void InsertOrOverrideDiagramPoints(IBeldazaTimeDiagramPointCollection diagramPoints)
		{
			// Deleting first means that rows in the new points' time range, for the same source
			// and ids, are replaced rather than duplicated.
			TryRemoveConflictData(diagramPoints);
			InsertDiagramPoints(diagramPoints);
		}
		#endregion

		private bool IsPointInAnyTimeDiagram(IBeldazaTimeDiagramPoint diagramPoint)
		{
			if (diagramPoint.ValueSource == BeldazaDiagramValueSource.Catchment) { return true; }
			return DiagramUpdateDefinition.GetPointSensorRole(diagramPoint.SensorId).TimeDiagrams.Count != 0;
		}

		#region remove conflict values
		private void TryRemoveConflictData(IBeldazaTimeDiagramPointCollection newDiagramPoints)
		{
			IDatabaseElement tableElement = Structure["TimeDiagramValues"];
			// The date range is inclusive at both ends: StartTime <= Timestamp <= EndTime.
			string dateQuery = QueryConstructor.And(QueryConstructor.DateFieldIsOlderOrEqualToDate(tableElement, "Timestamp", newDiagramPoints.EndTime),
				QueryConstructor.DateFieldIsYoungerOrEqualToDate(tableElement, "Timestamp", newDiagramPoints.StartTime));
			// Each source gets its own clause pairing its source code with its ids, so catchment
			// ids and point sensor ids are matched only within their own source.
			string catchmentConflictQuery = newDiagramPoints.CatchmentIds.Any() ? QueryConstructor.And(QueryConstructor.FieldEquals(tableElement, "Source", (int)BeldazaDiagramValueSource.Catchment),
					QueryConstructor.IdFieldInList(tableElement, "SensorId", newDiagramPoints.CatchmentIds)) : null;
			string pointSensorConflictQuery = newDiagramPoints.PointSensorIds.Any() ? QueryConstructor.And(QueryConstructor.FieldEquals(tableElement, "Source", (int)BeldazaDiagramValueSource.PointSensor),
					QueryConstructor.IdFieldInList(tableElement, "SensorId", newDiagramPoints.PointSensorIds)) : null;

			string idQuery;
			// The two clauses are joined with OR when both exist; otherwise the single one is
			// used.
			if (string.IsNullOrEmpty(catchmentConflictQuery)) { idQuery = pointSensorConflictQuery; }
			else if (string.IsNullOrEmpty(pointSensorConflictQuery)) { idQuery = catchmentConflictQuery; }
			else { idQuery = QueryConstructor.Or(catchmentConflictQuery, pointSensorConflictQuery); }

			IQueryFilter conflictsFilter = GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.And(dateQuery, idQuery));
			GdbUtils.ClearTable(tableElement.EsriTable, conflictsFilter);
		}
		#endregion

		#region aggregated values update
		/// <summary>
		/// When no catchment or aggregatable sensor takes part in a time diagram, the expired rows
		/// are deleted and nothing is deaggregated.
		/// </summary>
		public ExpiredValuesDeaggregation RemoveExpired(DateTime threshold)
		{
			IDatabaseElement diagramTimeseries = Structure["TimeDiagramValues"];
			string aggregatableItemsQuery = GetAggregatableItemsQuery();
			string expiredValuesQuery = QueryConstructor.DateFieldIsOlderThanDate(diagramTimeseries, "Timestamp", threshold);
			if (string.IsNullOrEmpty(aggregatableItemsQuery)) { GdbUtils.ClearTable(diagramTimeseries.EsriTable, GdbUtils.CreateQueryFilter(string.Empty, expiredValuesQuery)); return new ExpiredValuesDeaggregation(); }

			IQueryFilter collectionFilter = GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.And(expiredValuesQuery, aggregatableItemsQuery));
			// Expired aggregatable rows must be read before the delete below, because they are
			// gone afterwards.
			ExpiredValuesDeaggregation deaggregation = CollectAggregationUpdates(collectionFilter);

			// This delete covers every expired row of any source, not only the aggregatable rows
			// read above.
			IQueryFilter deleteFilter = GdbUtils.CreateQueryFilter(string.Empty, expiredValuesQuery);
			GdbUtils.ClearTable(diagramTimeseries.EsriTable, deleteFilter);
			if (deaggregation.IsDiaggregationRequired)
			{
				// The update filter has no date condition, so every remaining aggregatable row is
				// passed to Deaggregate.
				IQueryFilter updateFilter = GdbUtils.CreateQueryFilter(string.Empty, aggregatableItemsQuery);
				ApplyDeaggregation(deaggregation, updateFilter);
			}
			return deaggregation;

		}

		private string GetAggregatableItemsQuery()
		{
			IDatabaseElement tableElement = Structure["TimeDiagramValues"];
			IList<string> diagramCatchments = DiagramUpdateDefinition.GetCatchmentsTakingPartInTimeDiagram().Select(r => r.Id).ToList();
			// Catchments that take part in a time diagram count as aggregatable, alongside the
			// point sensors that the definition marks as aggregatable.
			string catchmentClause = diagramCatchments.Any() ? QueryConstructor.And(QueryConstructor.FieldEquals(tableElement, "Source", (int)BeldazaDiagramValueSource.Catchment),
					QueryConstructor.IdFieldInList(tableElement, "SensorId", diagramCatchments)) : null;
			IList<string> diagramSensors = DiagramUpdateDefinition.GetAggregatablePointSensorsTakingPartInTimeDiagram().Select(r => r.Id).ToList();
			string sensorClause = diagramSensors.Any() ? QueryConstructor.And(QueryConstructor.FieldEquals(tableElement, "Source", (int)BeldazaDiagramValueSource.PointSensor),
					QueryConstructor.IdFieldInList(tableElement, "SensorId", diagramSensors)) : null;

			// Returns null when neither clause exists, which RemoveExpired treats as nothing to
			// deaggregate.
			if (catchmentClause == null) { return sensorClause; }
			if (sensorClause == null) { return catchmentClause; }
			return QueryConstructor.Or(catchmentClause, sensorClause);
		}

		private ExpiredValuesDeaggregation CollectAggregationUpdates(IQueryFilter removalFilter)
		{
			ExpiredValuesDeaggregation result = new ExpiredValuesDeaggregation();
			IDatabaseElement tableElement = Structure["TimeDiagramValues"];
			// One point wrapper is refilled from each row, so AddExpiredPoint receives the same
			// instance every time.
			BeldazaTimeDiagramPoint diagramPointRow = new BeldazaTimeDiagramPoint(tableElement.CreateNewRow());
			using (var cursor = SmartRowCursor.MakeSearchCursor(tableElement.EsriTable, removalFilter, true))
			{
				foreach (IRow row in cursor.Rows)
				{
					diagramPointRow.Row.FromRowBuffer(row);
					result.AddExpiredPoint(diagramPointRow);
				}
			}
			return result;
		}

		private void ApplyDeaggregation(ExpiredValuesDeaggregation deaggregation, IQueryFilter updateFilter)
		{
			IDatabaseElement tableElement = Structure["TimeDiagramValues"];
			BeldazaTimeDiagramPoint diagramPointRow = new BeldazaTimeDiagramPoint(tableElement.CreateNewRow());
			using (var cursor = SmartRowCursor.MakeUpdateCursor(tableElement.EsriTable, updateFilter))
			{
				foreach (IRow row in cursor.Rows)
				{
					// Each row is read into the wrapper, changed by Deaggregate, copied back into
					// the row and then written with UpdateCurrent.
					diagramPointRow.Row.FromRowBuffer(row);
					deaggregation.Deaggregate(diagramPointRow);
					diagramPointRow.Row.ToRowBuffer(row);
					cursor.UpdateCurrent();
				}
			}
		}
		#endregion

		public void ResetValues()
		{
			IDatabaseStructure structure = Structure;
			// Deletes every row of the table, without any filter.
			GdbUtils.ClearTable(structure["TimeDiagramValues"].EsriTable);
		}
	}
}
