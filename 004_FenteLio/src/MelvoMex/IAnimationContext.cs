using System;
using ESRI.ArcGIS.Carto;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// The host's time animation of a raster catalog layer.
    /// </summary>
    public interface IAnimationContext
    {
        /// <summary>
        /// Step between two animation frames.
        /// </summary>
        double TimeInterval { get; set; }

        /// <summary>
        /// Builds the animation tracks for the layer and plays them.
        /// </summary>
        void StartAnimation(IGdbRasterCatalogLayer rasterCatalogLayer);
        bool IsPlayingUninitialized { get; }
        bool IsPlayingPaused { get; }

        /// <summary>
        /// Rebuilds the tracks after the layer's time extent has changed.
        /// </summary>
        void UpdateAnimationTracks(IGdbRasterCatalogLayer rasterCatalogLayer);
        void PauseAnimation();
        void ResumeAnimation();
        void StopAnimation();
        DateTime AnimationStart { get; }
        DateTime AnimationEnd { get; }
        DateTime CurrentAnimationTime { get; }
    }
}
