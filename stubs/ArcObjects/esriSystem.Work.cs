// The ArcObjects stand-in (ESRI.ArcGIS.esriSystem: helpers that compute). ArcMap and its ArcObjects API are a
// host program that is not rebuilt here.
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
    /// <summary>Converts between units; decimal degrees count as arc length on the WGS 1984 equator.</summary>
    public class UnitConverterClass : IUnitConverter
    {
        private static readonly Dictionary<esriUnits, double> MetersPerUnit = new Dictionary<esriUnits, double>
        {
            { esriUnits.esriUnknownUnits, 1.0 },
            { esriUnits.esriInches, 0.0254 },
            { esriUnits.esriPoints, 0.0254 / 72.0 },
            { esriUnits.esriFeet, 0.3048 },
            { esriUnits.esriYards, 0.9144 },
            { esriUnits.esriMiles, 1609.344 },
            { esriUnits.esriNauticalMiles, 1852.0 },
            { esriUnits.esriMillimeters, 0.001 },
            { esriUnits.esriCentimeters, 0.01 },
            { esriUnits.esriMeters, 1.0 },
            { esriUnits.esriKilometers, 1000.0 },
            { esriUnits.esriDecimalDegrees, Math.PI * 6378137.0 / 180.0 },
            { esriUnits.esriDecimeters, 0.1 }
        };

        public double ConvertUnits(double value, esriUnits inUnits, esriUnits outUnits)
        {
            return value * MetersPerUnit[inUnits] / MetersPerUnit[outUnits];
        }
    }

    /// <summary>Natural breaks (Jenks) classification of a histogram.</summary>
    public class NaturalBreaksClass : IClassifyGEN
    {
        public object ClassBreaks { get { throw new NotImplementedException(); } }

        public void Classify(object doubleArrayValues, object longArrayFrequencies, ref int numClasses)
        {
            throw new NotImplementedException();
        }
    }
}
