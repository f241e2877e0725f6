/*
 * Builds the database description from its factory and checks it against the code that uses it. It
 * covers element kinds, field names and types from StructureConstants, domain codes against enum
 * values, and each relationship's fields. The dictionary lookups and Single calls make a missing
 * or duplicated element or domain fail the test by throwing.
 */
using System;
using System.Linq;
using Beldaza.Core.Structure.Description;
using FenteLio;
using FenteLio.MelvoMex;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// The project database description, embedded in the assembly: the elements and fields that the
    /// code names, domain codes equal to the enum values that the code casts, relationships between
    /// fields that exist.
    /// </summary>
    public class StructureDescriptionTests
    {
        [Fact]
        public void DescriptionIsReadFromTheEmbeddedResource()
        {
            BeldazaStructureDescription description = new BeldazaStructureDescriptionFactory().CreateDatabaseDescription();

            // ToDictionary throws if two elements share an internal name, and the indexer below
            // throws if a named element is missing.
            var elements = description.Elements.ToDictionary(e => e.InternalName);
            Assert.True(elements[StructureConstants.DynamicRasterCatalog.ELEMENT_NAME].IsRasterCatalog);
            Assert.Equal(ElementGeometryType.Point, elements[StructureConstants.PointSensors.ELEMENT_NAME].GeometryType);
            Assert.Equal(ElementGeometryType.Polygon, elements[StructureConstants.Catchments.ELEMENT_NAME].GeometryType);
            Assert.Equal(StructureConstants.Diagrams.DIAGRAM_ID, elements[StructureConstants.Diagrams.ELEMENT_NAME].FieldCollection.IdFieldInternalName);
            Assert.Contains(elements[StructureConstants.TimeDiagramValues.ELEMENT_NAME].FieldCollection.Fields,
                            f => f.InternalName == StructureConstants.TimeDiagramValues.SENSOR_NATURE && f.FieldType == ElementFieldType.Short);
            Assert.Contains("PointSensorTimeSeries", elements.Keys);
            Assert.Contains("PointSensorCatchments", elements.Keys);

            var measurementTypes = description.Domains.Single(d => d.DatabaseName == "MeasurementType").Values.Select(v => v.Value);
            // Both sides are sorted, so the domain must hold exactly the enum's integer values in
            // any order, with none extra or missing.
            Assert.Equal(Enum.GetValues(typeof(BeldazaGroundMeasurementType)).Cast<int>().OrderBy(v => v), measurementTypes.OrderBy(v => v));
            var sensorTypes = description.Domains.Single(d => d.DatabaseName == "SensorType").Values.Select(v => v.Value);
            Assert.Equal(Enum.GetValues(typeof(BeldazaPointSensorType)).Cast<int>().OrderBy(v => v), sensorTypes.OrderBy(v => v));

            // Every relationship must name existing tables and fields those tables define, on both
            // the primary and the secondary side.
            foreach (var relationship in description.Relationships)
            {
                Assert.Contains(elements[relationship.PrimaryTable].FieldCollection.Fields, f => f.InternalName == relationship.PrimaryField);
                Assert.Contains(elements[relationship.SecondaryTable].FieldCollection.Fields, f => f.InternalName == relationship.SecondaryField);
            }
        }
    }
}
