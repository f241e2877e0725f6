/*
 * Reads the time window shared by the CSV converters from the mapping config. GetStartAndEnd
 * parses start, end and start_hour under invariant rules. Start and End keep only their date,
 * moved to StartHour, so a start at 13:45 with start_hour 7 becomes 07:00 of that day. A missing
 * node throws.
 */
using System;
using System.Xml;

namespace RadolanDownloadService.WheaterData_Processing
{
    class RadolanToCsvConverterBase
    {
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        protected int StartHour { get; private set; }

        protected void GetStartAndEnd(XmlDocument doc)
        {
            DateTime startTime = Convert.ToDateTime(doc.SelectSingleNode("mapping/time/start").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            DateTime endTime = Convert.ToDateTime(doc.SelectSingleNode("mapping/time/end").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            this.StartHour = Convert.ToInt32(doc.SelectSingleNode("mapping/time/start_hour").InnerText);
            Start = startTime.Date.AddHours(this.StartHour);
            End = endTime.Date.AddHours(this.StartHour);
        }
    }
}
