/*
 * Exports a RADOLAN mapping for a user-drawn geometry. The output path depends on the geometry
 * type: a polygon goes to the catchment mapping path and any other type to the point-sensors path.
 * RadolanConverter then builds and writes the XML behind a dialog progress bar. Application must
 * be set before Export is called.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Framework;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Conversion.FromRadolan
{
    public class CatchmentMappingExporter
    {
        public IBeldazaApplication Application { get; set; }

        public void Export(IGeometry geometry, List<string> names, DateTime start, DateTime end, int startHour)
        {
            var repository = new BeldazaApplicationDataRepository();
            repository.Initialize();
            string path = geometry.GeometryType == esriGeometryType.esriGeometryPolygon
                              ? repository.GetCatchmentMappingPath()
                              : repository.GetPointSensorsMappingPath();

            var converter = new RadolanConverter(Application.Settings.StoredSettings);
            using (var progressBar = ((ISmartApplicationContext) Application.ApplicationContext).CreateDialogProgressBar())
            {
                converter.CreateGeometryMappingAndStoreToXml(geometry, path, progressBar, names, start, end, startHour);
            }
        }
    }
}
