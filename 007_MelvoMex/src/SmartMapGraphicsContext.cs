/*
 * Draws geometries straight onto the screen display of the map's active view, and manages graphic
 * elements in that view's graphics container. The active view comes from the map context on every
 * access. Drawing sets one symbol and then draws each geometry by its type, all within one
 * StartDrawing and FinishDrawing pair. Every element query reads through GetElements, which resets
 * the container's cursor and walks it to the end. Filters by type string consider only elements
 * that also implement IElementProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex
{
    public class SmartMapGraphicsContext : ISmartMapGraphicsContext
    {
        public SmartMapGraphicsContext(ISmartMapContext mapContext)
        {
           
            MapContext = mapContext;
        }

        private ISmartMapContext MapContext { get; set; }

        private IActiveView ActiveView
        {
            get
            {
                // The cast throws InvalidCastException unless the context given to the constructor
                // also implements ISmartMapContextInternals.
                return ((ISmartMapContextInternals)MapContext).ActiveView;
            }
        }

        private esriUnits Units
        {
            get
            {
                return MapContext.Units;
            }
        }

        public void DrawGeometry(IGeometry geometry, ISymbol symbol)
        {
            if (geometry == null)
                throw new ArgumentNullException("geometry");
            if (symbol == null)
                throw new ArgumentNullException("symbol");

            // Wrapping the single geometry lets it share the batch drawing path, so StartDrawing
            // and FinishDrawing happen exactly once.
            var geometries = new[] { geometry };
            DrawGeometries(geometries, symbol);
        }

        public void DrawGeometries(IEnumerable<IGeometry> geometries, ISymbol symbol)
        {
            if (geometries == null)
                throw new ArgumentNullException("geometries");
            if (symbol == null)
                throw new ArgumentNullException("symbol");

            var screenDisp = (IScreenDisplay2)(ActiveView.ScreenDisplay);
            screenDisp.StartDrawing(screenDisp.WindowDC, -1);
            // The symbol is set once, and the loop draws every geometry in the batch with it.
            screenDisp.SetSymbol(symbol);

            foreach (var origGeometry in geometries)
            {
                var geometry = origGeometry;
                // Only geometries in an unknown coordinate system are rescaled, and only when the
                // map has known units. The copy leaves the caller's geometry unchanged.
                if (geometry.SpatialReference != null && geometry.SpatialReference is IUnknownCoordinateSystem && Units != esriUnits.esriUnknownUnits)
                {
                    geometry = geometry.CreateCopy();
                    // The scale is the reciprocal of one map unit expressed in unknown units,
                    // applied about the origin. For example, if the conversion returns 2, the
                    // scale is 0.5 and a point at (10, 4) is drawn at (5, 2).
                    var scale = 1 / CommonUtils.ConvertUnit(1, Units, esriUnits.esriUnknownUnits);
                    ((ITransform2D)geometry).Scale(GeometryUtils.CreatePoint(0, 0, geometry.SpatialReference), scale, scale);
                }

                // A geometry type with no case here matches nothing and is not drawn.
                switch (geometry.GeometryType)
                {
                    case esriGeometryType.esriGeometryEnvelope:
                        screenDisp.DrawRectangle((IEnvelope)geometry);
                        break;
                    case esriGeometryType.esriGeometryMultipoint:
                        screenDisp.DrawMultipoint(geometry);
                        break;
                    case esriGeometryType.esriGeometryPoint:
                        screenDisp.DrawPoint(geometry);
                        break;
                    case esriGeometryType.esriGeometryPolygon:
                        screenDisp.DrawPolygon(geometry);
                        break;
                    case esriGeometryType.esriGeometryPolyline:
                        screenDisp.DrawPolyline(geometry);
                        break;
                }
            }

            // This call closes the drawing session that StartDrawing opened before the loop.
            screenDisp.FinishDrawing();
        }

        public void AddElement(IElement element, int zOrder)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            ActiveView.GraphicsContainer.AddElement(element, zOrder);
        }

        /// <summary>
        /// Null entries are skipped, and the rest are added in one batch call that uses a single
        /// z-order.
        /// </summary>
        public void AddElements(IEnumerable<IElement> elements, int zOrder)
        {
            if (elements == null)
                throw new ArgumentNullException("elements");

            using (var enumerator = elements.GetEnumerator())
            {
                // An empty sequence returns without reading the graphics container.
                if (enumerator.MoveNext())
                {
                    var graphicsContainer = ActiveView.GraphicsContainer;
                    IElementCollection elementsToAdd = new ElementCollectionClass();

                    do
                    {
                        var element = enumerator.Current;
                        if (element != null)
                        {
                            elementsToAdd.Add(element, -1);
                        }
                    } while (enumerator.MoveNext());

                    // If every entry was null, the collection stays empty and nothing is added.
                    if (elementsToAdd.Count > 0)
                    {
                        graphicsContainer.AddElements(elementsToAdd, zOrder);
                    }
                }
            }
        }

        public void UpdateElement(IElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            ActiveView.GraphicsContainer.UpdateElement(element);
        }

        public void DeleteElement(IElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            ActiveView.GraphicsContainer.DeleteElement(element);
        }

        public void DeleteAllElements()
        {
            ActiveView.GraphicsContainer.DeleteAllElements();
        }

        /// <summary>
        /// As an iterator, this method runs the Reset only when enumeration begins. Each
        /// enumeration moves the container's one shared cursor, so two enumerations must not run
        /// interleaved.
        /// </summary>
        public IEnumerable<IElement> GetElements()
        {
            var container = ActiveView.GraphicsContainer;
            container.Reset();

            IElement element;
            while ((element = container.Next()) != null)
            {
                yield return element;
            }
        }

        public bool ExistElements()
        {
            // Any stops at the first element instead of walking the whole container.
            return GetElements().Any();
        }

        public bool ExistElements(string type)
        {
            return GetElements().OfType<IElementProperties>().Any(elementProperties => elementProperties.Type == type);
        }

        public int GetElementCount()
        {
            return GetElements().Count();
        }

        public int GetElementCount(string type)
        {
            return GetElements().OfType<IElementProperties>().Count(elementProperties => elementProperties.Type == type);
        }

        public void DeleteAllElements(string type)
        {
            // ToArray collects the matches completely before any deletion, so the container is not
            // modified while Next is still walking it. Elements without IElementProperties are
            // never deleted here.
            var elementsOfType = GetElements().OfType<IElementProperties>().Where(elementProperties => elementProperties.Type == type).Select(elementProperties => (IElement)elementProperties).ToArray();
            var graphicsContainer = ActiveView.GraphicsContainer;

            for (int i = 0; i < elementsOfType.Length; i++)
            {
                graphicsContainer.DeleteElement(elementsOfType[i]);
            }
        }
    }
}
