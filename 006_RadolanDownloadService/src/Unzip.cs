/*
 * Unpacks downloaded archives: _GZ decompresses one gzip file into another, and _TAR walks a tar
 * archive header by header, writing out only the entries whose name carries a timestamp inside a
 * requested range. Both report the file name, percent and a completion event through the Progress
 * object passed by reference. _GZ logs failures and returns false, while _TAR lets exceptions
 * reach the caller and returns timestamp and path pairs.
 */
namespace RadolanDownloadService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using Beldaza.Core.Framework;

    public class Unzip
    {
        public static bool _GZ(string inputFilePath, string outputFilePath, ref Progress progress)
        {
            try
            {
                var inputFI = new FileInfo(inputFilePath);

                progress.CurrentFileName = inputFI.Name;
                progress.UnzipCurrentPercent = 0;

                // A missing input counts as skipped: percent is set to 100 and the skip counter is
                // raised, but no completion event fires.
                if (!inputFI.Exists)
                {
                    progress.UnzipCurrentPercent = 100;
                    progress.UnzipCurrentSkipped++;
                    return false;
                }

                using (FileStream source = inputFI.OpenRead())
                {
                    using (FileStream destination = File.Create(outputFilePath))
                    {
                        using (var binDestination = new BinaryWriter(destination))
                        {
                            using (var decompressionStream = new GZipStream(source, CompressionMode.Decompress))
                            {
                                // gzip keeps the uncompressed length modulo 2^32 in its last four
                                // bytes. A value above int.MaxValue makes Convert.ToInt32 throw,
                                // which lands in the catch.
                                source.Seek(source.Length - 4, SeekOrigin.Begin);
                                var buf = new byte[4];
                                source.Read(buf, 0, 4);
                                var iOrgLen = Convert.ToInt32(BitConverter.ToUInt32(buf, 0));

                                // The rewind must come before the first decompression Read, which
                                // consumes source from its current position.
                                source.Position = 0;

                                var length = decompressionStream.BaseStream.Length;
                                // Ten reads of up to a tenth each come first. For example, 1005
                                // bytes gives delta 100, and CopyTo then writes whatever the ten
                                // reads left.
                                var delta = iOrgLen / 10;
                                var arBuffer = new byte[delta];

                                for (int i = 0; i < 10; i++)
                                {
                                    int read = decompressionStream.Read(arBuffer, 0, delta);
                                    binDestination.Write(arBuffer, 0, read);

                                    binDestination.Flush();
                                    // Tracks compressed bytes consumed: 20000 of 50000 gives 40.
                                    progress.UnzipCurrentPercent = 100.0 / length * decompressionStream.BaseStream.Position;
                                }
                                binDestination.Flush();
                                decompressionStream.CopyTo(destination);
                            }
                        }
                    }
                }
                progress.UnzipCurrentPercent = 100;
                progress.CALL_OnUnzipCompleted();
                return true;
            }
            catch (Exception ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(Unzip)).LogError(ex);
                return false;
            }
        }

        public static List<KeyValuePair<DateTime, string>> _TAR(string inputFilePath, string outputDirectory, DateTime dt_from, DateTime dt_to, DateTime dt_current, ref Progress progress)
        {
            var inputFI = new FileInfo(inputFilePath);
            progress.CurrentFileName = inputFI.Name;
            var rtnList = new List<KeyValuePair<DateTime, string>>();
            // One entry per hour of dt_current's month bounds both the loop and the percent, e.g.
            // 720 for a 30-day month.
            var possibleFileCount = DateTime.DaysInMonth(dt_current.Year, dt_current.Month) * 24;
            // As a number, yyMMddHHmm keeps chronological order within one century, so timestamps
            // compare as integers.
            var from = Convert.ToInt64(dt_from.ToString("yyMMddHHmm"));
            var to = Convert.ToInt64(dt_to.ToString("yyMMddHHmm"));

            using (var input = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var reader = new BinaryReader(input))
                {
                    for (int i = 0; i < possibleFileCount; i++)
                    {
                        // A tar header is 512 bytes: a 100-char name, 24 skipped bytes, a 12-char
                        // octal size, and 376 bytes skipped after it.
                        var fileName = new string(reader.ReadChars(100)).Replace("\0", "");
                        reader.BaseStream.Seek(24, SeekOrigin.Current);
                        var fileSizeString = new string(reader.ReadChars(12)).Trim();

                        // An empty size field marks the zero blocks that end the archive.
                        if (fileSizeString.Replace("\0", "").Length == 0) // Dateiliste zu ende
                        {
                            break;
                        }

                        // The size is octal text: "00000001750" is 1000 bytes.
                        var fileSize = Convert.ToInt32(fileSizeString.Replace("\0", ""), 8);
                        reader.BaseStream.Seek(376, SeekOrigin.Current);
                        progress.UnzipCurrentPercent = (100.0 / possibleFileCount) * i;

                        // Name characters 15–24 must hold yyMMddHHmm; a shorter name or non-digits
                        // there throw out of this method.
                        var extractDate = Convert.ToInt64(fileName.Substring(15, 10));
                        if ((extractDate == from || (extractDate > from && extractDate <= to)) && IsPlainFileName(fileName))
                        {
                            var bin = reader.ReadBytes(fileSize); // File content

                            var dtString = extractDate.ToString();
                            // Restores the leading zero the numeric form lost, e.g. 905311450
                            // becomes "0905311450", so each two-digit field sits in place; the
                            // year is read as 20yy.
                            while (dtString.Length < 10)
                            {
                                dtString = "0" + dtString;
                            }

                            var dt_obj = new DateTime(Convert.ToInt32("20" + dtString.Substring(0, 2)), Convert.ToInt32(dtString.Substring(2, 2)), Convert.ToInt32(dtString.Substring(4, 2)), Convert.ToInt32(dtString.Substring(6, 2)), Convert.ToInt32(dtString.Substring(8, 2)), 0);
                            // The path is built by concatenation, so outputDirectory needs a
                            // trailing separator. For non-.gz entries the yyyy/yyyy_MM_dd
                            // subfolders must already exist, as File.WriteAllBytes creates none.
                            var fullPath = fileName.ToLower().EndsWith(".gz")
                                ? outputDirectory + fileName
                                : outputDirectory + dt_obj.ToString("yyyy") + Path.DirectorySeparatorChar + dt_obj.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + fileName;

                            File.WriteAllBytes(fullPath, bin);
                            rtnList.Add(new KeyValuePair<DateTime, string>(dt_obj, fullPath));
                        }
                        else
                        {
                            input.Seek(fileSize, SeekOrigin.Current);
                        }

                        // Data is padded to 512 bytes: ending at 1724 leaves 188, so 324 bytes are
                        // skipped to reach 2048. An aligned end gives fill 512, which is skipped
                        // as 0.
                        var fill = Convert.ToInt32((512 - input.Position % 512)); // 512b Block
                        var fillAfter = fill != 512 ? fill : 0;
                        input.Seek(fillAfter, SeekOrigin.Current);
                    }
                }
            }

            progress.UnzipCurrentPercent = 100;
            progress.CALL_OnUnzipCompleted();
            return rtnList;
        }

        /// <summary>
        /// Rejects empty, ".", ".." and any name with a directory part, so the name is only ever
        /// appended as a final path segment.
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && fileName != "."
                && fileName != ".."
                && Path.GetFileName(fileName) == fileName;
        }
    }
}
