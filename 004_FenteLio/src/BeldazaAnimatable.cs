/*
 * Declares the contracts that make up an animation. An animatable is bound to a definition and an
 * application, can be validated and can build a start snapshot while reporting to a progress bar.
 * It has hooks for animation start, for each file service event and for animation end. A cluster
 * groups animatables under one definition, and a progressor exposes its mode and animator and
 * builds a progress control.
 */
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using System.Collections.Generic;
using System;

namespace FenteLio
{
    public interface IBeldazaAnimatable
    {
        IBeldazaAnimatableDefinition Definition { get; set; }
        IBeldazaApplication Application { get; set; }
        void Validate();
        void CreateStartSnapshot(ISmartProgressBar progressBar);
        void OnAnimationStart();
        void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e);
        void OnAnimationEnd();
    }

    /// <summary>
    /// Disposable, so callers that create a cluster are expected to dispose it once the animation
    /// is done.
    /// </summary>
    public interface IBeldazaAnimatableClaster : IDisposable
    {
        IBeldazaAnimatableDefinition AnimatableDefinition { get; }
        List<IBeldazaAnimatable> Animatables { get; }
        /// <summary>
        /// Removal is chosen by type argument rather than by instance, and T must itself be an
        /// IBeldazaAnimatable.
        /// </summary>
        void RemoveAnimatable<T>() where T : IBeldazaAnimatable;
        void StartAnimation(ISmartProgressBar progressBar);
        void StopAnimation();
    }

    public interface IBeldazaAnimatableDefinition
    {
        IBeldazaFileChangeEventProcessor EventProcessor { get; }
        /// <summary>
        /// The start and the end are given as separate DateTime values rather than as one interval
        /// object.
        /// </summary>
        DateTime GetAnimatableStart();
        DateTime GetAnimatableEnd();
        void ValidateAnimatable();
    }

    public interface IBeldazaAnimatableProgressor : IDisposable
    {
        AnimationMode AnimationMode { get; }
        IBeldazaAnimator Animator { get; }
        string GetAnimationTypeName();
        IBeldazaAnimationProgressControl CreateControl();
        void Start();
        void Stop();
    }

    public interface IBeldazaAnimatableWithProgressor
    {
        IBeldazaAnimatableProgressor Progressor { get; }
    }
}
