/*
 * Builds classified raster renderers from a list of breaks. AssignRasterRenderer turns breaks from
 * the subclass into a definition, colors them from ColorRampConstructor, labels each class from
 * its break to the next, then builds the renderer, attaches it to the layer and writes the labels.
 * Subclasses supply the breaks, how values are scaled for display, and the label number format.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using FenteLio.MelvoMex;
using FenteLio;

namespace Beldaza.Core.Raster.Rendering
{
    abstract class BeldazaPregeneratedClassRendererConstructor : BeldazaRasterRendererConstructor
    {
        protected const double RASTER_DATA_DENOMINATOR = 100;
        /// <summary>
        /// Must be set before AssignRasterRenderer whenever the base CreateRendererDefinition is
        /// used, because CreateColorRamp dereferences it.
        /// </summary>
        public BeldazaColorRampConstructor ColorRampConstructor { get; set; }

        public override void AssignRasterRenderer(ILayer layer)
        {
            BeldazaClassBreaksRendererDefinition rendererDefinition = CreateRendererDefinition();
            DoAssignRasterRenderer(layer, rendererDefinition);
        }

        /// <summary>
        /// Labels are written in the same index order as the breaks, after the renderer has been
        /// built and attached.
        /// </summary>
        void DoAssignRasterRenderer(ILayer layer, BeldazaClassBreaksRendererDefinition rendererDefinition)
        {
            IRasterRenderer rasterRenderer = CreateRenderer(rendererDefinition);
            AssignRendererToLayer(layer, rasterRenderer);
            UpdateLabels(rendererDefinition, rasterRenderer);
        }

        

        /// <summary>
        /// Virtual so a subclass can supply breaks and colors from another source and skip
        /// GetClassBreaks and the ramp.
        /// </summary>
        internal virtual BeldazaClassBreaksRendererDefinition CreateRendererDefinition()
        {
            double[] breaks = GetClassBreaks();
            return CreateRendererDefinition(breaks);
        }

        BeldazaClassBreaksRendererDefinition CreateRendererDefinition(double[] breaks)
        {
            BeldazaClassBreaksRendererDefinition result = new BeldazaClassBreaksRendererDefinition();
            IColorRamp colorRamp = CreateColorRamp();
            // The ramp is sized to the break count so that get_Color(i) gives one color per break.
            colorRamp.Size = breaks.Length;
            bool rampCreated;
            colorRamp.CreateRamp(out rampCreated);

            for (int i = 0; i < breaks.Length; i++)
            {
                result.Add(new BeldazaClassBreaksRendererItemDefinition(breaks[i])
                {
                    Color = colorRamp.get_Color(i),
                    Label = GenerateMiddleLabel(breaks[i],
                                          i < breaks.Length - 1 ? breaks[i + 1] : breaks[i])
                });
            }
            return result;
        }

        string GenerateFirstLabel(double startValue)
        {
            double roundedStart = GetFormattedValue(startValue);
            // For example, with the one-decimal format and a start of 250, the format string is
            // "{0:#0.#} {1}" and the result is "2.5" followed by the units text.
            return string.Format(GetLableFormatString(0) + " {1}", roundedStart, Properties.Resources.UNITS_MM);
        }

        protected String GenerateMiddleLabel(double startValue, double endValue)
        {
            double roundedStart = GetFormattedValue(startValue);
            double roundedEnd = GetFormattedValue(endValue);

            // Values are compared after rounding, so breaks that round to the same number also get
            // a single-value label.
            if (roundedStart == roundedEnd)
            {
                return GenerateFirstLabel(startValue);
            }

            // The inner Format builds a string such as "{0:#0.##} - {1:#0.##}", and " {2}" adds
            // the units. For example, rainfall breaks 2 and 4 give "0.02 - 0.04" followed by the
            // units text.
            return string.Format(string.Format("{0} - {1}", GetLableFormatString(0), GetLableFormatString(1)) + " {2}",
                                 roundedStart, roundedEnd, Properties.Resources.UNITS_MM);
        }

        protected abstract double[] GetClassBreaks();
        protected abstract double GetFormattedValue(double value);
        protected abstract string GetLableFormatString(int formatIndex);

        IColorRamp CreateColorRamp()
        {
            return ColorRampConstructor.CreateColorRamp();
        }

        IRasterRenderer CreateRenderer(BeldazaClassBreaksRendererDefinition rendererDefinition)
        {

            IRasterClassifyColorRampRenderer classifyColorRampRenderer = new RasterClassifyColorRampRendererClass();
            IRasterRenderer rasterRenderer = (IRasterRenderer)classifyColorRampRenderer;

            // ClassCount is set and the renderer updated before breaks and symbols are assigned by
            // index.
            classifyColorRampRenderer.ClassCount = rendererDefinition.BreakCount;
            rasterRenderer.Update();

            IFillSymbol simpleFill = new SimpleFillSymbolClass();

            int count = 0;
            foreach (var breakDefinition in rendererDefinition.Breaks)
            {
                // One fill symbol is reused: its color is changed for each class before set_Symbol
                // assigns it to that index.
                simpleFill.Color = breakDefinition.Color;
                classifyColorRampRenderer.set_Break(count, breakDefinition.Break);
                classifyColorRampRenderer.set_Symbol(count, (ISymbol)simpleFill);
                count++;
            }
            // After the loop, count equals BreakCount. The break at that index is set to the last
            // definition's value.
            classifyColorRampRenderer.set_Break(count, classifyColorRampRenderer.get_Break(count - 1));

            rasterRenderer.Update();
            return rasterRenderer;
        }

        void UpdateLabels(BeldazaClassBreaksRendererDefinition rendererDefinition, IRasterRenderer rasterRenderer)
        {

            IRasterClassifyColorRampRenderer classCrRenderer = (IRasterClassifyColorRampRenderer)rasterRenderer;

            int count = 0;
            foreach (var breakDefinition in rendererDefinition.Breaks)
            {
                classCrRenderer.set_Label(count, breakDefinition.Label);
                count++;
            }
        }
    }
}
