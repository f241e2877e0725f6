// The ArcObjects stand-in (ESRI.ArcGIS.Animation). ArcMap and its ArcObjects API are a host program that is not
// rebuilt here: only the types and members that the project's code uses. Tracks and keyframes keep what is set
// on them; the player plays them through the animation environment, which steps the map's time.
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Animation
{
    public enum esriAnimationPlayMode
    {
        esriAnimationPlayOnceForward = 0,
        esriAnimationPlayOnceReverse = 1,
        esriAnimationLoopForward = 2,
        esriAnimationLoopReverse = 3,
        esriAnimationLoopForwardReverse = 4
    }

    public enum esriAnimationPlayType
    {
        esriAnimationPlayTypeDuration = 0,
        esriAnimationPlayTypeNumberOfFrames = 1,
        esriAnimationPlayTypeRewind = 2
    }

    public enum esriAnimationState
    {
        esriAnimationStateNone = 0,
        esriAnimationStatePlaying = 1,
        esriAnimationStatePaused = 2,
        esriAnimationStateStopped = 3
    }

    public interface IAGAnimationContainer
    {
        object CurrentView { get; }
    }

    public interface IAGAnimationEnvironment
    {
        double AnimationDuration { get; set; }
        int NumberofFrames { get; set; }
        esriAnimationPlayMode PlayMode { get; set; }
        esriAnimationPlayType PlayType { get; set; }
        double PlayTime { get; }
        esriAnimationState State { get; }
    }

    public interface IAGAnimationPlayer
    {
        void PlayAnimation(IAGAnimationTracks tracks, IAGAnimationEnvironment environment, object cancelTracker);
        void PauseAnimation();
        void StopAnimation();
    }

    public interface IAGAnimationType
    {
    }

    public interface IAnimationTypeTime
    {
        void AssignTimeRange(IAGAnimationTrack track);
    }

    public interface IAGAnimationTrack
    {
        string Name { get; set; }
        IAGAnimationType AnimationType { get; set; }
        IAGAnimationContainer AnimationObjectContainer { get; set; }
        void AttachObject(object animationObject);
    }

    public interface IAGAnimationTrackKeyframes
    {
        int KeyframeCount { get; }
        IAGKeyframe get_Keyframe(int index);
        void InsertKeyframe(IAGKeyframe keyframe, int index);
    }

    public interface IAGAnimationTracks
    {
        int TrackCount { get; }
        IArray AGTracks { get; }
        IAGAnimationContainer AnimationObjectContainer { get; }
        void AddTrack(IAGAnimationTrack track);
        void RemoveAllTracks();
    }

    public interface IAGKeyframe
    {
        double TimeStamp { get; set; }
        ILongArray ActiveProperties { get; }
        object get_PropertyValue(int propertyIndex);
        void set_PropertyValue(int propertyIndex, object value);
    }

    public interface IAnimationExtension
    {
        IAGAnimationEnvironment AnimationEnvironment { get; }
        IAGAnimationTracks AnimationTracks { get; }
        void AnimationContentsModified();
    }

    public class AnimationTypeTimeClass : IAGAnimationType, IAnimationTypeTime
    {
        /// <summary>
        /// This is empty in this stub, so a track's time range stays unset. In ArcObjects this call
        /// assigns the track a time range.
        /// </summary>
        public void AssignTimeRange(IAGAnimationTrack track)
        {
        }
    }

    public class AGAnimationTrackClass : IAGAnimationTrack, IAGAnimationTrackKeyframes
    {
        private readonly List<IAGKeyframe> m_keyframes = new List<IAGKeyframe>();
        private readonly List<object> m_attachedObjects = new List<object>();

        public string Name { get; set; }
        public IAGAnimationType AnimationType { get; set; }
        public IAGAnimationContainer AnimationObjectContainer { get; set; }

        public void AttachObject(object animationObject)
        {
            m_attachedObjects.Add(animationObject);
        }

        public int KeyframeCount { get { return m_keyframes.Count; } }

        public IAGKeyframe get_Keyframe(int index)
        {
            return m_keyframes[index];
        }

        public void InsertKeyframe(IAGKeyframe keyframe, int index)
        {
            if (index < 0 || index > m_keyframes.Count) m_keyframes.Add(keyframe);
            else m_keyframes.Insert(index, keyframe);
        }
    }

    /// <summary>A keyframe of a time animation; its property values are kept by index.</summary>
    public class TimeKeyframeClass : IAGKeyframe
    {
        private readonly SortedDictionary<int, object> m_values = new SortedDictionary<int, object>();

        public double TimeStamp { get; set; }

        public ILongArray ActiveProperties { get { return new PropertyIndexes(m_values.Count); } }

        public object get_PropertyValue(int propertyIndex)
        {
            object value;
            return m_values.TryGetValue(propertyIndex, out value) ? value : null;
        }

        public void set_PropertyValue(int propertyIndex, object value)
        {
            m_values[propertyIndex] = value;
        }

        private sealed class PropertyIndexes : ILongArray
        {
            public PropertyIndexes(int count)
            {
                Count = count;
            }

            public int Count { get; private set; }
        }
    }

    /// <summary>Plays animation tracks in the environment that it is given (see AGAnimationEnvironmentClass); pause and stop reach that environment.</summary>
    public class AGAnimationUtilsClass : IAGAnimationPlayer
    {
        private AGAnimationEnvironmentClass m_environment;

        /// <summary>
        /// cancelTracker is ignored in this stub, while in ArcObjects it lets a playing animation
        /// be cancelled. The cast also throws for any environment other than
        /// AGAnimationEnvironmentClass.
        /// </summary>
        public void PlayAnimation(IAGAnimationTracks tracks, IAGAnimationEnvironment environment, object cancelTracker)
        {
            m_environment = (AGAnimationEnvironmentClass)environment;
            m_environment.Play(tracks);
        }

        public void PauseAnimation()
        {
            if (m_environment != null) m_environment.Pause();
        }

        public void StopAnimation()
        {
            if (m_environment != null) m_environment.Stop();
        }
    }
}
