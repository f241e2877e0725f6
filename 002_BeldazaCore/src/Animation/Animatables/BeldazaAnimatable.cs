/*
 * Base for animatable items that build a start snapshot from the current application state.
 * Callers set Application and may set Definition, then call CreateStartSnapshot, which runs
 * Validate, Initialize, ValidateInitialized and the subclass's DoCreateStartSnapshot in that fixed
 * order. Validate falls back to CreateDefaultDefinition when no definition was set, then lets the
 * definition and the subclass run their own checks. The protected shortcuts read animation mode,
 * map representation, structure and stored settings through Application on every access, so they
 * need Application set and a current project loaded. Subclasses also handle the animation start,
 * file service and animation end notifications.
 */
using System;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.ProgressBar;
using MelvoMex.Utils;

namespace Beldaza.Core.Animation.Animatables
{
    public abstract class BeldazaAnimatable : IBeldazaAnimatable
    {
        protected ISmartSynchronizationContext SynchronizationContext { get; private set; }

        protected BeldazaAnimatable()
        {
            SynchronizationContext = new SmartSynchronizationContext();
        }

        public IBeldazaApplication Application { get; set; }

        public IBeldazaAnimatableDefinition Definition { get; set; }

        protected AnimationMode AnimationMode
        {
            get { return Application.Settings.StoredSettings.General.AnimationMode; }
        }

        protected IBeldazaProjectMapRepresentation MapRepresentation
        {
            get { return Application.ProjectRepository.CurrentProject.MapRepresentation; }
        }

        protected IBeldazaStructure Structure
        {
            get { return Application.ProjectRepository.CurrentProject.Structure; }
        }

        protected IBeldazaSettingsVersion Settings
        {
            get { return Application.Settings.StoredSettings; }
        }

        public void CreateStartSnapshot(ISmartProgressBar progressBar)
        {
            // A missing progress bar is replaced by a DummyProgressBar, so DoCreateStartSnapshot
            // always receives an instance.
            if (progressBar == null) progressBar = new DummyProgressBar();
            Validate();
            Initialize();
            ValidateInitialized();
            DoCreateStartSnapshot(progressBar);
        }

        protected virtual void Initialize()
        {
        }

        public virtual void Validate()
        {
            if (Application == null) throw new InvalidOperationException("Application is not specified");
            // A default is created only when none was set, so a definition assigned beforehand is
            // kept.
            if (Definition == null) Definition = CreateDefaultDefinition();
            if (Definition == null) throw new InvalidOperationException("Definition is not specified");

            Definition.ValidateAnimatable();

            DoCustomValidation();
        }

        protected virtual IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return null;
        }

        protected abstract void DoCustomValidation();

        protected virtual void ValidateInitialized()
        {
        }

        protected abstract void DoCreateStartSnapshot(ISmartProgressBar progressBar);

        public abstract void OnAnimationStart();

        public abstract void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e);

        public abstract void OnAnimationEnd();
    }
}
