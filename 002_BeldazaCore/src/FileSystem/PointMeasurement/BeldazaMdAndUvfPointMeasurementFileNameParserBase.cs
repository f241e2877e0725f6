/*
 * Supplies the validity range of an MD or UVF rain gauge file. It reads the file through an
 * importer chosen by the subclass, then converts both ends to UTC when a time zone is set.
 */
using System;
using System.Globalization;
using System.IO;
using Itwh.ImportExport;
using Itwh.ImportExport.Adapters;
using Beldaza.Core.Utils.Time;
using FenteLio;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    /// <summary>
    /// Base class for MD and UVH File Name parsers    
    /// </summary>
    public abstract class BeldazaMdAndUvfPointMeasurementFileNameParserBase : BeldazaPointMeasurementFileNameParser
    {
        protected abstract IRegenImporter GetImporter(string filePath);

        protected override void GetBeginAndEnd(string filePath, out DateTime? validityBegin, out DateTime? validityEnd)
        {
            validityBegin = null;
            validityEnd = null;

            // A missing file throws instead of returning nulls, so callers get an exception rather
            // than a null file name.
            if (!File.Exists(filePath))
            {
                throw new Exception("file not found");
            }

            string rainGaugeId;

            DateTime rsBeginDateTime;
            DateTime rsEndDateTime;

            var regenIo = GetImporter(filePath);
            // Begin and end are taken only when the importer accepts the file; otherwise both stay
            // null.
            if (regenIo.CanImportFile(null, out rainGaugeId, out rsBeginDateTime, out rsEndDateTime))
            {
                validityBegin = rsBeginDateTime;
                validityEnd = rsEndDateTime;
            }

            // With an unspecified time zone the dates are returned as the file states them,
            // without UTC conversion.
            if (TimeZone == RaingaugeDataTimeZone.Unspecified)
            {
                return;
            }

            if (validityBegin.HasValue)
            {
                validityBegin = TimeConverter.GetUtcTime(validityBegin.Value, TimeZone, RegionInfo);
            }

            if (validityEnd.HasValue)
            {
                validityEnd = TimeConverter.GetUtcTime(validityEnd.Value, TimeZone, RegionInfo);
            }
        }
    }
}
