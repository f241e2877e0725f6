/*
 * Creates a non-spatial table named by the element's DatabaseName from the fields CreateFields
 * builds, registered with the standard esriGeoDatabase.Object class, no extension class and an
 * empty configuration keyword. A null result from CreateTable is turned into an exception.
 */
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Properties;

namespace MelvoMex.Dataset
{
    public class TableConstructor : ObjectClassConstructor
    {
        protected override void DoCreate(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            IFields pFields = CreateFields(geodatabase, databaseElement);

            IFeatureWorkspace featureWorkspace = (IFeatureWorkspace)geodatabase;
            UID uid = new UIDClass();
            uid.Value = "esriGeoDatabase.Object";
            if (featureWorkspace.CreateTable(databaseElement.DatabaseName, pFields, uid, null, string.Empty) == null)
            {
                throw new System.Exception(Resources.NO_DATASET_CREATED);
            }
        }

        protected override IObjectClassDescription GetObjectClassDescription()
        {
            return new ObjectClassDescriptionClass();
        }
    }
}
