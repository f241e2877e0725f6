/*
 * Wraps one catchment row as an object whose Name and polygon Shape read from and write to that
 * row. The base parameter's ID and AssignId are routed to Name, so a catchment's ID and its name
 * are the same stored value. The data domain uses AssignId to give new catchments their generated
 * names.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core.Properties;
using MelvoMex.Dataset;
using MelvoMex.Dataset.DataDomain;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Editing;
using MelvoMex.Utils;
using System.Diagnostics;

namespace Beldaza.Core.Model.Catchments
{
    public class BeldazaCatchment : SmartParameter, IBeldazaCatchment
    {
        public BeldazaCatchment(ISmartRow row)
            : base(row)
        { }

        public string Name
        {
            [DebuggerStepThrough]
            get { return Row.GetRowValue<string>("Name"); }
            [DebuggerStepThrough]
            set { SetRowValue("Name", value); }
        }

        public IPolygon Shape
        {
            [DebuggerStepThrough]
            get { return Row.Shape as IPolygon; }
            [DebuggerStepThrough]
            set { Row.Shape = value; }
        }

        /// <summary>
        /// Reads the Name column, so renaming a catchment also changes the ID that other code uses
        /// to find it.
        /// </summary>
        public override string ID
        {
            get { return Name; }
        }

        /// <summary>
        /// Writes through the Name setter, so the new ID is stored in the row's Name column.
        /// </summary>
        public override void AssignId(string newId)
        {
            Name = newId;
        }
    }
}
