/*
 * Draws temporary geometries with a given symbol and manages graphic elements on the map, with
 * element listing, counting, existence checks and deletion, where the counting, checking and bulk
 * deletion each have an overload narrowed to one type string.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace FenteLio.MelvoMex
{
    public interface ISmartMapGraphicsContext
    {
        void DrawGeometry(IGeometry geometry, ISymbol symbol);
        void DrawGeometries(IEnumerable<IGeometry> geometries, ISymbol symbol);
        /// <summary>
        /// Each added element comes with a zOrder, and AddElements takes a single zOrder value for
        /// the whole batch.
        /// </summary>
        void AddElement(IElement element, int zOrder);
        void AddElements(IEnumerable<IElement> elements, int zOrder);
        void UpdateElement(IElement element);
        void DeleteElement(IElement element);
        void DeleteAllElements();
        IEnumerable<IElement> GetElements();
        bool ExistElements();
        bool ExistElements(string type);
        int GetElementCount();
        int GetElementCount(string type);
        void DeleteAllElements(string type);
    }
}
