using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace FenteLio
{
    /// <summary>
    /// Loads the files for one animation in one pass; file system exceptions are gathered in
    /// FileSystemExceptionsThrownDuringUploading rather than ending the run.
    /// </summary>
    public interface IBeldazaAnimationDataBatchUploader
    {
        IBeldazaStructure Structure { get; set; }
        IBeldazaSettingsVersion Settings { get; set; }
        ISmartProgressBar ProgressBar { get; set; }
        void UploadAll();
        IList<Exception> FileSystemExceptionsThrownDuringUploading { get; }
    }

    public interface IBeldazaForecastAnimationDataBatchUploader : IBeldazaAnimationDataBatchUploader
    {
        /// <summary>
        /// Date of the last live raster, which tells the uploader where live data ends and forecast
        /// data begins.
        /// </summary>
        DateTime LastRealtimeDate { get; set; }
    }

    /// <summary>
    /// Adds one raster file at a time to the target catalog element while an animation runs.
    /// </summary>
    public interface IBeldazaDynamicRasterUpdater
    {
        IRasterCatalogElement TargetCatalogElement { get; set; }
        void Upload(string filePath);
        IDefaultRasterTimeSpanProvider DefaultRasterTimeSpanProvider { get; set; }
    }

    public interface IBeldazaAnimationFrame
    {
        DateTime AnimationStart { get; }
        DateTime AnimationEnd { get; }
        DateTime AnimationCurrent { get; }
    }

    public interface IBeldazaAnimationProgressControl
    {
        void OnCreate(IBeldazaAnimatableProgressor progressor);
        void OnDestroy();
        Control Control { get; }
    }

    /// <summary>
    /// Stored as a short. Unknown is zero, so a value that was never set reads as Unknown.
    /// </summary>
    public enum DynamicDataSource : short
    {
        /// <summary>
        /// Unknown ground truth. This value is invalid and should not occure.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Will be counted against real time rainfall field. 
        /// </summary>
        RealTime,
        
        /// <summary>
        /// Will be counted against rainfall forecast field. 
        /// </summary>
        Forecast,

        /// <summary>
        /// Will be counted against local forecast (found in metafile). 
        /// </summary>
        ForecastMetafile,

        /// <summary>
        /// Archived data, read for a historic animation.
        /// </summary>
        Historic
    }

    ///<summary>
    /// represents a file name in the sense of a plain rain file (as opposed to e. g. a meta file or something like that)
    ///</summary>
    public interface IBeldazaFileName
    {
        /// <summary>
        /// FilePath has no setter; OriginalFilePath can be set, so the two may differ.
        /// </summary>
        string FilePath { get; }
        string OriginalFilePath { get; set; }
        DateTime FileTimestamp { get; set; }
        /// <summary>
        /// FileTimestamp and FileValidityEnd together give the span of time the file covers.
        /// </summary>
        DateTime FileValidityEnd { get; set; }
        DynamicDataSource DynamicSource { get; set; }
        bool IsDynamicFile { get; }
    }

    public interface IBeldazaFileEnumerator
    {
        IEnumerable <string> FileSearchPatterns { get; }
        DateTime UploadStart { get; set; }
        DateTime UploadEnd { get; set; }
        IBeldazaFileNameParser FileNameParser { get; set; }
        /// <summary>
        /// Returns only the files matching FileSearchPatterns within UploadStart and UploadEnd, as
        /// read by FileNameParser.
        /// </summary>
        IEnumerable<IBeldazaFileName> GetFiles();
    }

    public interface IBeldazaApplicationDescription
    {
        string ApplicationDescription { get; }
        string ProductName { get; }
        string ApplicationName { get; }
    }

    public interface IBeldazaApplicationItemFactory
    {
        IBeldazaStructure CreateStructure(IBeldazaProject project);
    }


    public interface IBeldazaAverageRainCalculatorAssistant
    {
        void Initialize(IRaster raster);
    }

    /// <summary>
    /// Created and changed files each get a Process step that may return a different file name, and
    /// a matching CleanUp step.
    /// </summary>
    public interface IBeldazaFileChangeEventProcessor
    {
        IBeldazaFileName ProcessCreated(IBeldazaFileName fileName);
        void CleanUpCreated(IBeldazaFileName fileName);
        IBeldazaFileName ProcessChanged(IBeldazaFileName fileName);
        void CleanUpChanged(IBeldazaFileName fileName);
    }

    /// <summary>
    /// Gives the current time as the animation sees it, which need not be the wall clock.
    /// </summary>
    public interface IBeldazaAnimationTimer
    {
        DateTime Now { get; }
    }

}
