/*
 * Builds cumulative ASCII rasters from historic input rasters by handing each period's input file
 * list to an external creator program. The parameterless GenerateCummulativeRaster shows the
 * dialog, normalises the output path, stores the day-boundary shift, and then calls the overload.
 * That overload either creates one file for the whole period, or walks the period in year, month
 * or day intervals and creates one stamped file per interval. For each file, CreateFileForPeriod
 * writes the list of input files and an XML metadata file, then starts the creator process. Only
 * in the single-file mode does it wait for the process and add the result to the map.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.FileSystem.Raster;
using Beldaza.Core.Framework;
using Beldaza.Core.Rain.Uploading;
using Beldaza.Core.Utils.Xml;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.FileSystem;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative.ExternalCumulativeRasterGeneration
{
    public class BeldazaExternalCummulativeRasterGenerator
    {
        private const string RASTER_EXTENSION = ".asc";
        private const string XML_EXTENSION = ".xml";

        /// <summary>
        /// The time of day at which a year, month or day interval begins; it stays zero unless the
        /// interactive entry point sets it, and the overload reads whatever value was last set.
        /// </summary>
        private TimeSpan MeteoDayBeginShift { get; set; }

        public IBeldazaApplication Application { get; set; }

        /// <summary>
        /// Both this property and Settings are resolved through Application on every access, so
        /// Application must be set before any generation method is called.
        /// </summary>
        private IBeldazaFileServiceFactory FileServiceFactory
        {
            get { return Application.Logics.FileServiceFactory; }
        }

        private IBeldazaSettingsVersion Settings
        {
            get { return Application.Settings.StoredSettings; }
        }


        /// <summary>
        /// Returns without doing anything if the dialog is closed with anything other than OK. The
        /// dialog is disposed before any files are created.
        /// </summary>
        public void GenerateCummulativeRaster()
        {
            DateTime start;
            DateTime end;
            var meteoDayBeginShift = new TimeSpan(0, 0, 0);

            string outputFilePath;
            TimeSeparationType timeSeparationType;
            using (var formStart = new BeldazaExternalCummulativeRasterGenerationDialog())
            {
                formStart.Settings = Settings;
                formStart.ShowDialog(Application.ApplicationContext.ApplicationWnd);
                if (formStart.DialogResult != DialogResult.OK)
                {
                    return;
                }
                start = formStart.Start;
                end = formStart.End;
                outputFilePath = formStart.OutputFilePath;
                timeSeparationType = formStart.TimeSeparationType;
                if (timeSeparationType != TimeSeparationType.OneFilePerPeriod)
                {
                    meteoDayBeginShift = formStart.DayLimitTimeShift;
                }
            }

            // The path is made absolute. If its extension is not exactly ".asc", ".asc" is
            // appended, so "result.txt" becomes "result.txt.asc"; FormatFileName relies on this by
            // stripping the last four characters.
            var outputFileInfo = new FileInfo(outputFilePath);
            outputFilePath = outputFileInfo.FullName;
            if (Path.GetExtension(outputFilePath) != RASTER_EXTENSION)
            {
                outputFilePath = outputFileInfo.FullName + RASTER_EXTENSION;
            }
            // The shift is stored before the call because GetNextSeparationDate and FormatFileName
            // read the property rather than taking it as a parameter.
            MeteoDayBeginShift = meteoDayBeginShift;
            GenerateCummulativeRaster(start, end, outputFilePath, timeSeparationType);
        }

        /// <summary>
        /// An invalid path throws ArgumentException from FileInfo, which is rethrown as
        /// ValidationException so callers see a single error type.
        /// </summary>
        public void GenerateCummulativeRaster(DateTime start, DateTime end, string outputFilePath, TimeSeparationType timeSeparationType)
        {
            FileInfo outputFileInfo;
            try
            {
                outputFileInfo = new FileInfo(outputFilePath);
            }
            catch (ArgumentException e)
            {
                throw new ValidationException(e.Message);
            }

            // The name needs at least five characters because FormatFileName removes the last four
            // as the extension and at least one character must be left.
            if (outputFileInfo.Name.Length < 5)
            {
                throw new ValidationException(Resources.LENGTH_OF_OUTPUT_FILE_NAME_MUST_BE_AT_LEAST_5);
            }

            // Single-file mode lets any ValidationException from CreateFileForPeriod propagate,
            // and it is the only mode that loads the result into the map.
            if (timeSeparationType == TimeSeparationType.OneFilePerPeriod)
            {
                CreateFileForPeriod(start, end, outputFilePath, true);
                return;
            }
            var failedFiles = new List<string>();
            // Each interval ends one second before the next boundary. For example, with a daily
            // split, a 06:30 shift and a start of 2020-01-01 00:00, the first boundary is 06:30,
            // so the first interval runs from 00:00 to 06:29:59. If the boundary equals end
            // exactly, it is kept unchanged.
            DateTime nextSeparationDate = GetNextSeparationDate(start, timeSeparationType);
            if (nextSeparationDate != end)
            {
                nextSeparationDate = nextSeparationDate.AddSeconds(-1);
            }
            var startDate = start;
            nextSeparationDate = MinDateTime(nextSeparationDate, end);

            // The loop continues the example with an end of 2020-01-03 00:00. The next intervals
            // are Jan 1 06:30 to Jan 2 06:29:59, and Jan 2 06:30 to Jan 3 00:00 (clamped to end).
            // After that, startDate becomes Jan 3 06:30, which is not before end, so the loop
            // stops.
            while (startDate < end)
            {
                var fileName = FormatFileName(outputFilePath, startDate, timeSeparationType);
                try
                {
                    CreateFileForPeriod(startDate, MinDateTime(nextSeparationDate, end), fileName, false);
                }
                catch (ValidationException)
                {
                    failedFiles.Add(fileName);
                }
                // nextSeparationDate itself is not clamped, so the next start is always exactly
                // one boundary after the previous one, even when the last interval was cut short
                // at end.
                startDate = nextSeparationDate.AddSeconds(1);
                nextSeparationDate = IncrementDateTime(startDate, timeSeparationType).AddSeconds(-1);
            }

            // All skipped files are reported together in a single warning after the loop finishes.
            if (failedFiles.Count > 0)
            {
                string filesListed = QueryConstructor.CreateCommaSeparatedList(failedFiles, false);

                Application.ApplicationContext.ShowWarningMessage(
                    Resources.FOLLOWING_CUMMULATED_FILES_COULD_NOT_BE_CREATED + Environment.NewLine +
                    filesListed);
                
            }
        }

        /// <summary>
        /// Takes the start of the year, month or day that contains start, moves it by
        /// MeteoDayBeginShift, and advances one unit if the result is not after start. For example,
        /// with a monthly split, a zero shift and a start of March 15, March 1 is not after start,
        /// so April 1 is returned.
        /// </summary>
        private DateTime GetNextSeparationDate(DateTime start, TimeSeparationType separationType)
        {
            switch (separationType)
            {
                case TimeSeparationType.OneFilePerYear:
                    var dt = new DateTime(start.Year, 1, 1, 0, 0, 0) + MeteoDayBeginShift;
                    return dt > start ? dt : dt.AddYears(1);
                case TimeSeparationType.OneFilePerMonth:
                    dt = new DateTime(@start.Year, @start.Month, 1, 0, 0, 0) + MeteoDayBeginShift;
                    return dt > start ? dt : dt.AddMonths(1);
                case TimeSeparationType.OneFilePerDay:
                    dt = new DateTime(@start.Year, @start.Month, @start.Day, 0, 0, 0) + MeteoDayBeginShift;
                    return dt > start ? dt : dt.AddDays(1);
                default:
                    throw new ArgumentException("Not supported separationType");
            }
        }

        /// <summary>
        /// Moves forward by exactly one year, month or day. The loop subtracts one second from the
        /// result to get the end of the interval.
        /// </summary>
        private DateTime IncrementDateTime(DateTime date, TimeSeparationType separationType)
        {
            switch (separationType)
            {
                case TimeSeparationType.OneFilePerYear:
                    return date.AddYears(1);
                case TimeSeparationType.OneFilePerMonth:
                    return date.AddMonths(1);
                case TimeSeparationType.OneFilePerDay:
                    return date.AddDays(1);
                default:
                    throw new ArgumentException("Not supported separationType");
            }
        }

        /// <summary>
        /// Builds the output name for one interval from the original path and the interval's start
        /// date.
        /// </summary>
        private string FormatFileName(string originalFileName, DateTime startDate, TimeSeparationType separationType)
        {
            // A start earlier in the day than the shift belongs to the previous day's interval, so
            // the stamp uses the previous date. For example, 2020-01-01 00:00 with a 06:30 shift
            // is stamped 2019_12_31, and a yearly split would name it 2019.
            if (new TimeSpan(startDate.Hour, startDate.Minute, 0) < MeteoDayBeginShift)
            {
                startDate = startDate.AddDays(-1);
            }

            // Removes the last four characters, which is the ".asc" that the interactive entry
            // point guarantees.
            string filenamePrefix = originalFileName.Substring(0, originalFileName.Length - 4);

            switch (separationType)
            {
                case TimeSeparationType.OneFilePerYear:
                    return filenamePrefix + "_" + startDate.Year.ToString("D4") + RASTER_EXTENSION;
                case TimeSeparationType.OneFilePerMonth:
                    return filenamePrefix + "_" + startDate.Year.ToString("D4") + "_" + startDate.Month.ToString("D2") + RASTER_EXTENSION;
                case TimeSeparationType.OneFilePerDay:
                    return filenamePrefix + "_" + startDate.Year.ToString("D4") + "_" + startDate.Month.ToString("D2") + "_" + startDate.Day.ToString("D2") + RASTER_EXTENSION;
                default:
                    throw new ArgumentException("Not supported separationType");
            }
        }

        private DateTime MinDateTime(DateTime dt1, DateTime dt2)
        {
            return dt1 < dt2 ? dt1 : dt2;
        }
        
        /// <summary>
        /// Refuses to overwrite either the raster or its sibling .xml metadata file. Both checks
        /// throw ValidationException, which the per-interval loop collects.
        /// </summary>
        private void CreateFileForPeriod(DateTime start, DateTime end, string outputFilePath, bool loadRaster)
        {
            if (File.Exists(outputFilePath))
            {
                throw new ValidationException(string.Format(Resources.CANT_CREATE_FILE_IT_ALREADY_EXISTS, outputFilePath));
            }

            var metadataPath = Path.ChangeExtension(outputFilePath, XML_EXTENSION);
            if (File.Exists(metadataPath))
            {
                throw new ValidationException(string.Format(Resources.CANT_CREATE_FILE_CORRESPONDING_METADATA_FILE_ALREADY_EXISTS, outputFilePath, metadataPath));
            }

            // Queries the historic raster service for the input files between start and end. An
            // empty result is reported as a validation failure.
            var fileNames = FileServiceFactory.CreateRasterService(Settings, AnimationMode.Historic)
                .GetChronologicallyOrderedFiles(start, end).ToList();
            if (fileNames.Count < 1)
            {
                throw new ValidationException(Resources.NO_INPUT_RASTER_FILES_FOUND_IN_GIVEN_PERIOD);
            }

            // The input list is written to raster_files.txt in a new temporary directory, one
            // original file path per line. Its path becomes the creator's first argument.
            string tempLocation = FileSystemContext.Default.CreateNewTemporaryLocationDirectory();
            var inputRasterFilesPath = Path.Combine(tempLocation, "raster_files.txt");

            var writer = new StreamWriter(inputRasterFilesPath);
            foreach (IBeldazaFileName filename in fileNames)
            {
                string fileOriginalFilePath = filename.OriginalFilePath;
                writer.WriteLine(fileOriginalFilePath);
            }
            writer.Flush();
            writer.Close();

            WriteMetadataToXml(metadataPath, start, end, outputFilePath, fileNames);

            // The metadata file and this call on the output path both happen before the external
            // process starts.
            BeldazaRasterSpatialReferenceProvider.ProvideSpatialReference(outputFilePath);

            // Both arguments are quoted so that paths containing spaces reach the creator intact.
            // The process runs with a window and uses the output file's folder as its working
            // directory.
            var rasterCreatorProcessStartInfo =
                new ProcessStartInfo
                    {
                        CreateNoWindow = false,
                        FileName = Path.Combine(BeldazaApplicationLocator.ApplicationPath, "BeldazaAccumulatedRasterCreator.exe"),
                        WindowStyle = ProcessWindowStyle.Normal,
                        WorkingDirectory = Directory.GetParent(outputFilePath).FullName,
                        UseShellExecute = false,
                        Arguments = string.Format("\"{0}\" \"{1}\"", inputRasterFilesPath, outputFilePath)
                    };
            var process = Process.Start(rasterCreatorProcessStartInfo);
            if (process == null)
            {
                // This is a plain Exception rather than a ValidationException, so in per-interval
                // mode it is not collected and it stops the whole run.
                throw new Exception(Resources.CANT_START_PROCESS);
            }

            // Only in this mode does the method wait for the creator to exit. In per-interval mode
            // it returns while the process may still be running, so several creators can run at
            // once.
            if (loadRaster)
            {
                process.WaitForExit();
                var rasterDataSet = OpenEsriGisRasterDataset(outputFilePath);
                IDynamicResultHistogram histogram = GetHistogram((IRasterDataset2) rasterDataSet);
                Application.ProjectRepository.CurrentProject.MapRepresentation.AddExternalRasterLayerToMap(
                    rasterDataSet, histogram, null);
            }
        }

        /// <summary>
        /// Maps the three known data sources to their display strings; any other value yields an
        /// empty string.
        /// </summary>
        private string GetRasterDataSourceAsString()
        {
            switch (Settings.General.RasterDataSource)
            {
                case RasterDataSource.DX:
                    return Resources.RASTER_DATA_SOURCE_DX;
                case RasterDataSource.Cosmo:
                    return Resources.RASTER_DATA_SOURCE_COSMO;
                case RasterDataSource.Radolan:
                    return Resources.RASTER_DATA_SOURCE_RADOLAN;
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes a cumulated_raster root holding the product, the period bounds in
        /// invariant-culture form, the result path, and one input_raster_file entry per input under
        /// raster_files_evaluated.
        /// </summary>
        private void WriteMetadataToXml(string metadataPath, DateTime start, DateTime end, string outputRasterFile, IList<IBeldazaFileName> fileNames)
        {
            string rasterDataset = GetRasterDataSourceAsString();

            var document = new XmlDocument();

            XmlNode cummulatedRasterNode = document.CreateElement("cumulated_raster");
            document.AppendChild(cummulatedRasterNode);

            XmlUtils.CreateChildNodeWithValue(document, cummulatedRasterNode, "raster_product", Convert.ToString(rasterDataset));
            XmlUtils.CreateChildNodeWithValue(document, cummulatedRasterNode, "begin_period",
                                              start.ToString(CultureInfo.InvariantCulture));
            XmlUtils.CreateChildNodeWithValue(document, cummulatedRasterNode, "end_period",
                                              end.ToString(CultureInfo.InvariantCulture));
            XmlUtils.CreateChildNodeWithValue(document, cummulatedRasterNode, "result_raster_file", outputRasterFile);

            XmlNode rasterFilesEvaluated = document.CreateElement("raster_files_evaluated");
            cummulatedRasterNode.AppendChild(rasterFilesEvaluated);
            foreach (IBeldazaFileName fileName in fileNames)
            {
                XmlUtils.CreateChildNodeWithValue(document, rasterFilesEvaluated, "input_raster_file",
                                                  fileName.OriginalFilePath);

            }

            // The UTF-8 declaration is added after the tree is built, so it must be inserted
            // before the root element to stay first in the document.
            XmlDeclaration xmldecl = document.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);

            document.InsertBefore(xmldecl, cummulatedRasterNode);

            document.Save(metadataPath);
        }

        /// <summary>
        /// A null dataset is reported as BeldazaInvalidRasterUploadingException carrying the file
        /// name without its extension.
        /// </summary>
        private IRasterDataset OpenEsriGisRasterDataset(string filePath)
        {
            BeldazaRasterSpatialReferenceProvider.ProvideSpatialReference(filePath);
            IRasterDataset rasterDataSet = GdbUtils.OpenRasterDataset(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));

            if (rasterDataSet == null)
            {
                throw new BeldazaInvalidRasterUploadingException(Path.GetFileNameWithoutExtension(filePath));
            }
            return rasterDataSet;
        }


        /// <summary>
        /// Reads every pixel, column by column, into a fresh histogram, so the cost grows with
        /// width times height of the raster.
        /// </summary>
        private IDynamicResultHistogram GetHistogram(IRasterDataset2 rasterDataset)
        {
            IBeldazaIndependentRaster raster = new BeldazaIndependentRaster();
            raster.SetRaster(rasterDataset);

            IDynamicResultHistogram histogram = new DynamicResultHistogram();
            for (int xPos = 0; xPos < raster.RasterProperties.WidthInPixels; xPos++)
            {
                for (int yPos = 0; yPos < raster.RasterProperties.HeightInPixels; yPos++)
                {
                    histogram.AddValue(raster.GetRasterValue(xPos, yPos));
                }
            }
            return histogram;
        }
    }
}
