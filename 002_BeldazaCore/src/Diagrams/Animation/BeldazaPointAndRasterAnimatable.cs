/*
 * Base class for animatables fed by two file services, one for rasters and one for points.
 * Validate requires both services before running the base validation. Every file-service event is
 * routed by comparing the subscription's file service with each of them.
 */
using System;
using Beldaza.Core.Animation.Animatables;
using FenteLio;

namespace Beldaza.Core.Diagrams.Animation
{
    internal abstract class BeldazaPointAndRasterAnimatable : BeldazaAnimatable, IBeldazaPointAndRasterAnimatable
    {
        public IBeldazaFileService RasterFileService
        { get; set; }

        public IBeldazaFileService PointFileService
        { get; set; }

        public override void Validate()
        {
            if (this.RasterFileService == null)
            {
                throw new InvalidOperationException("RasterFileService is not specified");
            }
            if (this.PointFileService == null)
            {
                throw new InvalidOperationException("PointFileService is not specified");
            }
            base.Validate();
        }

        /// <summary>
        /// Sealed, so subclasses receive events only through the two typed callbacks.
        /// </summary>
        public sealed override void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
            // == on interface-typed values compares references. An event from a service matching
            // neither is dropped. If the same service were set for both, only the raster handler
            // would run.
            if (sender.FileService == RasterFileService)
            {
                OnRasterFileServiceEvent(sender, e);
            }
            else if (sender.FileService == PointFileService)
            {
                OnPointFileServiceEvent(sender, e);
            }
        }

        public abstract void OnPointFileServiceEvent(IBeldazaFileServiceSubscription sender,
                                                     BeldazaFileSystemEventArgs e);

        public abstract void OnRasterFileServiceEvent(IBeldazaFileServiceSubscription sender,
                                                      BeldazaFileSystemEventArgs e);
    }
}
