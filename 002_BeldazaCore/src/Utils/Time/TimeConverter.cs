using System;
using System.Globalization;
using FenteLio;

namespace Beldaza.Core.Utils.Time
{
    /// <summary>
    /// Implement a raingauge time converter
    /// </summary>
    internal static class TimeConverter
    {
        /// <summary>
        /// Implemented cases as well as internal country specific coded exceptions
        /// </summary>
        private static TimeSpan GetTimeShift(DateTime refDateTime, RaingaugeDataTimeZone timeZone,
                                             RegionInfo regionInfo)
        {
            // UTC input needs no shift. GetUtcTime also checks this case, so this branch is only
            // reached when the method is called directly.
            if (timeZone == RaingaugeDataTimeZone.UTC)
            {
                return TimeSpan.Zero; // No shift in time
            }

            // Always take standard time, to achieve this taking the timezone of berlin germany
            TimeZoneInfo centralEuropeanTime = FindCentralEuropeanTimeZone();
            TimeSpan shift = centralEuropeanTime.GetUtcOffset(refDateTime);

            // Adjust daylight savings
            if (centralEuropeanTime.IsDaylightSavingTime(refDateTime))
            {
                if (timeZone == RaingaugeDataTimeZone.BerlinLT ||
                    (refDateTime.Year >= 1950 && refDateTime.Year <= 1979 /* EVDANIA Only! Years between 1950-1979 there are no daylight savings */
                     && (regionInfo != null && regionInfo.ThreeLetterISORegionName == "DEU")))
                {
                    // For example, the summer shift of +2h becomes the standard +1h.
                    shift -= TimeSpan.FromHours(1);
                }
            }

            return shift;
        }

        /// <summary>
        /// Windows names the zone "Central European Standard Time", other systems (Mono) by its
        /// place, "Europe/Berlin".
        /// </summary>
        private static TimeZoneInfo FindCentralEuropeanTimeZone()
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Central European Standard Time");
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");
            }
        }

        /// <summary>
        /// refDateTime is treated as local to the gauge; the result is that time minus the derived
        /// shift.
        /// </summary>
        public static DateTime GetUtcTime(DateTime refDateTime, RaingaugeDataTimeZone timeZone, RegionInfo regionInfo)
        {
            if (timeZone == RaingaugeDataTimeZone.UTC)
            {
                return refDateTime;
            }

            // For example, 12:00 with a +1h shift gives 11:00 UTC.
            return refDateTime - GetTimeShift(refDateTime, timeZone, regionInfo);
        }
    }
}
