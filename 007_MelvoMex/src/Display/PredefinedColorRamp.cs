/*
 * Color ramp whose colors are supplied directly. Size reports how many colors have been added, and
 * setting it throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Display;

namespace MelvoMex.Display
{
    public class PredefinedColorRamp : CustomColorRamp
    {
        public PredefinedColorRamp()
        {
            Name = "Predefined color ramp";
        }

        public override int Size
        {
            get { return ConstitutingColors.Count; }
            set { throw new NotSupportedException(); }
        }

        public void SetColors(IEnumerable<IColor> colors)
        {
            if (colors == null)
            {
                throw new ArgumentNullException("colors");
            }
            // Colors are appended, so repeated calls add to the earlier set instead of replacing
            // it.
            foreach (IColor color in colors)
            {
                ConstitutingColors.Add(color);
            }
        }
    }
}
