/*
 * Declares a catchment as a named, renamable, distinguishable smart parameter with an ArcGIS
 * polygon shape.
 */
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Geometry;

namespace FenteLio
{
    public interface IBeldazaCatchment : ISmartParameter, ISmartParameterBuffer, ISmartRowProvider, IDistinguishable, IRenamable
    {
        string Name { get; set; }
        IPolygon Shape { get; set; }
    }
}
