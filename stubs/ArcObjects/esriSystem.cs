// The ArcObjects stand-in (ESRI.ArcGIS.esriSystem). ArcMap and its ArcObjects API are a host program that is
// not rebuilt here: only the types and members that the project's code uses, under ESRI's names.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ESRI.ArcGIS.esriSystem
{
    public enum esriExtensionState
    {
        esriESEnabled = 0,
        esriESDisabled = 1,
        esriESUnavailable = 2,
        esriESNotLicensed = 3
    }

    public enum esriJobStatus
    {
        esriJobNew = 0,
        esriJobSubmitted = 1,
        esriJobWaiting = 2,
        esriJobExecuting = 3,
        esriJobSucceeded = 4,
        esriJobFailed = 5,
        esriJobTimedOut = 6,
        esriJobCancelling = 7,
        esriJobCancelled = 8,
        esriJobDeleting = 9,
        esriJobDeleted = 10
    }

    public enum esriTimeUnits
    {
        esriTimeUnitsUnknown = 0,
        esriTimeUnitsMilliseconds = 1,
        esriTimeUnitsSeconds = 2,
        esriTimeUnitsMinutes = 3,
        esriTimeUnitsHours = 4,
        esriTimeUnitsDays = 5,
        esriTimeUnitsWeeks = 6,
        esriTimeUnitsMonths = 7,
        esriTimeUnitsYears = 8,
        esriTimeUnitsDecades = 9,
        esriTimeUnitsCenturies = 10
    }

    /// <summary>All units (the code tests values with Enum.IsDefined).</summary>
    public enum esriUnits
    {
        esriUnknownUnits = 0,
        esriInches = 1,
        esriPoints = 2,
        esriFeet = 3,
        esriYards = 4,
        esriMiles = 5,
        esriNauticalMiles = 6,
        esriMillimeters = 7,
        esriCentimeters = 8,
        esriMeters = 9,
        esriKilometers = 10,
        esriDecimalDegrees = 11,
        esriDecimeters = 12,
        esriUnitsLast = 13
    }

    public interface IUID
    {
        object Value { get; set; }
        int SubType { get; set; }
        bool Compare(UID otherID);
    }

    /// <summary>The UID coclass: <c>new UID()</c> creates a <see cref="UIDClass"/>.</summary>
    [ComImport, Guid("559D6355-D6C9-5F1F-AB51-7A67FD49165B"), CoClass(typeof(UIDClass))]
    public interface UID : IUID
    {
    }

    /// <summary>A class or interface id (GUID text or ProgID) with a subtype.</summary>
    [Guid("B66BCED9-B551-560A-B738-78E76CE77782")]
    public class UIDClass : UID
    {
        public object Value { get; set; }

        public int SubType { get; set; }

        public bool Compare(UID otherID)
        {
            return otherID != null && string.Equals(Convert.ToString(Value), Convert.ToString(otherID.Value), StringComparison.OrdinalIgnoreCase)
                && SubType == otherID.SubType;
        }
    }

    public interface IExtension
    {
        string Name { get; }
        void Startup(ref object initializationData);
        void Shutdown();
    }

    public interface IExtensionConfig
    {
        string Description { get; }
        string ProductName { get; }
        esriExtensionState State { get; set; }
    }

    public interface IAoInitialize
    {
    }

    /// <summary>ESRI's product licensing. The stand-in grants no ArcGIS licence: it has nothing to initialize.</summary>
    public class AoInitializeClass : IAoInitialize
    {
    }

    public interface IArray
    {
        int Count { get; }
        void Add(object unk);
        object get_Element(int index);
    }

    public class ArrayClass : IArray
    {
        private readonly List<object> m_items = new List<object>();

        public int Count { get { return m_items.Count; } }

        public void Add(object unk)
        {
            m_items.Add(unk);
        }

        public object get_Element(int index)
        {
            return m_items[index];
        }
    }

    public interface ILongArray
    {
        int Count { get; }
    }

    public interface ISet
    {
        int Count { get; }
        void Add(object unk);
        object Next();
        void Remove(object unk);
        void RemoveAll();
        void Reset();
    }

    public class SetClass : ISet
    {
        private readonly List<object> m_items = new List<object>();
        private int m_position;

        public int Count { get { return m_items.Count; } }

        public void Add(object unk)
        {
            if (!m_items.Contains(unk)) m_items.Add(unk);
        }

        public object Next()
        {
            return m_position < m_items.Count ? m_items[m_position++] : null;
        }

        public void Remove(object unk)
        {
            m_items.Remove(unk);
        }

        public void RemoveAll()
        {
            m_items.Clear();
            m_position = 0;
        }

        public void Reset()
        {
            m_position = 0;
        }
    }

    public interface IClone
    {
        IClone Clone();
        bool IsEqual(IClone other);
    }

    public interface IName
    {
        string NameString { get; set; }
        object Open();
    }

    /// <summary>
    /// This stub's IMemoryBlobStream has no members, unlike the ArcObjects one, which has members
    /// such as Size, ImportMemory, ExportMemory, LoadFromFile and SaveToFile.
    /// </summary>
    public interface IMemoryBlobStream
    {
    }

    public interface IMemoryBlobStreamVariant
    {
        void ExportToVariant(out object value);
        void ImportFromVariant(object value);
    }

    /// <summary>A BLOB value: a byte array kept in memory.</summary>
    public class MemoryBlobStreamClass : IMemoryBlobStream, IMemoryBlobStreamVariant
    {
        private byte[] m_bytes = new byte[0];

        public void ExportToVariant(out object value)
        {
            value = (byte[])m_bytes.Clone();
        }

        public void ImportFromVariant(object value)
        {
            m_bytes = value == null ? new byte[0] : (byte[])((byte[])value).Clone();
        }
    }

    public interface IProgressor
    {
        string Message { get; set; }
        void Show();
        void Step();
        void Hide();
    }

    public interface IStepProgressor : IProgressor
    {
        int MinRange { get; set; }
        int MaxRange { get; set; }
        int StepValue { get; set; }
        int Position { get; set; }
        int OffsetPosition(int offsetValue);
    }

    public interface ITrackCancel
    {
        void Cancel();
        void Reset();
        bool Continue();
        void StartTimer(int hWnd, int milliseconds);
        void StopTimer();
        int CheckTime { get; set; }
        IProgressor Progressor { get; set; }
        bool ProcessMessages { get; set; }
        bool TimerFired { get; }
        bool CancelOnClick { get; set; }
        bool CancelOnKeyPress { get; set; }
    }

    /// <summary>The TrackCancel coclass interface (implemented by a project class).</summary>
    public interface TrackCancel : ITrackCancel
    {
    }

    public interface IStatusBar
    {
        IStepProgressor ProgressBar { get; }
        void ShowProgressBar(string message, int min, int max, int step, bool onePanel);
        void HideProgressBar();
        string get_Message(int pane);
        void set_Message(int pane, string message);
    }

    public interface IClassifyGEN
    {
        object ClassBreaks { get; }
        void Classify(object doubleArrayValues, object longArrayFrequencies, ref int numClasses);
    }

    public interface ITime
    {
        short Year { get; set; }
        short Month { get; set; }
        short Day { get; set; }
        short Hour { get; set; }
        short Minute { get; set; }
        short Second { get; set; }
        ITimeDuration SubtractTime(ITime otherTime);
    }

    public interface ITimeDuration
    {
        double QueryTotalMinutes();
    }

    public interface ITimeExtent
    {
        bool Empty { get; set; }
        ITime StartTime { get; set; }
        ITime EndTime { get; set; }
    }

    public interface ITimeInstant
    {
        ITime Time { get; set; }
    }

    public interface ITimeReference
    {
    }

    public interface ITimeZoneFactory
    {
        string QueryLocalTimeZoneWindowsID();
        ITimeReference CreateTimeReferenceFromWindowsID(string windowsID);
    }

    /// <summary>A time span.</summary>
    public class TimeDurationClass : ITimeDuration
    {
        public TimeDurationClass(TimeSpan span)
        {
            Span = span;
        }

        public TimeSpan Span { get; private set; }

        public double QueryTotalMinutes()
        {
            return Span.TotalMinutes;
        }
    }

    /// <summary>A point in time, kept field by field.</summary>
    public class TimeClass : ITime
    {
        public TimeClass()
        {
            Year = 1;
            Month = 1;
            Day = 1;
        }

        public short Year { get; set; }
        public short Month { get; set; }
        public short Day { get; set; }
        public short Hour { get; set; }
        public short Minute { get; set; }
        public short Second { get; set; }

        public ITimeDuration SubtractTime(ITime otherTime)
        {
            return new TimeDurationClass(ToDateTime(this) - ToDateTime(otherTime));
        }

        internal static TimeClass Of(DateTime time)
        {
            return new TimeClass
            {
                Year = (short)time.Year, Month = (short)time.Month, Day = (short)time.Day,
                Hour = (short)time.Hour, Minute = (short)time.Minute, Second = (short)time.Second
            };
        }

        internal static DateTime ToDateTime(ITime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }
    }

    /// <summary>A span of time from a start to an end.</summary>
    public class TimeExtentClass : ITimeExtent
    {
        public bool Empty { get; set; }
        public ITime StartTime { get; set; }
        public ITime EndTime { get; set; }
    }

    /// <summary>A time reference: the time zone that the map shows its times in.</summary>
    public class TimeReferenceClass : ITimeReference, IClone
    {
        public string TimeZoneWindowsID { get; set; }

        public IClone Clone()
        {
            return new TimeReferenceClass { TimeZoneWindowsID = TimeZoneWindowsID };
        }

        public bool IsEqual(IClone other)
        {
            var reference = other as TimeReferenceClass;
            return reference != null && reference.TimeZoneWindowsID == TimeZoneWindowsID;
        }
    }

    /// <summary>A point in time as a map shows it.</summary>
    public class TimeInstantClass : ITimeInstant, IClone
    {
        public ITime Time { get; set; }

        public IClone Clone()
        {
            return new TimeInstantClass { Time = TimeClass.Of(TimeClass.ToDateTime(Time)) };
        }

        public bool IsEqual(IClone other)
        {
            var instant = other as TimeInstantClass;
            return instant != null && TimeClass.ToDateTime(instant.Time) == TimeClass.ToDateTime(Time);
        }
    }

    public class TimeZoneFactoryClass : ITimeZoneFactory
    {
        public string QueryLocalTimeZoneWindowsID()
        {
            // TimeZoneInfo.Local.Id is a Windows time zone id only on Windows; elsewhere .NET
            // gives an IANA id here, while ArcObjects gives a Windows id.
            return TimeZoneInfo.Local.Id;
        }

        public ITimeReference CreateTimeReferenceFromWindowsID(string windowsID)
        {
            return new TimeReferenceClass { TimeZoneWindowsID = windowsID };
        }
    }

    public interface IUnitConverter
    {
        double ConvertUnits(double value, esriUnits inUnits, esriUnits outUnits);
    }
}
