/*
 * Copies polygons from an outside feature class into the project's Catchments as one edit
 * operation. Import checks the naming settings, reads the current project's structure, then runs
 * the copy between StartEditing and StopEditing. If anything fails, the operation is aborted and
 * the exception is rethrown. Each source feature with a usable area becomes a new catchment. Its
 * name base comes either from a chosen field or from one manual name. All catchments are saved
 * together at the end.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core.Properties;
using MelvoMex.Dataset;
using MelvoMex.Dataset.DataDomain;
using MelvoMex.Editing;
using MelvoMex.Utils;
using System;
using MelvoMex.Dataset.Parameters;

namespace Beldaza.Core.Model.Catchments
{
    internal class BeldazaCatchmentImportTask
    {
        public IFeatureClass CatchmentClass { get; set; }

        public bool UseNameField { get; set; }
        public string NameField { get; set; }

        public string ManualName { get; set; }

        private IBeldazaApplication Application { get; set; }

        private IBeldazaStructure Structure { get; set; }
        public void Import(IBeldazaApplication application)
        {
            // Validation runs before the application is touched, so bad settings fail without
            // starting an edit.
            Validate();

            // Must come before the operation step, which reads both Application and Structure.
            InitializeStructure(application);
            DoImportWithinOperation();
        }

        private void InitializeStructure(IBeldazaApplication application)
        {
            Application = application;
            Structure = Application.ProjectRepository.CurrentProject.Structure;

        }

        private void Validate()
        {
            // Only the setting the chosen mode uses is checked. For example, with UseNameField
            // false an empty NameField is fine, but ManualName must be non-empty.
            if (UseNameField && string.IsNullOrEmpty(NameField))
            {
                throw new System.InvalidOperationException(Resources.CATCHMENT_NAME_FIELD_IS_NOT_SPECIFIED);
            }
            if (!UseNameField && string.IsNullOrEmpty(ManualName))
            {
                throw new System.InvalidOperationException(Resources.CATCHMENT_NAME_IS_NOT_SPECIFIED);
            }

        }

        private void DoImportWithinOperation()
        {
            // The operation is opened on the project's persistent workspace, which is where the
            // Catchments rows are saved.
            var op = SmartEditingOperation.Create(Structure.PersistentWorkspace);
            op.ApplicationContext = Application.ApplicationContext;

            try
            {
                op.StartEditing();

                DoImport();

                op.StopEditing(Resources.ADD_CATCHMENTS_OPERATION);
            }
            catch (Exception)
            {
                // Aborting discards the partial edit, so a failure halfway leaves no half-imported
                // catchments. The rethrow lets the caller see the original error.
                op.AbortEditing();
                throw;
            }

        }
        private void DoImport()
        {
            BeldazaCatchmentDataDomain dataDomain = new BeldazaCatchmentDataDomain();
            dataDomain.Initialize(Structure);

            // Only the OID and shape fields are requested. The name field is added below only when
            // names are read from it.
            IQueryFilter filter = GdbUtils.CreateQueryFilter(
                QueryConstructor.MakeFieldsList(CatchmentClass.OIDFieldName, CatchmentClass.ShapeFieldName), 
                string.Empty);

            int nameIndex = -1;

            if (UseNameField)
            {
                filter.AddField(NameField);
                // The index is looked up on the source class and used for every feature read
                // through this filter.
                nameIndex = CatchmentClass.FindField(NameField);
            }

            using (SmartRowCursor cursor = SmartRowCursor.MakeSearchCursor(CatchmentClass, filter, true))
            {
                foreach(IFeature feature in cursor.Features)
                {
                    // Features with null, empty or zero-area shapes are skipped, so they never
                    // become catchments.
                    if (!GeometryUtils.IsNullOrEmpty(feature.Shape) && !GeometryUtils.IsEmptyArea(feature.Shape))
                    {
                        // In manual mode every feature passes the same ManualName. It is only a
                        // base; CreateCatchment generates each catchment's actual ID from it.
                        string name = UseNameField ? GdbUtils.GetRowValue(feature, nameIndex).ToString() : ManualName;

						IBeldazaCatchment catchment = dataDomain.CreateCatchment(name);
						// The shape is copied and projected against the target Catchments feature
						// class before it is stored, rather than keeping the source feature's
						// geometry.
						catchment.Shape = GeometryUtils.CopyAndProject(feature.Shape, 
                            Structure["Catchments"].EsriFeatureClass) as IPolygon;
                        dataDomain.Dataset.Items.Add(catchment);
                    }
                }
            }
            // One save covers every added catchment. It runs inside the open edit, so StopEditing
            // commits them together.
            dataDomain.Save();
        }

    }
}
