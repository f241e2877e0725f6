// The ArcObjects stand-in (ESRI.ArcGIS.Geoprocessing, ESRI.ArcGIS.Geoprocessor and the tool namespaces). ArcMap
// and its ArcObjects API are a host program that is not rebuilt here: only the types and members that the
// project's code uses. The tools are plain parameter objects; the geoprocessor runs them (Geoprocessing.Tools.cs).
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessing
{
    public interface IGeoProcessorResult
    {
        esriJobStatus Status { get; }
        int MaxSeverity { get; }
        string GetMessages(int severity);
    }

    /// <summary>Geoprocessing helpers: opens a tool's output (a layer name or a dataset path) and drops a layer.</summary>
    public class GPUtilitiesClass
    {
        /// <summary>The layer of that name that a tool made, or the dataset at that path.</summary>
        public object OpenFromString(string catalogPath)
        {
            return GpTools.Open(catalogPath);
        }

        public void RemoveInternalLayer(string layerName)
        {
            GpTools.RemoveLayer(layerName);
        }
    }

    /// <summary>The result of a tool run: its status and messages (severity 0 informative, 1 warning, 2 error).</summary>
    internal sealed class GeoProcessorResult : IGeoProcessorResult
    {
        private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> m_messages;

        public GeoProcessorResult(esriJobStatus status, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> messages)
        {
            Status = status;
            m_messages = messages;
        }

        public esriJobStatus Status { get; private set; }

        public int MaxSeverity
        {
            get { return m_messages.Count == 0 ? 0 : System.Linq.Enumerable.Max(m_messages, m => m.Key); }
        }

        /// <summary>The messages of the given severity and above (a value above 2 asks for the errors).</summary>
        public string GetMessages(int severity)
        {
            int minimum = System.Math.Min(severity, 2);
            return string.Join(System.Environment.NewLine,
                System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(m_messages, m => m.Key >= minimum), m => m.Value));
        }
    }
}

namespace ESRI.ArcGIS.Geoprocessor
{
    using ESRI.ArcGIS.Geoprocessing;

    /// <summary>A geoprocessing tool with its parameters.</summary>
    public interface IGPProcess
    {
    }

    /// <summary>Runs geoprocessing tools.</summary>
    public class Geoprocessor
    {
        public bool AddOutputsToMap { get; set; }

        public bool OverwriteOutput { get; set; }

        /// <summary>
        /// Runs a tool and gives its result. As ArcObjects' managed geoprocessor does, a tool that fails raises a
        /// COMException (E_FAIL) whose message holds the tool's messages.
        /// </summary>
        public object Execute(IGPProcess process, ITrackCancel trackCancel)
        {
            return GpTools.Execute(process, OverwriteOutput, trackCancel);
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
