namespace MelvoMex
{
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geometry;

    public partial class FeatureHighlightContext
    {
        private partial class FeatureFlasher
        {
            /// <summary>
            /// Flashes the named feature at the geometry once the view has been drawn again, after
            /// zooming to the geometry when Zoom is set.
            /// </summary>
            internal void FindAndFlash(string featureName, IGeometry geometry)
            {
                this.m_featureName = featureName;
                this.m_featureGeometry = geometry;
                this.m_afterDrawEventHandler = this.AfterDrawEventHandler;
                ((IActiveViewEvents_Event)this.m_context.ActiveView).AfterDraw += this.m_afterDrawEventHandler;

                if (this.Zoom)
                {
                    this.m_context.MapContext.SetMapExtent(geometry.Envelope, (int)this.BorderPercentage);
                }

                this.m_context.ActiveView.Refresh();
            }
        }
    }
}
