/*
 * A mutable time interval with inclusive bounds that grows to cover added timestamps and raises
 * Changed whenever a bound moves. The constructor does not check that start precedes end.
 */
using System;
using System.Globalization;
using FenteLio;

namespace Beldaza.Core.Animation
{
    public class BeldazaInterval : IBeldazaInterval
    {
        //ctor
        public BeldazaInterval(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        //API
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }

        /// <summary>
        /// The change flag is computed before mutation. Example: [10:00,12:00] plus 09:00 gives
        /// [09:00,12:00] and one Changed; then adding 11:00 changes nothing and raises no event.
        /// </summary>
        public void Add(DateTime timestamp)
        {
            var intervalChanged = (Start > timestamp || End < timestamp);
            if (Start > timestamp)
                Start = timestamp;
            if (End < timestamp)
                End = timestamp;
            if (intervalChanged)
                OnChanged();
        }

        /// <summary>
        /// Inclusive on both ends, so touching intervals overlap. Example: this [10,12] and other
        /// [08,10]: 8 is not after 12 and is before 10, but other.End 10 &gt;= 10, so true.
        /// </summary>
        public bool Overlaps(IBeldazaInterval other)
        {
            if (other.Start > End) 
                return false;
            if (other.Start>=Start) 
                return true;
            return other.End >= Start;
        }

        public bool Contains(DateTime dateTime)
        {
            return dateTime >= Start && dateTime <= End;
        }

        //events
        public event EventHandler Changed;
        private void OnChanged()
        {
            // Copying the handler avoids a race with unsubscription between the check and the
            // call.
            var handler = Changed;
            if(handler!=null)
                handler(this,EventArgs.Empty);
        }

        //overrides
        public override string ToString()
        {
            // Invariant culture keeps the text the same across machine locales, in the form
            // start->end.
            return Start.ToString(CultureInfo.InvariantCulture)+"->"+End.ToString(CultureInfo.InvariantCulture);
        }
         
    }
}
