/*
 * Coordinates a whole animation session in the host map application. Starting first checks that
 * every project feature class matches the spatial reference in the settings. It then hides the
 * time slider, listens for project closing, and clears dynamic data inside an edit operation. Next
 * it builds and starts the targets with a status-bar progress bar. If an animatable supplies a
 * progressor, that progressor is started and shown in a dockable window. Any failure during start
 * calls StopAnimation before rethrowing. StopAnimation tolerates a partly started session because
 * it checks Progressor for null.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation.GUI;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core.Properties;
using MelvoMex.Editing;
using MelvoMex.Gui;

namespace Beldaza.Core.Animation
{
    public class BeldazaAnimator : IBeldazaAnimator
    {
        //static
        private const string ANIMATION_WINDOW_GUID = "09B4377A-C546-4eb3-A6F5-18AE39AAAF04";

        //ctor
        public BeldazaAnimator()
        {
            // InitializeAnimationTargets casts Targets to BeldazaAnimationTargets, so assigning
            // any other implementation makes StartAnimation fail with InvalidCastException.
            Targets = new BeldazaAnimationTargets();
        }
        
        //API
        public IBeldazaApplication Application { get; set; }

        private IBeldazaProjectRepository Repository
        {
            get { return Application.ProjectRepository; } 
        }

        public IBeldazaAnimationTargets Targets { get; set; }

        public IBeldazaAnimatableProgressor Progressor { get; private set; }

        public void StartAnimation()
        {
            // Set before the try block, so the project-closing handler and the catch paths see a
            // running session; StopAnimation sets it back to false.
            IsAnimating = true;
            try
            {
                ValidateProject();
                PrepareProject();
                InitializeAnimationTargets();
                StartAnimatables();
                InitializeProgressTracking();
                if (Progressor != null)
                    ShowVisualProgressWindow();
                Application.ProjectRepository.CurrentProject.MapRepresentation.ZoomToDynamicRainLayerInMap();
            }
            catch (COMException e)
            {
                //occur if no write access
                StopAnimation();
                // The cast is unchecked because the constant exceeds int.MaxValue and must wrap to
                // a negative int to compare with COMException.ErrorCode. Only this exact code is
                // translated; every other COM error is rethrown unchanged.
                if (e.ErrorCode == unchecked((int)2147746349))
                    throw new NoWriteAccessToDataException();
                throw;
            }
            catch
            {
                // Every other failure also stops the session, so the closing handler and
                // subscriptions are released before the exception propagates.
                StopAnimation();
                throw;
            }
        }

        /// <summary>
        /// Builds one animatable's snapshot without starting subscriptions or setting IsAnimating.
        /// It refuses while a session runs, and it clears dynamic data just as StartAnimation does.
        /// </summary>
        public void StartSingleAnimatableAsStatic(IBeldazaAnimatable animatable)
        {
            if(IsAnimating)
                throw new InvalidOperationException("Can't perform this operation while animation is in process");
            ResetProject();
            animatable.Validate();
            using(var progressBar = ((ISmartApplicationContext)Application.ApplicationContext).CreateStatusBarConnectedProgressBar())
                animatable.CreateStartSnapshot(progressBar);
        }

        private void ValidateProject()
        {
            //validation: project SR
            var sr = Application.Settings.StoredSettings.General.SpatialReference;
            // A missing spatial reference in the settings is reported as a validation error before
            // anything else is checked.
            if (sr == null)
                throw new ValidationException(Resources.NO_SPATIAL_REFERENCE_EXISTS_IN_SETTINGS);

            //validation: all existing SR
            foreach (var elem in Repository.CurrentProject.Structure.Elements)
                if (elem.EsriFeatureClass != null)
                {
                    // Elements without a feature class are skipped; the first mismatch throws with
                    // both reference names and the class alias.
                    var featureClass = elem.EsriFeatureClass;
                    var sr2 = ((IGeoDataset)featureClass).SpatialReference;
                    if (!CompareSpatialRefs(sr, sr2))
                        throw new ValidationException(
                                 string.Format(Resources.SPATIAL_REFERENCE_DIFFERS,
                                        sr2.Name, featureClass.AliasName, sr.Name));
                }
        }

        /// <summary>
        /// Compares through IClone.IsEqual. If the source is not IClone, the result is true only
        /// when the target is also not IClone, for example when both are null.
        /// </summary>
        private bool CompareSpatialRefs(ESRI.ArcGIS.Geometry.ISpatialReference sourceSR, ESRI.ArcGIS.Geometry.ISpatialReference targetSR)
        {
            //clone sr and calcualte
            var cloneSourceSR = sourceSR as IClone;
            var cloneTargetSR = targetSR as IClone;
            if (cloneSourceSR == null)
                return cloneTargetSR == null;
            return cloneSourceSR.IsEqual(cloneTargetSR);
        }

        private void PrepareProject()
        {
            HideTimeSliderWindowIfAny();
            // Removed again in StopAnimation, so every start must be paired with a stop.
            Repository.ProjectClosing += RepositoryOnProjectClosing;
            ResetProject();
        }

        private void HideTimeSliderWindowIfAny()
        {
            var timeSliderCommand =
                ((ISmartApplicationContext) Application.ApplicationContext).GetCommandItem(
                    typeof(ESRI.ArcGIS.ArcMapUI.TimeSliderWindowCommandClass).GUID.ToString("B"));
            // The command is executed only when it exists and reports Checked.
            if (timeSliderCommand != null && timeSliderCommand.Command != null && timeSliderCommand.Command.Checked)
                timeSliderCommand.Execute();
        }

        private void ResetProject()
        {
            Repository.CurrentProject.MapRepresentation.AddToMap();

            // Dynamic data is cleared inside an edit operation on the dynamic workspace. On any
            // exception the edit is aborted and the exception is swallowed, so callers continue
            // even if clearing failed.
            var op = SmartEditingOperation.Create(Repository.CurrentProject.Structure.DynamicWorkspace);
            op.ApplicationContext = (ISmartApplicationContext) Application.ApplicationContext;
            try
            {
                op.StartEditing();
                Repository.CurrentProject.Structure.ClearDynamicData();
                op.StopEditing(Resources.CLEAR_DYNAMIC_DATA_OPERATION);
            }
            catch (Exception)
            {
                op.AbortEditing();
            }
        }

        private void RepositoryOnProjectClosing(object sender, EventArgs eventArgs)
        {
            if(IsAnimating)
                StopAnimation();
        }

        /// <summary>
        /// Application is assigned through the concrete type, because the targets need it before
        /// ConstructAnimationTargets runs.
        /// </summary>
        private void InitializeAnimationTargets()
        {
            //trick
            ((BeldazaAnimationTargets) Targets).Application = Application;
            Targets.ConstructAnimationTargets();
        }

        private void StartAnimatables()
        {
            using(var progressBar = ((ISmartApplicationContext) Application.ApplicationContext).CreateStatusBarConnectedProgressBar())
                Targets.StartAnimation(progressBar);
        }

        private void InitializeProgressTracking()
        {
            // Reset first, so a run without a progressable animatable leaves Progressor null; that
            // skips the window here and the progressor steps in StopAnimation.
            Progressor = null;
            var progressableAnimatable = Targets.TryGetProgressable();
            if(progressableAnimatable==null)
                return;
            Progressor = progressableAnimatable.Progressor;
            Progressor.Start();
        }

        private void ShowVisualProgressWindow()
        {
            // The window's UserData is cast to BeldazaAnimationInfoControlSwitcher and given the
            // progressor; the window is shown and tab-docked only if it is hidden.
            var window = ((ISmartApplicationContext) Application.ApplicationContext).GetDockableWindow(ANIMATION_WINDOW_GUID);
            ((BeldazaAnimationInfoControlSwitcher)window.UserData).UpdateProgressor(Progressor);
            if (!window.IsVisible())
            {
                window.Show(true);
                window.Dock(ESRI.ArcGIS.Framework.esriDockFlags.esriDockTabbed);
            }
        }

        public bool IsAnimating { get; private set; }

        /// <summary>
        /// The progressor is stopped and detached from the window before it is disposed, and
        /// targets are stopped afterwards.
        /// </summary>
        public void StopAnimation()
        {
            IsAnimating = false;
            Repository.ProjectClosing -= RepositoryOnProjectClosing;
            if(Progressor!=null)
            {
                Progressor.Stop();
                HideVisualProgressWindow();
                Progressor.Dispose();
            }
            StopAnimatables();
            Progressor = null;
        }

        private void StopAnimatables()
        {
            Targets.StopAnimation();
        }

        private void HideVisualProgressWindow()
        {
            // The progressor is cleared from the switcher only when the window is visible.
            var window = ((ISmartApplicationContext) Application.ApplicationContext).GetDockableWindow(ANIMATION_WINDOW_GUID);
            if (window.IsVisible())
            {
                window.Show(false);
                ((BeldazaAnimationInfoControlSwitcher) window.UserData).UpdateProgressor(null);
            }
        }
    }
}
