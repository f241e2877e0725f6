/*
 * Base for color ramps that keep their colors in a list. Derived classes fill ConstitutingColors
 * and define Size. This class exposes the list through get_Color and through an enumerator created
 * fresh on each read of Colors.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Display;
using MelvoMex.Properties;

namespace MelvoMex.Display
{
    public abstract class CustomColorRamp : IColorRamp
    {
        protected CustomColorRamp()
        {
            ConstitutingColors = new List<IColor>();
        }

        public abstract int Size { get; set; }

        public virtual void CreateRamp(out bool ok)
        {
            ok = true;
        }

        public string Name { get; set; }

        public IEnumColors Colors
        {
            // Each read returns a new enumerator at the start of the list. It throws if the list
            // is still empty, for example before CreateRamp or SetColors has added any colors.
            get { return new EnumColors(ConstitutingColors); }
        }

        public IColor get_Color(int index)
        {
            return ConstitutingColors[index];
        }

        protected IList<IColor> ConstitutingColors { get; set; }

        protected class EnumColors : IEnumColors
        {
            private readonly IList<IColor> m_colors;
            private int m_index;

            public EnumColors(IList<IColor> colors)
            {
                if (colors == null || colors.Count == 0)
                {
                    throw new ArgumentException(Resources.NO_COLORS_ARE_SPECIFIED, "colors");
                }
                m_colors = colors;
                Reset();
            }

            public IColor Next()
            {
                // Returns null once past the last color instead of throwing; Reset restarts from
                // the first color.
                if (m_index >= m_colors.Count)
                {
                    return null;
                }
                return m_colors[m_index++];
            }

            public void Reset()
            {
                m_index = 0;
            }
        }
    }
}
