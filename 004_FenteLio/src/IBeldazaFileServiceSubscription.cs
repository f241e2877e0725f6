/*
 * Declares a disposable subscription. Animatables declare interest in it, either directly or with
 * a callback that assigns a file service; subscribing is then started, completed and ended.
 */
using System;

namespace FenteLio
{
    public interface IBeldazaFileServiceSubscription : IDisposable
    {
        void DeclareSubscriptionInterest(IBeldazaSingleFileSourceAnimatable animatable);
        void DeclareSubscriptionInterest(IBeldazaAnimatable animatable, Action<IBeldazaAnimatable, IBeldazaFileService> fileServiceAssigner);
        void StartSubscribing();
        void CompleteSubscribing();
        void Unsubscribe();
        IBeldazaFileService FileService { get; set; }
    }
}
