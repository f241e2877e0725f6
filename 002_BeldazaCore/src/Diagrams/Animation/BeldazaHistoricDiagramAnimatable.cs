/*
 * Historic diagram animatable. Data is loaded once by the base start snapshot using the simple
 * update definition, and file events, animation start and animation end do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Diagrams.Data;
using FenteLio;

namespace Beldaza.Core.Diagrams.Animation
{
    internal class BeldazaHistoricDiagramAnimatable : BeldazaDiagramAnimatable
    {
        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaHistoricDiagramAnimatableDefinition
            {
                SettingsEngine = Application.Settings,
            };
        }

        protected override IBeldazaDiagramUpdateDefinition InstantiateDiagramUpdateDefinition()
        {
            return new BeldazaSimpleDiagramUpdateDefinition(Diagrams);
        }

        protected override void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions)
        {
            // The first collected file-system exception is rethrown, which aborts the whole
            // snapshot edit in the base class. Later exceptions in the list are not reported.
            throw exceptions.First();
        }

        public override void OnPointFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        { }

        public override void OnRasterFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        { }

        public override void OnAnimationEnd()
        { }

        public override void OnAnimationStart()
        {}
    }
}
