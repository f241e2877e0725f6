// Stand-in for the outside library Itwh.ImportExport (not to be had here): the MD format's rules,
// shared by its importer and exporter (layout: see ExportRegenMdCore.cs).
using System;

namespace Itwh.ImportExport.MD
{
    public static class MdImportExportHelper
    {
        internal const string TIME_FORMAT = "dd.MM.yyyy HH:mm";
        internal const string STATION = "Station";
        internal const string NAME = "Name";
        internal const string KOMMENTAR = "Kommentar";
        internal const string X = "X";
        internal const string Y = "Y";
        internal const string Z = "Z";
        internal const string REIHENKOMMENTAR = "Reihenkommentar";
        internal const string INTERVALLBREITE = "Intervallbreite";
        internal const string BEGINN = "Beginn";
        internal const string ENDE = "Ende";

        private const int MINUTES_PER_DAY = 24 * 60;

        /// <summary>
        /// An MD series holds one value per interval, counted from midnight: the interval width must
        /// divide the day, and the series must begin on an interval's end.
        /// False, with the reason in message, where it can't be written as MD.
        /// </summary>
        public static bool CheckTimeMoeglichK(int intervallbreite, DateTime beginn, out string message)
        {
            if (intervallbreite <= 0 || MINUTES_PER_DAY % intervallbreite != 0)
            {
                message = string.Format("An MD file needs an interval width that divides the day into whole intervals; {0} min doesn't.",
                                        intervallbreite);
                return false;
            }
            if (beginn.Second != 0 || beginn.Millisecond != 0 || (int)beginn.TimeOfDay.TotalMinutes % intervallbreite != 0)
            {
                message = string.Format(RegenFile.Invariant,
                                        "An MD file with an interval width of {0} min must begin at a multiple of {0} min after midnight; {1:dd.MM.yyyy HH:mm:ss} doesn't.",
                                        intervallbreite, beginn);
                return false;
            }
            message = string.Empty;
            return true;
        }
    }
}
