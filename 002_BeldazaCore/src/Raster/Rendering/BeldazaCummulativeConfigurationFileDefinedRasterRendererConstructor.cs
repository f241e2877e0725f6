/*
 * Builds class-break renderers whose breaks and colors come from an XML file instead of a color
 * ramp. Setting ConfigurationFilePath reads the file at once into m_colorMapping.
 * CreateRendererDefinition then turns each pair into an item whose label runs from its break to
 * the next one. Break values are stored multiplied by 100 and divided back when labels are
 * formatted, to one decimal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FenteLio;
using MelvoMex.Gui;

namespace Beldaza.Core.Raster.Rendering
{
    class BeldazaCummulativeConfigurationFileDefinedRasterRendererConstructor : BeldazaPregeneratedClassRendererConstructor
    {
        const int VALUE_ROUNDING_PRECISION = 1;

        /// <summary>
        /// The file must exist and be valid before this is assigned, because the setter parses it
        /// right away and throws on failure.
        /// </summary>
        public string ConfigurationFilePath
        {
            get { return m_configurationFilePath; }
            set
            {
                m_configurationFilePath = value;
                ReadColorMap();
            }
        }

        /// <summary>
        /// Reverses the ×100 scaling from ReadColorMap. For example, a stored 250 becomes 2.5, and
        /// 1234 becomes 12.3.
        /// </summary>
        protected override double GetFormattedValue(double value)
        {
            return Math.Round(value / 100, VALUE_ROUNDING_PRECISION);
        }

        protected override string GetLableFormatString(int formatIndex)
        {
            // The doubled braces produce a composite placeholder such as "{0:#0.#}" for index 0.
            // The result shows at most one decimal.
            return string.Format("{{{0}:#0.#}}", formatIndex);
        }

        protected override double[] GetClassBreaks()
        {
            // Before any file is read there is no mapping, so this returns no breaks instead of
            // throwing.
            if (m_colorMapping == null)
            {
                return new double[0];
            }
            double[] result = new double[m_colorMapping.Count];

            for (int i = 0; i < m_colorMapping.Count; i++)
            {
                result[i] = m_colorMapping[i].ClassBreak;
            }
            return result;
        }

        /// <summary>
        /// Overrides the ramp-based base version, so ColorRampConstructor is not consulted. Colors
        /// come straight from the file.
        /// </summary>
        internal override BeldazaClassBreaksRendererDefinition CreateRendererDefinition()
        {
            BeldazaClassBreaksRendererDefinition result = new BeldazaClassBreaksRendererDefinition();
            if (m_colorMapping == null)
            {
                return result;
            }

            for (int i = 0; i < m_colorMapping.Count; i++)
            {
                // The last pair has no successor, so its start and end are equal and
                // GenerateMiddleLabel falls back to a single-value label.
                result.Add(new BeldazaClassBreaksRendererItemDefinition(m_colorMapping[i].ClassBreak)
                               {
                                   Color = m_colorMapping[i].Color,
                                   Label = GenerateMiddleLabel(m_colorMapping[i].ClassBreak,
                                                              i < m_colorMapping.Count - 1 ? m_colorMapping[i + 1].ClassBreak : m_colorMapping[i].ClassBreak)
                               });
            }
            return result;
        }

        void ReadColorMap()
        {
            // The list is replaced before parsing. A failure partway through leaves only the
            // breaks read so far.
            m_colorMapping = new List<ClassBreakColorPair>();

            XmlReader icmReader = XmlReader.Create(ConfigurationFilePath);

            XmlDocument icmDoc = new XmlDocument();
            icmDoc.Load(icmReader);

            // Only ClassBreak elements under /icm/ClassBreaks are read. A file with none is
            // rejected.
            XmlNodeList breaksXmlNodeList = icmDoc.SelectNodes("/icm/ClassBreaks/ClassBreak");

            if (breaksXmlNodeList == null || breaksXmlNodeList.Count < 1)
            {
                throw new ValidationException(string.Format(Properties.Resources.FILE_DOES_NOT_CONTAIN_CLASS_BREAK_DEFINITIONS, ConfigurationFilePath));
            }

            foreach (XmlNode breakXmlNode in breaksXmlNodeList)
            {
                try
                {
                    // The "en" culture makes '.' the decimal separator whatever the machine's
                    // locale is. Each break needs both a value and a color attribute.
                    double value = Convert.ToDouble(breakXmlNode.Attributes["value"].Value, new CultureInfo("en"));
                    string rgb = breakXmlNode.Attributes["color"].Value;

                    IColor classBreakColor = RgbAttribToColor(rgb);

                    // Example: value="0.5" is stored as 50, matching the scaled units that
                    // GetFormattedValue divides back.
                    m_colorMapping.Add(new ClassBreakColorPair() { ClassBreak = 100 * value, Color = classBreakColor });
                }
                catch (Exception)
                {
                    // Any failure in this element, whether a missing attribute, a bad number or a
                    // malformed color, is reported as this ValidationException without the
                    // underlying exception.
                    throw new ValidationException("Attribute missing in ClassBreak of xml file " + m_configurationFilePath);
                }
            }
        }

        public IColor RgbAttribToColor(string rgbString)
        {
            // Drops the first four characters and the last one, then splits on commas. For
            // example, "rgb(10,20,30)" yields 10, 20 and 30.
            string[] rgbArray = rgbString.Substring(4, rgbString.Length - 4 - 1).Split(',');

            return new RgbColorClass { Red = Int32.Parse(rgbArray[0]), Green = Int32.Parse(rgbArray[1]), Blue = Int32.Parse(rgbArray[2]) };
        }

        string m_configurationFilePath;
        IList<ClassBreakColorPair> m_colorMapping;

        private class ClassBreakColorPair
        {
            public double ClassBreak { get; set; }
            public IColor Color { get; set; }
        }
    }
}
