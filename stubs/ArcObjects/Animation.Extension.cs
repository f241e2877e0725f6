// The ArcObjects stand-in (ESRI.ArcGIS.Animation: ArcMap's animation extension). ArcMap is a host program that is
// not rebuilt here: the extension keeps its tracks and its environment; the tracks animate the document's
// active view. No frames are played.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Animation
{
    [ProgId("esriAnimation.AnimationExtension")]
    public class AnimationExtensionClass : IExtension, IAnimationExtension
    {
        public AnimationExtensionClass(IMxDocument document)
        {
            AnimationEnvironment = new AGAnimationEnvironmentClass();
            AnimationTracks = new AGAnimationTracksClass(new AGAnimationContainerClass(document));
        }

        public string Name { get { return "Animation"; } }

        public IAGAnimationEnvironment AnimationEnvironment { get; private set; }

        public IAGAnimationTracks AnimationTracks { get; private set; }

        public void Startup(ref object initializationData)
        {
        }

        public void Shutdown()
        {
        }

        public void AnimationContentsModified()
        {
        }
    }

    /// <summary>The animation's settings; with no player it stays in the state none.</summary>
    public class AGAnimationEnvironmentClass : IAGAnimationEnvironment
    {
        public double AnimationDuration { get; set; }
        public int NumberofFrames { get; set; }
        public esriAnimationPlayMode PlayMode { get; set; }
        public esriAnimationPlayType PlayType { get; set; }
        public double PlayTime { get { return 0; } }
        public esriAnimationState State { get { return esriAnimationState.esriAnimationStateNone; } }
    }

    public class AGAnimationTracksClass : IAGAnimationTracks
    {
        private readonly List<IAGAnimationTrack> m_tracks = new List<IAGAnimationTrack>();

        public AGAnimationTracksClass(IAGAnimationContainer container)
        {
            AnimationObjectContainer = container;
        }

        public int TrackCount { get { return m_tracks.Count; } }

        public IArray AGTracks
        {
            get
            {
                var tracks = new ArrayClass();
                m_tracks.ForEach(tracks.Add);
                return tracks;
            }
        }

        public IAGAnimationContainer AnimationObjectContainer { get; private set; }

        public void AddTrack(IAGAnimationTrack track)
        {
            m_tracks.Add(track);
        }

        public void RemoveAllTracks()
        {
            m_tracks.Clear();
        }
    }

    /// <summary>What the tracks animate: the document's active view.</summary>
    public class AGAnimationContainerClass : IAGAnimationContainer
    {
        private readonly IMxDocument m_document;

        public AGAnimationContainerClass(IMxDocument document)
        {
            m_document = document;
        }

        public object CurrentView { get { return m_document.ActiveView; } }
    }
}
