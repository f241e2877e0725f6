/*
 * Loads point measurement data into the database before animation playback. When the start
 * snapshot is made, it first reads all point sensors from the structure into PointSensors. Inside
 * an editing operation on the dynamic workspace, it then builds a batch uploader from this
 * object's structure, file service, settings, definition and those sensors, and uploads the
 * selected files.
 */
using System;
using Beldaza.Core.Model.PointSensors;
using System.Collections.Generic;
using System.Linq;
using MelvoMex.Editing;
using Beldaza.Core;
using Beldaza.Core.Animation;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.FileSystem.PointMeasurement;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    public abstract class BeldazaPointMeasurementsAnimatable : BeldazaSingleFileSourceAnimatable, IBeldazaPointMeasurementsAnimatable
    {
        protected BeldazaPointMeasurementsAnimatable()
        {
            SettingsValidator = new BeldazaPointMeasurementSettingsValidator();
            // Starts empty so PointSensors is not null before a snapshot replaces it with the
            // loaded list.
            PointSensors = new List<IBeldazaPointSensor>();
        }

        #region Public Methods

        protected override void DoCreateStartSnapshot(ISmartProgressBar progressBar)
        {
            // Sensors must be collected first: the uploader built next filters file content by
            // them and maps each series to a sensor ID.
            CollectPointMeasurementIds();
            LoadAnimatedItemsWithinEditOperation(progressBar);
        }

        #endregion Public methods

        #region Properties

        /// <summary>
        /// Gets or sets the settings validator.
        /// </summary>
        /// <value>The settings validator.</value>
        protected BeldazaPointMeasurementSettingsValidator SettingsValidator { get; private set; }

        protected IDatabaseElement PointMesurementElement
        {
            get { return Structure["PointSensors"]; }
        }

        protected IDatabaseElement PointTimeSerieElement
        {
            get { return Structure["PointSensorTimeSeries"]; }
        }

        /// <summary>
        /// Gets or sets the animated point sensors.
        /// </summary>
        /// <value>The animated point sensors.</value>
        protected IList<IBeldazaPointSensor> PointSensors { get; private set; }

        #endregion

        #region Protected methods

        protected override void DoCustomValidation()
        {
        }

        #endregion Protected methods

        #region Private methods

        private void LoadAnimatedItemsWithinEditOperation(ISmartProgressBar progressBar)
        {

            SmartEditingOperation op =
                SmartEditingOperation.CreateWithoutEditorIfPossible(Structure.DynamicWorkspace);

            op.ApplicationContext = Application.ApplicationContext;
            try
            {
                op.StartEditing();
                LoadAnimatedItems(progressBar);
                // The edit is committed under the upload operation's resource text only after
                // every file is processed. Any exception reaching here aborts the edit and is
                // rethrown. IOExceptions caught inside the uploader never reach here, so they
                // leave the other files' rows committed.
                op.StopEditing(Beldaza.Core.Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
            }
            catch (Exception)
            {
                op.AbortEditing();
                throw;
            }
        }

        private void CollectPointMeasurementIds()
        {
            BeldazaPointSensorDataset pointMeasurementDataset = new BeldazaPointSensorDataset(Structure);
            pointMeasurementDataset.LoadData();

            // ToList materialises the items into a list before the dataset is disposed on the next
            // line.
            PointSensors = pointMeasurementDataset.Items.ToList();
            pointMeasurementDataset.Dispose();
        }

        private void LoadAnimatedItems(ISmartProgressBar progressBar)
        {
            IBeldazaAnimationDataBatchUploader uploader = CreateAnimationDataUploader(progressBar);
            uploader.UploadAll();
        }

        private IBeldazaAnimationDataBatchUploader CreateAnimationDataUploader(ISmartProgressBar progressBar)
        {
            var uploader = new BeldazaPointMeasurementsDataBatchUploader
                               {
                                   Structure = Structure,        
                                   FileService = FileService,
                                   Settings = Application.Settings.StoredSettings,
                                   AnimatableDefinition = Definition,
                                   PointSensors = PointSensors,
                                   ProgressBar = progressBar
                               };
            return uploader;
        }
        #endregion Private methods

    }
}
