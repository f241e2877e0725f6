/*
 * Declares a disposable, renamable, enableable diagram that wraps a settable definition and an
 * ArcGIS IDataGraphT and can be updated.
 */
using System;
using ESRI.ArcGIS.Carto;
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaDiagram : IDisposable, IDistinguishable, IRenamable, IEnableable
    {
        IBeldazaDiagramDefinition DiagramDefinition { get; set; }
        string Title { get; }
        IDataGraphT EsriDiagram { get; set; }
        void Update();
    }
}
