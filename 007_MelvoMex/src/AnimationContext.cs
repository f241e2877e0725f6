/*
 * Plays a raster catalog layer's time extent as a time animation through ArcMap's animation
 * extension. StartAnimation first rebuilds the extension's tracks as one time track with two
 * keyframes holding the extent's start and end, sets the frame count and duration from
 * TimeInterval, and then starts a player that loops forward. UpdateAnimationTracks later rewrites
 * those two keyframe dates when the layer's extent changes. The other members read state back from
 * the extension, its first track and that track's keyframes. Pause and stop act only on the player
 * created by the latest play call.
 */
namespace MelvoMex
{
    using System;
    using ESRI.ArcGIS.Animation;
    using ESRI.ArcGIS.ArcMapUI;
    using ESRI.ArcGIS.Carto;
    using FenteLio.MelvoMex;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.Display;
    using MelvoMex.Utils;

    /// <summary>
    /// Holds only the application, the latest player and the frame interval. Every other piece of
    /// animation state lives in the animation extension, which is looked up again by
    /// FindAnimationExtension on each call.
    /// </summary>
    public class AnimationContext : IAnimationContext
    {
        private const string ANIMATION_TRACK_NAME = "Time track 1";

        /// <summary>
        /// Set by PlayInitializedAnimation. It stays null until StartAnimation or ResumeAnimation
        /// has run, so PauseAnimation and StopAnimation do nothing before then.
        /// </summary>
        private IAGAnimationPlayer m_animationPlayer;

        public AnimationContext(IApplication app)
        {
            if (app == null)
            {
                throw new ArgumentNullException("app");
            }
            this.Application = app;
        }

        private IApplication Application { get; set; }

        /// <summary>
        /// Frame step in minutes. UpdateAnimationDuration divides the extent's length by it, and
        /// each keyframe stores it with a minutes unit, so set it before StartAnimation.
        /// </summary>
        public double TimeInterval { get; set; }

        /// <summary>
        /// When the layer's full extent is null or empty, initialization returns early and the
        /// existing tracks are played unchanged.
        /// </summary>
        public void StartAnimation(IGdbRasterCatalogLayer rasterCatalogLayer)
        {
            this.InitializeAnimation(rasterCatalogLayer);
            this.PlayInitializedAnimation();
        }

        public bool IsPlayingUninitialized
        {
            get
            {
                IAnimationExtension animationExtension = this.FindAnimationExtension();
                // Uninitialised is the state None or Stopped. This property throws if the
                // animation extension is not loaded.
                return animationExtension.AnimationEnvironment.State == esriAnimationState.esriAnimationStateNone ||
                    animationExtension.AnimationEnvironment.State == esriAnimationState.esriAnimationStateStopped;
            }
        }

        public bool IsPlayingPaused
        {
            // Dereferences the extension without a null check, so it fails just as
            // IsPlayingUninitialized does when the extension is not loaded.
            get { return this.FindAnimationExtension().AnimationEnvironment.State == esriAnimationState.esriAnimationStatePaused; }
        }

        /// <summary>
        /// Re-reads the layer's full extent and moves the keyframes of the existing first track to
        /// it. A null or empty extent, or no track at all, leaves everything as it was.
        /// </summary>
        public void UpdateAnimationTracks(IGdbRasterCatalogLayer rasterCatalogLayer)
        {
            ITimeData timeDataLayer = (ITimeData)rasterCatalogLayer;
            ITimeExtent fullTimeExtent = timeDataLayer.GetFullTimeExtent();

            if (fullTimeExtent == null || fullTimeExtent.Empty)
            {
                return;
            }

            IAnimationExtension animationExtension = this.FindAnimationExtension();
            IAGAnimationTracks tracks = animationExtension.AnimationTracks;

            // Only the first track is touched. This assumes InitializeAnimation has already built
            // the single time track; with no track, the update is skipped.
            IAGAnimationTrack animationTrack = tracks.TrackCount > 0 ? (IAGAnimationTrack)tracks.AGTracks.get_Element(0) : null;
            if (animationTrack == null)
            {
                return;
            }
            // The frame count is recomputed and the extension notified only when a keyframe date
            // actually changed.
            if (this.UpdateAnimationTrack(animationTrack, fullTimeExtent))
            {
                UpdateAnimationDuration(animationExtension, fullTimeExtent, this.TimeInterval);
                animationExtension.AnimationContentsModified();
            }
        }

        public void PauseAnimation()
        {
            if (this.m_animationPlayer != null)
            {
                this.m_animationPlayer.PauseAnimation();
            }
        }

        /// <summary>
        /// Starts a new player over the same tracks and environment rather than resuming through
        /// the stored player.
        /// </summary>
        public void ResumeAnimation()
        {
            this.PlayInitializedAnimation();
        }

        public void StopAnimation()
        {
            if (this.m_animationPlayer != null)
            {
                this.m_animationPlayer.StopAnimation();
            }
        }

        public void ClearAnimation()
        {
        }

        /// <summary>
        /// Order matters here: the display gets the layer's time reference, time is enabled on the
        /// layer, the full extent is read, and only then are the tracks replaced. An empty extent
        /// returns before any track is removed.
        /// </summary>
        private void InitializeAnimation(IGdbRasterCatalogLayer rasterCatalogLayer)
        {
            // The active view's screen display is given the result of CommonUtils.CloneObject
            // applied to the layer's time reference, so display times are read with the same
            // reference as the layer.
            ITimeTableDefinition tableDef = ((ITimeTableDefinition)rasterCatalogLayer);
            ((ITimeDisplay) ((IMxDocument) this.Application.Document).ActiveView.ScreenDisplay).TimeReference =
                CommonUtils.CloneObject<ITimeReference>(tableDef.TimeReference);

            IAnimationExtension animationExtension = this.FindAnimationExtension();
            IAGAnimationTracks tracks = animationExtension.AnimationTracks;

            ITimeData timeDataLayer = (ITimeData)rasterCatalogLayer;
            // Time stays switched on for the layer even when the method then returns early.
            timeDataLayer.UseTime = true;
            ITimeExtent fullTimeExtent = timeDataLayer.GetFullTimeExtent();

            if (fullTimeExtent == null || fullTimeExtent.Empty)
            {
                return;
            }

            // Tracks of any kind are discarded, which leaves exactly one track. Index 0 is what
            // UpdateAnimationTracks and the read-back properties rely on.
            tracks.RemoveAllTracks();
            IAGAnimationTrack newAnimationTrack = this.CreateAnimationTrack(fullTimeExtent);
            // The new track shares the collection's object container before it is added.
            newAnimationTrack.AnimationObjectContainer = tracks.AnimationObjectContainer;
            tracks.AddTrack(newAnimationTrack);

            UpdateAnimationDuration(animationExtension, fullTimeExtent, this.TimeInterval);
            animationExtension.AnimationContentsModified();
        }

        private static void UpdateAnimationDuration(
            IAnimationExtension animationExtension, 
            ITimeExtent fullTimeExtent, double timeInterval)
        {
            if (!fullTimeExtent.Empty)
            {
                animationExtension.AnimationEnvironment.PlayType = esriAnimationPlayType.esriAnimationPlayTypeRewind;
                // Adds one frame so that both ends are included. For example, a 60-minute extent
                // with a 15-minute interval gives 60 / 15 = 4, Ceiling gives 4, plus 1 gives 5
                // frames. A 70-minute extent gives 4.67, which rounds up to 5, plus 1 gives 6.
                double frames = Math.Ceiling(fullTimeExtent.EndTime.SubtractTime(fullTimeExtent.StartTime).QueryTotalMinutes() / timeInterval) + 1d;
                animationExtension.AnimationEnvironment.NumberofFrames = (int)frames;
                // Half a unit of duration per frame, so 5 frames play over 2.5.
                double animationDuration = frames * 0.5;
                animationExtension.AnimationEnvironment.AnimationDuration = animationDuration;
            }
        }

        private IAGAnimationTrack CreateAnimationTrack(ITimeExtent fullTimeExtent)
        {
            // Builds a time-type track whose keyframe 0 sits at relative time 0.0 with the start
            // date and whose keyframe 1 sits at 1.0 with the end date. An empty extent would give
            // both keyframes the current UTC time.
            IAGAnimationType animationType = new AnimationTypeTimeClass();
            IAGAnimationTrack animationTrack = new AGAnimationTrackClass();
            IAGAnimationTrackKeyframes animKeyFrames = (IAGAnimationTrackKeyframes)animationTrack;

            animationTrack.AnimationType = animationType;
            animationTrack.Name = ANIMATION_TRACK_NAME;
            DateTime now = DateTime.Now.ToUniversalTime();

            InsertKeyFrame(
                fullTimeExtent.Empty
                    ? CommonUtils.CreateTime(now)
                    : fullTimeExtent.StartTime, 0.0d,
                animKeyFrames, this.TimeInterval);

            InsertKeyFrame(
				fullTimeExtent.Empty
					? CommonUtils.CreateTime(now)
					: fullTimeExtent.EndTime, 1.0d,
                animKeyFrames, this.TimeInterval);

            // The active view is attached before AssignTimeRange is called on the track's time
            // type.
            animationTrack.AttachObject(((IMxDocument) this.Application.Document).ActiveView);
            ((IAnimationTypeTime)animationTrack.AnimationType).AssignTimeRange(animationTrack);

            // The changed flag is ignored here. The call only writes the two dates again, in the
            // same whole-second form.
            this.UpdateAnimationTrack(animationTrack, fullTimeExtent);

            return animationTrack;
        }

        /// <summary>
        /// Uses the non-short-circuit "|" so both keyframes are always compared and updated. "||"
        /// would skip the end keyframe whenever the start one changed.
        /// </summary>
        private bool UpdateAnimationTrack(IAGAnimationTrack animationTrack, ITimeExtent fullTimeExtent)
        {
            DateTime now = DateTime.Now.ToUniversalTime();
            IAGAnimationTrackKeyframes animKeyFrames = (IAGAnimationTrackKeyframes)animationTrack;
            return UpdateKeyFrame(animKeyFrames.get_Keyframe(0), fullTimeExtent.Empty
                    ? CommonUtils.CreateTime(now)
                    : fullTimeExtent.StartTime)
                   | UpdateKeyFrame(animKeyFrames.get_Keyframe(1), fullTimeExtent.Empty
                    ? CommonUtils.CreateTime(now)
                    : fullTimeExtent.EndTime);
        }

        /// <summary>
        /// Appends a keyframe with property 0 set to the absolute time as DateTime.ToBinary,
        /// property 1 set to the interval, and property 2 set to the minutes unit. Fractional
        /// seconds are dropped and the DateTime kind is left unspecified.
        /// </summary>
        private static void InsertKeyFrame(ITime absoluteTime, double relativeTime, IAGAnimationTrackKeyframes animationTrackKeyFrames, double timeInterval)
        {
            IAGKeyframe keyFrame = new TimeKeyframeClass();
            animationTrackKeyFrames.InsertKeyframe(keyFrame, -1);
            keyFrame.TimeStamp = relativeTime;
            keyFrame.set_PropertyValue(0, new DateTime(absoluteTime.Year, absoluteTime.Month, absoluteTime.Day,
                absoluteTime.Hour, absoluteTime.Minute, absoluteTime.Second).ToBinary());
            keyFrame.set_PropertyValue(1, timeInterval);
            keyFrame.set_PropertyValue(2, esriTimeUnits.esriTimeUnitsMinutes);
        }

        /// <summary>
        /// Returns true when the stored date is missing or differs from the given time truncated to
        /// whole seconds, and in that case writes the new value. For example, a stored value of
        /// 10:00:00 against a time of 10:00:00.7 compares equal and returns false.
        /// </summary>
        private static bool UpdateKeyFrame(IAGKeyframe keyframe, ITime absoluteTime)
        {
            DateTime? keyFrameDate = GetDateTimeFromBinaryObject(keyframe.get_PropertyValue(0));
            DateTime currentDate = new DateTime(absoluteTime.Year, absoluteTime.Month, absoluteTime.Day,
                absoluteTime.Hour, absoluteTime.Minute, absoluteTime.Second);

            if (!keyFrameDate.HasValue || currentDate != keyFrameDate)
            {
                keyframe.set_PropertyValue(0, currentDate.ToBinary());
                return true;
            }

            return false;
        }

        /// <summary>
        /// A new player is created on every call and stored in the field, so later pause and stop
        /// calls reach only the most recent one.
        /// </summary>
        private void PlayInitializedAnimation()
        {
            IAnimationExtension animationExtension = this.FindAnimationExtension();
            if (animationExtension == null)
            {
                throw new Exception("No animation exception was found");
            }

            IAGAnimationEnvironment environment = animationExtension.AnimationEnvironment;
            environment.PlayMode = esriAnimationPlayMode.esriAnimationLoopForward;

            this.m_animationPlayer = new AGAnimationUtilsClass();

            this.m_animationPlayer.PlayAnimation(animationExtension.AnimationTracks, environment, null);
        }

        /// <summary>
        /// The "as" cast yields null when the extension is not loaded or does not implement
        /// IAnimationExtension. Several callers dereference the result without checking.
        /// </summary>
        private IAnimationExtension FindAnimationExtension()
        {
            UID animationExtensionUID = new UIDClass();
            animationExtensionUID.Value = "esriAnimation.AnimationExtension";
            IAnimationExtension animationExtension = this.Application.FindExtensionByCLSID(animationExtensionUID) as IAnimationExtension;
            return animationExtension;
        }

        /// <summary>
        /// DateTime.MinValue stands for "no start". That happens when there is no track, fewer than
        /// two keyframes, no active properties, or property 0 does not hold a long.
        /// </summary>
        public DateTime AnimationStart
        {
            get
            {
                IAGAnimationTrack animationTrack = this.GetExistingAnimationTrack();
                if (animationTrack == null)
                {
                    return DateTime.MinValue;
                }

                IAGAnimationTrackKeyframes keyframes = (IAGAnimationTrackKeyframes)animationTrack;
                if (keyframes.KeyframeCount < 2)
                {
                    return DateTime.MinValue;
                }

                IAGKeyframe startKeyframe = keyframes.get_Keyframe(0);
                if (startKeyframe.ActiveProperties.Count == 0)
                {
                    return DateTime.MinValue;
                }

                DateTime? valueOrDefault = GetDateTimeFromBinaryObject(startKeyframe.get_PropertyValue(0));
                if (!valueOrDefault.HasValue)
                {
                    return DateTime.MinValue;
                }

                return valueOrDefault.GetValueOrDefault();
            }
        }

        private IAGAnimationTrack GetExistingAnimationTrack()
        {
            IAnimationExtension animationExtension = this.FindAnimationExtension();
            IAGAnimationTracks tracks = animationExtension.AnimationTracks;

            return tracks.TrackCount > 0 ? (IAGAnimationTrack)tracks.AGTracks.get_Element(0) : null;
        }

        public DateTime AnimationEnd
        {
            get
            {
                IAGAnimationTrack animationTrack = this.GetExistingAnimationTrack();
                if (animationTrack == null)
                {
                    return DateTime.MinValue;
                }

                IAGAnimationTrackKeyframes keyframes = (IAGAnimationTrackKeyframes)animationTrack;
                if (keyframes.KeyframeCount < 2)
                {
                    return DateTime.MinValue;
                }

                // The end comes from the last keyframe rather than from index 1, which matches
                // what InsertKeyFrame appends when the track has exactly two keyframes.
                IAGKeyframe endKeyframe = keyframes.get_Keyframe(keyframes.KeyframeCount - 1);
                if (endKeyframe.ActiveProperties.Count == 0)
                {
                    return DateTime.MinValue;
                }

                DateTime? valueOrDefault = GetDateTimeFromBinaryObject(endKeyframe.get_PropertyValue(0));
                if (!valueOrDefault.HasValue)
                {
                    return DateTime.MinValue;
                }

                return valueOrDefault.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Reads the time shown by the track's current view. It returns DateTime.MinValue when
        /// there is no track, the view has no map time display, or the displayed time is not a
        /// single instant.
        /// </summary>
        public DateTime CurrentAnimationTime
        {
            get
            {
                IAGAnimationTrack animationTrack = this.GetExistingAnimationTrack();
                if (animationTrack == null)
                {
                    return DateTime.MinValue;
                }

                IMapTimeDisplay timeDisplay = animationTrack.AnimationObjectContainer.CurrentView as IMapTimeDisplay;
                if (timeDisplay == null)
                {
                    return DateTime.MinValue;
                }

                ITimeInstant timeInstant = timeDisplay.TimeValue as ITimeInstant;
                if (timeInstant == null)
                {
                    return DateTime.MinValue;
                }

                // The conversion works on a copy, not on the display's own time instance.
                timeInstant = (ITimeInstant) ((IClone)timeInstant).Clone();

                return CommonUtils.FromTime(timeInstant.Time);
            }
        }

        /// <summary>
        /// The fraction of the run played so far. For example, a PlayTime of 1.25 with an
        /// AnimationDuration of 2.5 gives 0.5.
        /// </summary>
        public double PlayProgress
        {
            get
            {
                IAGAnimationEnvironment environment = this.FindAnimationExtension().AnimationEnvironment;
                this.GetExistingAnimationTrack();
                return environment.PlayTime / environment.AnimationDuration;
            }
        }

        /// <summary>
        /// Returns null for any value that is not a boxed long, including null. Otherwise it
        /// decodes the value with DateTime.FromBinary, the reverse of the ToBinary calls above.
        /// </summary>
        private static DateTime? GetDateTimeFromBinaryObject(object binaryDateTimeObject)
        {
            long? binaryToDateTime = binaryDateTimeObject as long?;
            if (!binaryToDateTime.HasValue)
            {
                return null;
            }

            return new DateTime?(DateTime.FromBinary(binaryToDateTime.Value));
        }
    }
}
