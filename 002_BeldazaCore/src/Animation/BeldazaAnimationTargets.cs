/*
 * Builds and runs the set of animatables for one animation run. Building is delegated to a nested
 * helper. It first disposes the subscriptions left from the previous run and clears the list.
 * Then, depending on the stored settings, it adds a cumulative or storm raster animatable plus a
 * diagram animatable, and wires each to a raster and/or point file-service subscription. Both
 * subscriptions are owned here and shared by every animatable that declares interest in them.
 * Starting follows a fixed order: validate, start subscriptions, build snapshots, complete
 * subscriptions, notify start. Stopping unsubscribes and then notifies the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.CummulativeRain.Animatable;
using Beldaza.Core.Diagrams.Animation;
using Beldaza.Core.Rain.Animatable;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.ProgressBar;

namespace Beldaza.Core.Animation
{
    public class BeldazaAnimationTargets : IBeldazaAnimationTargets
    {
        //internal types
        private class AnimationConstructor
        {
            /// <summary>
            /// Back-reference to the owning targets; being nested, the helper writes its
            /// private-set subscriptions and private list directly.
            /// </summary>
            private readonly BeldazaAnimationTargets m_animationContent;

            public AnimationConstructor(BeldazaAnimationTargets animationContent)
            {
                m_animationContent = animationContent;
            }

            /// <summary>
            /// Must be set before Construct; Settings and FileServiceFactory are read through it on
            /// every access, so they reflect the current application state.
            /// </summary>
            public IBeldazaApplication Application { get; set; }

            private IBeldazaSettingsVersion Settings
            {
                get { return Application.Settings.StoredSettings; } 
            }

            private IBeldazaFileServiceFactory FileServiceFactory
            {
                get { return Application.Logics.FileServiceFactory; } 
            }

            private IBeldazaRainAnimatableFactory RainAnimatableFactory {get;set;}

            private IBeldazaCumulativeRasterAnimatableFactory CumulativeRasterAnimatableFactory { get; set; }

            private IBeldazaDiagramAnimatableFactory DiagramAnimatableFactory { get; set; }

            /// <summary>
            /// Cleanup runs before the mode check, so with AnimationMode.None the targets end up
            /// empty with no subscriptions. A presentation that is neither Cumulative nor Storm
            /// adds no raster animatable, but still reaches the diagram step.
            /// </summary>
            public void Construct()
            {
                CleanupPreviousAnimation();
                InitializeFactories();

                if (Settings.General.AnimationMode == AnimationMode.None)
                    return;

                if (Settings.General.Presentation == DataPresentation.Cumulative)
                {
                    AddCumulativeRasterAnimation();
                }
                else if (Settings.General.Presentation == DataPresentation.Storm)
                {
                    AddRainRasterAnimation();
                }

                // Runs for every presentation; it creates both subscriptions even when the diagram
                // factory returns null.
                AddDiagramAnimation();
            }

            /// <summary>
            /// Factories are rebuilt on each Construct and handed the current Application.
            /// </summary>
            private void InitializeFactories()
            {
                RainAnimatableFactory = new BeldazaRainAnimatableFactory { Application = Application };
                CumulativeRasterAnimatableFactory = new BeldazaCumulativeRasterAnimatableFactory { Application = Application };
                DiagramAnimatableFactory = new BeldazaDiagramAnimatableFactory { Application = Application };
            }

            private void AddRainRasterAnimation()
            {
                // Reuses the raster subscription if one already exists in this run, so the diagram
                // animatable added later shares it.
                AddRasterFileSubstcriptionIfMissing();
                var rainAnimatable = CreateRainAnimatable();
                // Raster animatables use the single-argument overload; the diagram animatable uses
                // an overload that also receives a callback.
                m_animationContent.RasterFileSubscription.DeclareSubscriptionInterest(rainAnimatable);
                m_animationContent.AnimatablesList.Add(rainAnimatable);
            }

            /// <summary>
            /// Idempotent within one construction: there is at most one raster subscription, built
            /// from a raster service created for the current settings.
            /// </summary>
            private void AddRasterFileSubstcriptionIfMissing()
            {
                if (m_animationContent.RasterFileSubscription != null)
                    return;
                m_animationContent.RasterFileSubscription = new BeldazaRasterFileServiceSubscription
                                                                {
                                                                    FileService = FileServiceFactory.CreateRasterService(Settings),
                                                                    Settings = Settings
                                                                };
            }

            private IBeldazaRainAnimatable CreateRainAnimatable()
            {
                var animatable = RainAnimatableFactory.CreateRainAnimatable();
                animatable.Definition = RainAnimatableFactory.CreateRainAnimatableDefinition();
                return animatable;
            }

            private void AddCumulativeRasterAnimation()
            {
                AddRasterFileSubstcriptionIfMissing();
                var animatable = CreateCummulativeRasterAnimatable();
                m_animationContent.RasterFileSubscription.DeclareSubscriptionInterest(animatable);
                m_animationContent.AnimatablesList.Add(animatable);
            }

            private IBeldazaCumulativeRasterAnimatable CreateCummulativeRasterAnimatable()
            {
                var animatable = CumulativeRasterAnimatableFactory.CreateCummulativeRasterAnimatable();
                // The cumulative animatable takes its definition from the rain factory's
                // CreateRainAnimatableDefinition, the same call the storm animatable uses.
                animatable.Definition = RainAnimatableFactory.CreateRainAnimatableDefinition();
                return animatable;
            }

            /// <summary>
            /// Same create-once rule as the raster subscription, but backed by the
            /// point-measurements service.
            /// </summary>
            private void AddPointFileSubstcriptionIfMissing()
            {
                if (m_animationContent.PointFileSubscription != null)
                    return;
                m_animationContent.PointFileSubscription = new BeldazaPointFileServiceSubscription
                                                                {
                                                                    FileService = FileServiceFactory.CreatePointMeasurementsService(Settings),
                                                                    Settings = Settings
                                                                };
            }

            private void AddDiagramAnimation()
            {
                AddRasterFileSubstcriptionIfMissing();
                AddPointFileSubstcriptionIfMissing();
                var animatable = CreateDiagramAnimatable();
                // The factory may return null. Then nothing is registered or added, but the two
                // subscriptions created above remain and are started and stopped like the others.
                if (animatable != null)
                {
                    // Each callback casts the registered animatable back to
                    // IBeldazaPointAndRasterAnimatable and assigns the service it receives to the
                    // matching property. This is how the diagram gets both services.
                    m_animationContent.PointFileSubscription.DeclareSubscriptionInterest(animatable,
                        (animatable1, service) => ((IBeldazaPointAndRasterAnimatable)animatable1).PointFileService = service);
                    m_animationContent.RasterFileSubscription.DeclareSubscriptionInterest(animatable,
                        (animatable1, service) => ((IBeldazaPointAndRasterAnimatable)animatable1).RasterFileService = service);
                    m_animationContent.AnimatablesList.Add(animatable);
                }
            }

            private IBeldazaPointAndRasterAnimatable CreateDiagramAnimatable()
            {
                var animatable = DiagramAnimatableFactory.CreateAnimatable();
                if(animatable!=null)
                    animatable.Definition = DiagramAnimatableFactory.CreateAnimatableDefinition();
                return animatable;
            }

            /// <summary>
            /// Disposing and nulling both subscriptions lets the AddXIfMissing methods create fresh
            /// ones. Old animatables are dropped from the list without OnAnimationEnd being called
            /// here.
            /// </summary>
            private void CleanupPreviousAnimation()
            {
                m_animationContent.AnimatablesList.Clear();
                if(m_animationContent.RasterFileSubscription!=null)
                {
                    m_animationContent.RasterFileSubscription.Dispose();
                    m_animationContent.RasterFileSubscription = null;
                }
                if (m_animationContent.PointFileSubscription != null)
                {
                    m_animationContent.PointFileSubscription.Dispose();
                    m_animationContent.PointFileSubscription = null;
                }
            }
        }

        //ctor
        public BeldazaAnimationTargets()
        {
            // The list is created once and reused; each construction clears it rather than
            // replacing it.
            AnimatablesList = new List<IBeldazaAnimatable>();
        }

        //API
        public IBeldazaApplication Application { get; set; }

        public IBeldazaFileServiceSubscription RasterFileSubscription { get; private set; }

        public IBeldazaFileServiceSubscription PointFileSubscription { get; private set; }

        private IList<IBeldazaAnimatable> AnimatablesList { get; set; }

        /// <summary>
        /// A new helper is made per call, and Application is copied into it at call time.
        /// </summary>
        public void ConstructAnimationTargets()
        {
            new AnimationConstructor(this){Application = Application}.Construct();
        }

        /// <summary>
        /// Returns the first animatable, in insertion order, that is visually animatable and has a
        /// non-null ElementToAnimate; otherwise null.
        /// </summary>
        public IBeldazaVisuallyAnimatable TryGetVisuallyAnimatable()
        {
            return Animatables.FirstOrDefault(
                animatable => animatable is IBeldazaVisuallyAnimatable && 
                    ((IBeldazaVisuallyAnimatable)animatable).ElementToAnimate!=null) 
                as IBeldazaVisuallyAnimatable;
        }

        /// <summary>
        /// Same lookup rule as above, but matching on a non-null Progressor.
        /// </summary>
        public IBeldazaAnimatableWithProgressor TryGetProgressable()
        {
            return Animatables.FirstOrDefault(
                animatable => animatable is IBeldazaAnimatableWithProgressor && 
                    ((IBeldazaAnimatableWithProgressor)animatable).Progressor!=null) 
                as IBeldazaAnimatableWithProgressor;
        }

        /// <summary>
        /// A null bar is replaced with a dummy so later steps need no null checks. Snapshot
        /// creation sits between StartSubscribing and CompleteSubscribing, as the step names
        /// describe. Validation comes first, so a failing animatable throws before any subscription
        /// starts.
        /// </summary>
        public void StartAnimation(ISmartProgressBar progressBar)
        {
            if (progressBar == null)
                progressBar = new DummyProgressBar();
            Validate();
            StartFileSubscriptions();
            CreateStartSnapshotInAnimatables(progressBar);
            ApplyEventsHappenedDuringSnapshotMaking();
            ReportAnimationStartToAnimatables();
        }

        private void Validate()
        {
            foreach (var animatable in Animatables)
                animatable.Validate();
        }
        private void StartFileSubscriptions()
        {
            foreach (var subscription in Subscriptions)
                subscription.StartSubscribing();
        }

        private void CreateStartSnapshotInAnimatables(ISmartProgressBar progressBar)
        {
            // One share is prepared per animatable. Each share's coverer is disposed right after
            // that animatable's snapshot; for example, two animatables make two shares.
            progressBar.PrepareSimpleTaskSharing(AnimatablesList.Count);
            foreach (var animatable in Animatables)
                using(var shareBar = progressBar.CreateShareCoverer())
                    animatable.CreateStartSnapshot(shareBar);
        }
        
        private void ApplyEventsHappenedDuringSnapshotMaking()
        {
            foreach (var subscription in Subscriptions)
                subscription.CompleteSubscribing();
        }

        private void ReportAnimationStartToAnimatables()
        {
            foreach (var animatable in Animatables) 
                animatable.OnAnimationStart();
        }

        /// <summary>
        /// Subscriptions are unsubscribed before animatables get OnAnimationEnd. They are not
        /// disposed here; that happens at the next construction.
        /// </summary>
        public void StopAnimation()
        {
            foreach (var subscription in Subscriptions)
                subscription.Unsubscribe();
            foreach (var animatable in Animatables)
                animatable.OnAnimationEnd();
        }

        /// <summary>
        /// Evaluated lazily on each enumeration: raster first, then point, skipping nulls.
        /// </summary>
        private IEnumerable<IBeldazaFileServiceSubscription> Subscriptions
        {
            get
            {
                if (RasterFileSubscription != null)
                    yield return RasterFileSubscription;
                if (PointFileSubscription != null)
                    yield return PointFileSubscription;
            }
        }

        /// <summary>
        /// Exposed only as IEnumerable, so callers cannot change the list.
        /// </summary>
        public IEnumerable<IBeldazaAnimatable> Animatables
        {
            get { return AnimatablesList; }
        }
    }
}
