// The ArcObjects stand-in (ESRI.ArcGIS.Animation: ArcMap's animation extension). ArcMap is a host program that is
// not rebuilt here: the extension keeps its tracks and its environment; the tracks animate the document's
// active view. The environment plays them as ArcMap's player does for a time track: it steps the map's time,
// nothing is drawn.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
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

    /// <summary>
    /// The animation's settings and its playing: the map's time goes from the first to the last keyframe time of
    /// the first track, by the keyframes' step, one step every AnimationDuration / NumberofFrames seconds on the
    /// thread that plays (a WinForms timer), and starts again at the first where the play mode loops. A pause
    /// keeps the time, and playing on goes on from it; stop ends the stepping.
    /// </summary>
    public class AGAnimationEnvironmentClass : IAGAnimationEnvironment
    {
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        private IAGAnimationTrack m_track;
        private DateTime m_current;

        public AGAnimationEnvironmentClass()
        {
            m_timer.Tick += (sender, args) => Step();
        }

        public double AnimationDuration { get; set; }
        public int NumberofFrames { get; set; }
        public esriAnimationPlayMode PlayMode { get; set; }
        public esriAnimationPlayType PlayType { get; set; }
        public double PlayTime { get; private set; }
        public esriAnimationState State { get; private set; }

        internal void Play(IAGAnimationTracks tracks)
        {
            m_timer.Stop();
            m_track = tracks.TrackCount > 0 ? (IAGAnimationTrack)tracks.AGTracks.get_Element(0) : null;
            if (m_track == null || ((IAGAnimationTrackKeyframes)m_track).KeyframeCount == 0) return;
            if (State != esriAnimationState.esriAnimationStatePaused || m_current < Keyframe(0) || m_current > Keyframe(-1))
            {
                m_current = Keyframe(0);
            }
            State = esriAnimationState.esriAnimationStatePlaying;
            Show();
            m_timer.Interval = Math.Max(1, (int)(FrameSeconds * 1000));
            m_timer.Start();
        }

        internal void Pause()
        {
            m_timer.Stop();
            State = esriAnimationState.esriAnimationStatePaused;
        }

        internal void Stop()
        {
            m_timer.Stop();
            State = esriAnimationState.esriAnimationStateStopped;
            PlayTime = 0;
        }

        private void Step()
        {
            DateTime next = m_current + StepSize();
            if (next <= Keyframe(-1)) m_current = next;
            else if (PlayMode == esriAnimationPlayMode.esriAnimationLoopForward) m_current = Keyframe(0);
            else
            {
                Stop();
                return;
            }
            Show();
        }

        /// <summary>The map's time and the play time that it stands for.</summary>
        private void Show()
        {
            var view = m_track.AnimationObjectContainer.CurrentView as IMapTimeDisplay;
            if (view != null) view.TimeValue = new TimeInstantClass { Time = TimeClass.Of(m_current) };
            PlayTime = (m_current - Keyframe(0)).Ticks / (double)StepSize().Ticks * FrameSeconds;
        }

        private double FrameSeconds
        {
            get { return AnimationDuration / NumberofFrames; }
        }

        /// <summary>The time of a keyframe (-1: the last), as the code stores it: DateTime.ToBinary in property 0.</summary>
        private DateTime Keyframe(int index)
        {
            var keyframes = (IAGAnimationTrackKeyframes)m_track;
            return DateTime.FromBinary((long)keyframes.get_Keyframe(index < 0 ? keyframes.KeyframeCount - 1 : index).get_PropertyValue(0));
        }

        /// <summary>The step of the first keyframe: its size in property 1, the unit in property 2.</summary>
        private TimeSpan StepSize()
        {
            IAGKeyframe keyframe = ((IAGAnimationTrackKeyframes)m_track).get_Keyframe(0);
            double size = Convert.ToDouble(keyframe.get_PropertyValue(1));
            switch ((esriTimeUnits)keyframe.get_PropertyValue(2))
            {
                case esriTimeUnits.esriTimeUnitsSeconds: return TimeSpan.FromSeconds(size);
                case esriTimeUnits.esriTimeUnitsHours: return TimeSpan.FromHours(size);
                case esriTimeUnits.esriTimeUnitsDays: return TimeSpan.FromDays(size);
                default: return TimeSpan.FromMinutes(size);
            }
        }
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
