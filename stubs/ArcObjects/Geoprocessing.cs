// The ArcObjects stand-in (ESRI.ArcGIS.Geoprocessing, ESRI.ArcGIS.Geoprocessor and the tool namespaces). ArcMap
// and its ArcObjects API are a host program that is not rebuilt here: only the types and members that the
// project's code uses. The tools are plain parameter objects; running them (MakeFeatureLayer, Intersect,
// Project, RasterToGeodatabase) is the data core's work.
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessing
{
    public enum esriGPMessageType
    {
        esriGPMessageTypeInformative = 0,
        esriGPMessageTypeProcessDefinition = 1,
        esriGPMessageTypeProcessStart = 2,
        esriGPMessageTypeProcessStop = 3,
        esriGPMessageTypeWarning = 50,
        esriGPMessageTypeError = 100,
        esriGPMessageTypeEmpty = 101,
        esriGPMessageTypeGDBError = 102,
        esriGPMessageTypeAbort = 103
    }

    public interface IGeoProcessorResult
    {
        esriJobStatus Status { get; }
        int MaxSeverity { get; }
        string GetMessages(int severity);
    }

    /// <summary>Geoprocessing helpers: opens a tool's output (a layer name or a dataset path) and drops a layer.</summary>
    public class GPUtilitiesClass
    {
        public object OpenFromString(string catalogPath)
        {
            throw new NotImplementedException();
        }

        public void RemoveInternalLayer(string layerName)
        {
            throw new NotImplementedException();
        }
    }
}

namespace ESRI.ArcGIS.Geoprocessor
{
    /// <summary>A geoprocessing tool with its parameters.</summary>
    public interface IGPProcess
    {
    }

    /// <summary>Runs geoprocessing tools.</summary>
    public class Geoprocessor
    {
        public bool AddOutputsToMap { get; set; }

        public bool OverwriteOutput { get; set; }

        public object Execute(IGPProcess process, ITrackCancel trackCancel)
        {
            throw new NotImplementedException();
        }
    }
}

namespace ESRI.ArcGIS.DataManagementTools
{
    using ESRI.ArcGIS.Geoprocessor;

    public class MakeFeatureLayer : IGPProcess
    {
        public object in_features { get; set; }
        public object out_layer { get; set; }
    }

    public class Project : IGPProcess
    {
        public object in_dataset { get; set; }
        public object out_dataset { get; set; }
        public object out_coor_system { get; set; }
        public object transform_method { get; set; }
    }
}

namespace ESRI.ArcGIS.AnalysisTools
{
    using ESRI.ArcGIS.Geoprocessor;

    public class Intersect : IGPProcess
    {
        public object in_features { get; set; }
        public object out_feature_class { get; set; }
        public object join_attributes { get; set; }
        public object cluster_tolerance { get; set; }
        public object output_type { get; set; }
    }
}

namespace ESRI.ArcGIS.ConversionTools
{
    using ESRI.ArcGIS.Geoprocessor;

    public class RasterToGeodatabase : IGPProcess
    {
        public object Input_Rasters { get; set; }
        public object Output_Geodatabase { get; set; }
    }
}
