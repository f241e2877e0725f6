// The ArcObjects stand-in (ESRI.ArcGIS.Display: colours, ramps, symbols, cancel tracker). ArcMap and its
// ArcObjects API are a host program that is not rebuilt here; nothing is drawn. These are plain objects that
// keep what is set on them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Display
{
    /// <summary>An RGB colour; <see cref="RGB"/> is the OLE colour value (red + green * 256 + blue * 65536).</summary>
    public class RgbColorClass : IRgbColor
    {
        public RgbColorClass()
        {
            Transparency = 255;
        }

        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
        public byte Transparency { get; set; }

        public int RGB
        {
            get { return Red + Green * 256 + Blue * 65536; }
            set
            {
                Red = value & 0xFF;
                Green = (value >> 8) & 0xFF;
                Blue = (value >> 16) & 0xFF;
            }
        }
    }

    /// <summary>The colours of a ramp, one after the other.</summary>
    internal sealed class EnumColorsClass : IEnumColors
    {
        private readonly IList<IColor> m_colors;
        private int m_index;

        public EnumColorsClass(IList<IColor> colors)
        {
            m_colors = colors;
        }

        public IColor Next()
        {
            return m_index < m_colors.Count ? m_colors[m_index++] : null;
        }

        public void Reset()
        {
            m_index = 0;
        }
    }

    /// <summary>A ramp from one colour to another in Size steps, interpolated channel by channel.</summary>
    public class AlgorithmicColorRampClass : IAlgorithmicColorRamp
    {
        private readonly List<IColor> m_colors = new List<IColor>();

        public string Name { get; set; }
        public int Size { get; set; }
        public esriColorRampAlgorithm Algorithm { get; set; }
        public IColor FromColor { get; set; }
        public IColor ToColor { get; set; }

        public IEnumColors Colors { get { return new EnumColorsClass(m_colors); } }

        /// <summary>
        /// Algorithm is kept but ignored here: each channel is interpolated linearly in RGB from
        /// FromColor to ToColor, both ends included, whereas ArcObjects interpolates in the colour
        /// space that the algorithm names.
        /// </summary>
        public void CreateRamp(out bool ok)
        {
            m_colors.Clear();
            ok = FromColor != null && ToColor != null && Size > 0;
            if (!ok) return;
            var from = new RgbColorClass { RGB = FromColor.RGB };
            var to = new RgbColorClass { RGB = ToColor.RGB };
            for (int i = 0; i < Size; i++)
            {
                double t = Size == 1 ? 0 : (double)i / (Size - 1);
                m_colors.Add(new RgbColorClass
                {
                    Red = (int)Math.Round(from.Red + (to.Red - from.Red) * t),
                    Green = (int)Math.Round(from.Green + (to.Green - from.Green) * t),
                    Blue = (int)Math.Round(from.Blue + (to.Blue - from.Blue) * t)
                });
            }
        }

        public IColor get_Color(int index)
        {
            return m_colors[index];
        }
    }

    /// <summary>A ramp of Size random colours.</summary>
    public class RandomColorRampClass : IColorRamp
    {
        private readonly List<IColor> m_colors = new List<IColor>();
        private readonly Random m_random = new Random();

        public string Name { get; set; }
        public int Size { get; set; }

        public IEnumColors Colors { get { return new EnumColorsClass(m_colors); } }

        /// <summary>
        /// Each RGB channel is drawn uniformly from System.Random, without the hue, saturation and
        /// value ranges or the seed that ArcObjects' random ramp uses.
        /// </summary>
        public void CreateRamp(out bool ok)
        {
            m_colors.Clear();
            for (int i = 0; i < Size; i++)
            {
                m_colors.Add(new RgbColorClass { Red = m_random.Next(256), Green = m_random.Next(256), Blue = m_random.Next(256) });
            }
            ok = Size > 0;
        }

        public IColor get_Color(int index)
        {
            return m_colors[index];
        }
    }

    public class SimpleMarkerSymbolClass : ISymbol, IMarkerSymbol
    {
        public IColor Color { get; set; }
        public double Size { get; set; }
        public double Angle { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public esriSimpleMarkerStyle Style { get; set; }
        public bool Outline { get; set; }
        public IColor OutlineColor { get; set; }
        public double OutlineSize { get; set; }
    }

    public class CharacterMarkerSymbolClass : ISymbol, IMarkerSymbol
    {
        public IColor Color { get; set; }
        public double Size { get; set; }
        public double Angle { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public int CharacterIndex { get; set; }
        public object Font { get; set; }
    }

    public class ArrowMarkerSymbolClass : ISymbol, IMarkerSymbol
    {
        public IColor Color { get; set; }
        public double Size { get; set; }
        public double Angle { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
    }

    public class SimpleLineSymbolClass : ISymbol, ILineSymbol
    {
        public IColor Color { get; set; }
        public double Width { get; set; }
        public esriSimpleLineStyle Style { get; set; }
    }

    public class CartographicLineSymbolClass : ISymbol, ICartographicLineSymbol, ILineProperties
    {
        public IColor Color { get; set; }
        public double Width { get; set; }
        public ILineDecoration LineDecoration { get; set; }
        public ITemplate Template { get; set; }
    }

    public class SimpleFillSymbolClass : ISymbol, IFillSymbol
    {
        public IColor Color { get; set; }
        public ILineSymbol Outline { get; set; }
        public esriSimpleFillStyle Style { get; set; }
    }

    public class GradientFillSymbolClass : ISymbol, IGradientFillSymbol
    {
        public IColor Color { get; set; }
        public ILineSymbol Outline { get; set; }
        public IColorRamp ColorRamp { get; set; }
        public double GradientAngle { get; set; }
        public double GradientPercentage { get; set; }
        public int IntervalCount { get; set; }
        public esriGradientFillStyle Style { get; set; }
    }

    public class TextSymbolClass : ISymbol, ITextSymbol
    {
        public IColor Color { get; set; }
        public object Font { get; set; }
        public esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        public esriTextVerticalAlignment VerticalAlignment { get; set; }
    }

    /// <summary>A dash pattern: marks and gaps, in units of Interval.</summary>
    public class TemplateClass : ITemplate
    {
        private readonly List<KeyValuePair<double, double>> m_elements = new List<KeyValuePair<double, double>>();

        public double Interval { get; set; }

        public void AddPatternElement(double mark, double gap)
        {
            m_elements.Add(new KeyValuePair<double, double>(mark, gap));
        }
    }

    public class LineDecorationClass : ILineDecoration
    {
        private readonly List<object> m_elements = new List<object>();

        public void AddElement(object lineDecorationElement)
        {
            m_elements.Add(lineDecorationElement);
        }
    }

    /// <summary>A marker placed along a line at the given positions (0 = start, 1 = end).</summary>
    public class SimpleLineDecorationElementClass
    {
        private readonly List<double> m_positions = new List<double>();

        public IMarkerSymbol MarkerSymbol { get; set; }

        public void AddPosition(double position)
        {
            m_positions.Add(position);
        }
    }

    /// <summary>The CancelTracker coclass: <c>new CancelTracker()</c> creates a <see cref="CancelTrackerClass"/>.</summary>
    [ComImport, Guid("22C4589B-851D-5596-8A02-E3985461BED2"), CoClass(typeof(CancelTrackerClass))]
    public interface CancelTracker : ITrackCancel
    {
    }

    /// <summary>Tracks cancellation: Continue is false from Cancel until Reset.</summary>
    [Guid("2E5272F7-CD28-572C-B720-5C7B0C1B6DB8")]
    public class CancelTrackerClass : CancelTracker
    {
        private bool m_cancelled;

        public void Cancel()
        {
            m_cancelled = true;
        }

        public void Reset()
        {
            m_cancelled = false;
        }

        /// <summary>
        /// Only Cancel makes this false. Unlike ArcObjects, it processes no messages and watches
        /// for no key press or click, whatever CancelOnClick, CancelOnKeyPress and ProcessMessages
        /// hold.
        /// </summary>
        public bool Continue()
        {
            return !m_cancelled;
        }

        /// <summary>
        /// This stub starts no timer, so TimerFired always stays false.
        /// </summary>
        public void StartTimer(int hWnd, int milliseconds)
        {
        }

        public void StopTimer()
        {
        }

        public int CheckTime { get; set; }
        public IProgressor Progressor { get; set; }
        public bool ProcessMessages { get; set; }
        public bool TimerFired { get { return false; } }
        public bool CancelOnClick { get; set; }
        public bool CancelOnKeyPress { get; set; }
    }
}
