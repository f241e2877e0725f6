/*
 * Highlights geometries and features briefly on the map's screen display. FlashGeometry with an
 * interval draws the geometry with a symbol chosen by its type, waits, and then invalidates its
 * padded envelope so the view redraws over it. The overloads that take a layer and a name run the
 * layer's identify over the geometry and flash the first result whose name matches. The
 * feature-based methods hand their work to the nested FeatureFlasher, which carries the layer, the
 * zoom flag and the border percentage, and which derives a feature's name from the layer's display
 * field or its OID. Errors while drawing or identifying are swallowed, but argument checks throw.
 */
namespace MelvoMex
{
    using System;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using FenteLio.MelvoMex;
    using MelvoMex.Utils;
    using System.Threading;
    using System.Drawing;

    /// <summary>
    /// Represents the context for the <c>IFeatureHighlight</c> interface.
    /// </summary>
    public partial class FeatureHighlightContext : IFeatureHighlightContext
    {
        /// <summary>
        /// The context is not checked here. Map and ActiveView cast it to ISmartMapContextInternals
        /// on each access, so the object passed must implement that interface.
        /// </summary>
        public FeatureHighlightContext(ISmartMapContext mapContext)
        {
            this.MapContext = mapContext;
        }

        private ISmartMapContext MapContext { get; set; }

        private IMap Map
        {
            get { return ((ISmartMapContextInternals) this.MapContext).Map; }
        }

        private IActiveView ActiveView
        {
            get { return ((ISmartMapContextInternals) this.MapContext).ActiveView; }
        }

        /// <summary>
        /// Throws for a null or empty geometry or a non-positive interval. The interval is the
        /// number of milliseconds the highlight stays on screen, during which the calling thread is
        /// blocked.
        /// </summary>
        public void FlashGeometry(IGeometry geometry, int interval)
        {
            if (geometry == null)
            {
                throw new ArgumentNullException("geometry");
            }

            if (geometry.IsEmpty)
            {
                throw new ArgumentException("Geometry cannot be empty", "geometry");
            }

            if (interval <= 0)
            {
                throw new ArgumentOutOfRangeException("interval");
            }

            // Green fill and black border are shared by every geometry type below.
            IScreenDisplay display = this.ActiveView.ScreenDisplay;
            int fillColor = GraphicalUtils.GetRGBColor(Color.Green);
            int borderColor = GraphicalUtils.GetRGBColor(Color.Black);

            // With no screen cache the symbols go straight to the window's device context.
            // FinishDrawing at the end closes this drawing session.
            display.StartDrawing(display.WindowDC, (short) esriScreenCache.esriNoScreenCache);
            try
            {
                // The envelope is taken before drawing and later grown by the symbol's size, so
                // the refresh covers the marker or line width that reaches beyond the raw
                // geometry.
                IEnvelope geometryEnvelope = geometry.Envelope;

                // drawing the geometry
                double totalBDpi = 1.0;
                switch (geometry.GeometryType)
                {
                    case esriGeometryType.esriGeometryPoint:
                        {
                            ISymbol symbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle,
                                12.0, fillColor, borderColor, 1.0);
                            display.SetSymbol(symbol);
                            display.DrawPoint(geometry);
                            totalBDpi = display.DisplayTransformation.FromPoints(12 + 1); // marker size + 1
                            break;
                        }

                    case esriGeometryType.esriGeometryMultipoint:
                        {
                            ISymbol symbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle,
                                12.0, fillColor, borderColor, 1.0);
                            display.SetSymbol(symbol);
                            display.DrawMultipoint(geometry);
                            totalBDpi = display.DisplayTransformation.FromPoints(12 + 1); // marker size + 1
                            break;
                        }

                    case esriGeometryType.esriGeometryPolyline:
                        {
                            ISymbol symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 4,
                                fillColor);
                            display.SetSymbol(symbol);
                            display.DrawPolyline(geometry);
                            // Padding equals the 4-point line width.
                            totalBDpi = display.DisplayTransformation.FromPoints(4);
                            break;
                        }

                    case esriGeometryType.esriGeometryPolygon:
                        {
                            ISymbol outline = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid,
                                2.0, borderColor);
                            ISymbol symbol = GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSSolid,
                                fillColor, outline);
                            display.SetSymbol(symbol);
                            display.DrawPolygon(geometry);
                            // Padding equals the 2-point outline width, since the fill itself
                            // stays inside the envelope.
                            totalBDpi = display.DisplayTransformation.FromPoints(2);
                            break;
                        }

                    // Each symbol is created on the first part that needs it and reused for later
                    // parts. Empty parts are skipped, and part types other than the four listed
                    // are not drawn.
                    case esriGeometryType.esriGeometryBag:
                        {
                            ISymbol pointSymbol = null;
                            ISymbol lineSymbol = null;
                            ISymbol polygonSymbol = null;

                            IGeometryCollection geometryCollection = (IGeometryCollection)geometry;
                            for (int i = 0; i < geometryCollection.GeometryCount; i++)
                            {
                                IGeometry subGeometry = geometryCollection.get_Geometry(i);
                                if (GeometryUtils.IsNullOrEmpty(subGeometry))
                                {
                                    continue;
                                }

                                switch (subGeometry.GeometryType)
                                {
                                    case esriGeometryType.esriGeometryPoint:
                                        {
                                            if (pointSymbol == null)
                                            {
                                                pointSymbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle,
                                                    12.0, fillColor, borderColor, 1.0);
                                            }

                                            display.SetSymbol(pointSymbol);
                                            display.DrawPoint(subGeometry);
                                            // The padding keeps the largest value across all
                                            // parts. For example, a bag holding a point and a
                                            // polyline pads by FromPoints(13), not FromPoints(4).
                                            totalBDpi = Math.Max(totalBDpi, display.DisplayTransformation.FromPoints(12 + 1));
                                            break;
                                        }

                                    case esriGeometryType.esriGeometryMultipoint:
                                        {
                                            if (pointSymbol == null)
                                            {
                                                pointSymbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle,
                                                    12.0, fillColor, borderColor, 1.0);
                                            }

                                            display.SetSymbol(pointSymbol);
                                            display.DrawMultipoint(subGeometry);
                                            totalBDpi = Math.Max(totalBDpi, display.DisplayTransformation.FromPoints(12 + 1));
                                            break;
                                        }

                                    case esriGeometryType.esriGeometryPolyline:
                                        {
                                            if (lineSymbol == null)
                                            {
                                                lineSymbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 4,
                                                    fillColor);
                                            }

                                            display.SetSymbol(lineSymbol);
                                            display.DrawPolyline(subGeometry);
                                            totalBDpi = Math.Max(totalBDpi, display.DisplayTransformation.FromPoints(4));
                                            break;
                                        }

                                    case esriGeometryType.esriGeometryPolygon:
                                        {
                                            if (polygonSymbol == null)
                                            {
                                                ISymbol outline = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid,
                                                    2.0, borderColor);
                                                polygonSymbol = GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSSolid,
                                                    fillColor, outline);
                                            }

                                            display.SetSymbol(polygonSymbol);
                                            display.DrawPolygon(subGeometry);
                                            totalBDpi = Math.Max(totalBDpi, display.DisplayTransformation.FromPoints(2));
                                            break;
                                        }
                                }
                            }

                            break;
                        }
                }

                // The highlight stays visible only for this sleep. The invalidate below then
                // removes it.
                Thread.Sleep(interval);
                // With false the two distances are applied as absolute amounts rather than as
                // ratios of the envelope's size.
                geometryEnvelope.Expand(totalBDpi, totalBDpi, false);

                // Invalidating with erase set makes the view redraw that area from its active
                // cache, which wipes the flashed symbols.
                display.Invalidate(geometryEnvelope,true,display.ActiveCache);
            }
            catch (Exception)
            {
                // don't do anything
            }

            // Runs whether or not drawing threw, because the catch above swallows every exception.
            display.FinishDrawing();
        }

        /// <summary>
        /// Checks its arguments first and throws on bad ones. After that, any failure during
        /// identify or flashing is silently ignored.
        /// </summary>
        public void FlashGeometry(IFeatureLayer featureLayer, IGeometry geometry, string featureName)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }

            if (!featureLayer.Valid)
            {
                throw new ArgumentException("Invalid layer", "featureLayer");
            }

            if (geometry == null)
            {
                throw new ArgumentNullException("geometry");
            }

            if (geometry.IsEmpty)
            {
                throw new ArgumentException("Empty geometry", "geometry");
            }

            if (featureName == null)
            {
                throw new ArgumentNullException("featureName");
            }

            try
            {
                IIdentify identify = featureLayer as IIdentify;
                if (identify != null)
                {
                    // Only the first identify result whose Name equals featureName
                    // (case-sensitive) is flashed. If nothing matches, nothing is drawn.
                    IArray identifyObjects = identify.Identify(geometry);
                    for (int count = identifyObjects.Count, i = 0; i < count; i++)
                    {
                        IIdentifyObj identifyObject = identifyObjects.get_Element(i) as IIdentifyObj;

                        if (identifyObject != null && identifyObject.Name == featureName)
                        {
                            identifyObject.Flash(this.ActiveView.ScreenDisplay);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // don't do anything
            }
        }

        /// <summary>
        /// Flashes through FeatureFlasher.Flash, which derives the name from the feature. A feature
        /// with no usable name leads FlashGeometry to throw ArgumentNullException.
        /// </summary>
        public void FlashFeature(IFeatureLayer featureLayer, IFeature feature)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }

            if (!featureLayer.Valid)
            {
                throw new ArgumentException("Invalid layer", "featureLayer");
            }

            if (feature == null)
            {
                throw new ArgumentNullException("feature");
            }

            // create new featureFlasher
            FeatureFlasher flash = new FeatureFlasher(this)
                                       {
                                           FeatureLayer = featureLayer
                                       };

            flash.Flash(feature);
        }

        /// <summary>
        /// Same as the full overload with no zoom and a border percentage of 0.
        /// </summary>
        public void FindAndFlashFeature(
            IFeatureLayer featureLayer,
            IFeature feature)
        {
            this.FindAndFlashFeature(featureLayer, feature, false, 0);
        }

        /// <summary>
        /// The layer is not validated here, unlike FlashFeature.
        /// </summary>
        public void FindAndFlashFeature(
            IFeatureLayer featureLayer,
            IFeature feature,
            bool zoom,
            double zoneBorderPercentage)
        {
            // create new featureFlasher
            FeatureFlasher flash = new FeatureFlasher(this)
                                       {
                                           FeatureLayer = featureLayer,
                                           Zoom = zoom,
                                           BorderPercentage = zoneBorderPercentage
                                       };
            flash.FindAndFlash(feature);
        }

        public void FindAndFlashFeature(
            IFeatureLayer featureLayer,
            IGeometry geometry,
            string featureName)
        {
            // Same as the full overload with no zoom and a border percentage of 0.
            this.FindAndFlashFeature(featureLayer, geometry, featureName, false, 0);
        }

        public void FindAndFlashFeature(
            IFeatureLayer featureLayer,
            IGeometry geometry,
            string featureName,
            bool zoom,
            double zoneBorderPercentage)
        {
            FeatureFlasher flash = new FeatureFlasher(this)
                                       {
                                           FeatureLayer = featureLayer,
                                           Zoom = zoom,
                                           BorderPercentage = zoneBorderPercentage
                                       };
            flash.FindAndFlash(featureName, geometry);
        }

        private partial class FeatureFlasher
        {
            /// <summary>
            /// Owner whose ActiveView and FlashGeometry the flasher uses.
            /// </summary>
            private readonly FeatureHighlightContext m_context;

            /// <summary>
            /// These three fields form the pending state for a single after-draw flash. They are
            /// cleared together once that flash has run.
            /// </summary>
            private IActiveViewEvents_AfterDrawEventHandler m_afterDrawEventHandler;
            private IGeometry m_featureGeometry;
            private string m_featureName;

            internal FeatureFlasher(FeatureHighlightContext context)
            {
                this.m_context = context;
            }

            internal IFeatureLayer FeatureLayer { get; set; }

            internal bool Zoom { get; set; }

            internal double BorderPercentage { get; set; }

            /// <summary>
            /// ShapeCopy gives a copy of the feature's shape to flash, so the feature's own
            /// geometry is not touched.
            /// </summary>
            internal void Flash(IFeature feature)
            {
                string featureName = this.GetFeatureName(feature);
                this.m_context.FlashGeometry(this.FeatureLayer, feature.ShapeCopy, featureName);
            }

            internal void FindAndFlash(IFeature feature)
            {
                string featureName = this.GetFeatureName(feature);
                this.FindAndFlash(featureName, feature.ShapeCopy);
            }

            /// <summary>
            /// Acts only in the foreground phase, so the flash draws over a finished redraw. It
            /// flashes the stored geometry if layer, geometry and name are all set, then detaches
            /// itself and clears its state, so it fires at most once per subscription.
            /// </summary>
            private void AfterDrawEventHandler(IDisplay display, esriViewDrawPhase phase)
            {
                if (phase == esriViewDrawPhase.esriViewForeground)
                {
                    if (this.FeatureLayer != null && this.m_featureGeometry != null && this.m_featureName != null)
                    {
                        this.m_context.FlashGeometry(this.FeatureLayer, this.m_featureGeometry, this.m_featureName);
                    }

                    try
                    {
                        // A failure to unsubscribe is ignored, and the state below is cleared
                        // anyway.
                        if (this.m_afterDrawEventHandler != null)
                        {
                            ((IActiveViewEvents_Event)this.m_context.ActiveView).AfterDraw -= this.m_afterDrawEventHandler;
                        }
                    }
                    catch (Exception)
                    {
                        //don't do anything
                    }

                    this.m_featureGeometry = null;
                    this.m_featureName = null;
                    this.m_afterDrawEventHandler = null;
                }
            }

            /// <summary>
            /// Reads the layer's display field from the feature. An empty value falls back to the
            /// OID as text, or to null when the feature has no OID. Any exception leaves the name
            /// as it was when the exception occurred.
            /// </summary>
            private string GetFeatureName(IFeature feature)
            {
                string featureName = null;
                try
                {
                    IGeoFeatureLayer geoFeatureLayer = this.FeatureLayer as IGeoFeatureLayer;
                    // A geo feature layer supplies its DisplayFeatureClass. Other layers supply
                    // their FeatureClass.
                    IFeatureClass featureClass = geoFeatureLayer != null ? geoFeatureLayer.DisplayFeatureClass : this.FeatureLayer.FeatureClass;

                    if (featureClass != null)
                    {
                        string fieldName = CartoUtils.GetDisplayFieldName(FeatureLayer);
                        int fieldIndex = featureClass.FindField(fieldName);
                        // Convert.ToString turns a null value into an empty string, so a missing
                        // value also goes down the OID fallback below.
                        featureName = Convert.ToString(GdbUtils.GetRowValue((IRowBuffer)feature, fieldIndex));
                        if (featureName.Length == 0)
                        {
                            if (feature.HasOID)
                            {
                                featureName = feature.OID.ToString();
                            }
                            else
                            {
                                featureName = null;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //don't do anything
                }

                // A null name makes the later FlashGeometry call throw ArgumentNullException.
                return featureName;
            }
        }
    }
}
