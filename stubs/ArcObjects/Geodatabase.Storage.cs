// The ArcObjects stand-in (ESRI.ArcGIS.Geodatabase: the on-disk format). ArcMap and its ArcObjects API are a host
// program that is not rebuilt here. One XML file a table, feature class or raster catalog:
//   <Dataset Kind="esriDTFeatureClass" Name="..." NextOid="..." ShapeField="SHAPE" RasterField="...">
//     <SpatialReference>ESRI WKT</SpatialReference>  <RasterSpatialReference>ESRI WKT</RasterSpatialReference>
//     <Field Name="..." Alias="..." Type="esriFieldTypeString" Length="50" Nullable="true" Editable="true"
//            Default="..." Domain="..." GeometryType="esriGeometryPolygon"/>
//     <Index Name="..." Fields="a,b" Unique="false" Ascending="true"/>
//     <Row><V>1</V><V>POLYGON ((...))</V><N/>...</Row>      one V (value) or N (null) a field, in field order
//   </Dataset>
// Numbers in invariant culture, dates as yyyy-MM-ddTHH:mm:ss.fffffff, BLOBs in base64, shapes as WKT, a catalog
// row's raster as the name of its grid file. The coded-value domains of a workspace are in _domains.xml:
//   <Domains><Domain Name="..." Description="..." FieldType="esriFieldTypeInteger"><Code Value="1" Name="..."/></Domain></Domains>
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.IO;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geodatabase
{
    internal static class TableStorage
    {
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fffffff";

        public static string FileOf(Workspace workspace, string name)
        {
            return Path.Combine(workspace.PathName, name + ".xml");
        }

        /// <summary>The kind of dataset a file holds, or null for a file that is none of the stand-in's.</summary>
        public static esriDatasetType? ReadKind(string file)
        {
            try
            {
                using (var reader = XmlReader.Create(file))
                {
                    reader.MoveToContent();
                    esriDatasetType kind;
                    if (reader.LocalName == "Dataset" && Enum.TryParse(reader.GetAttribute("Kind"), out kind)) return kind;
                }
            }
            catch (XmlException)
            {
            }
            return null;
        }

        public static void Save(Table table)
        {
            string file = FileOf(table.Workspace, table.Name);
            string temporary = file + ".tmp";
            var settings = new XmlWriterSettings { Indent = true, IndentChars = " " };
            var wkt = new WKTWriter();
            using (var writer = XmlWriter.Create(temporary, settings))
            {
                writer.WriteStartElement("Dataset");
                writer.WriteAttributeString("Kind", table.DatasetType.ToString());
                writer.WriteAttributeString("Name", table.Name);
                writer.WriteAttributeString("NextOid", table.NextOid.ToString(CultureInfo.InvariantCulture));
                var featureClass = table as FeatureClass;
                var catalog = table as RasterCatalog;
                if (featureClass != null)
                {
                    writer.WriteAttributeString("ShapeField", featureClass.ShapeFieldName);
                    if (catalog != null) writer.WriteAttributeString("RasterField", table.Fields.get_Field(catalog.RasterIndex).Name);
                    writer.WriteElementString("SpatialReference", TextOf(featureClass.SpatialReference));
                    if (catalog != null && catalog.RasterSpatialReference != null)
                    {
                        writer.WriteElementString("RasterSpatialReference", TextOf(catalog.RasterSpatialReference));
                    }
                }
                for (int i = 0; i < table.Fields.FieldCount; i++)
                {
                    var field = table.Fields.get_Field(i);
                    writer.WriteStartElement("Field");
                    writer.WriteAttributeString("Name", field.Name);
                    writer.WriteAttributeString("Alias", field.AliasName ?? field.Name);
                    writer.WriteAttributeString("Type", field.Type.ToString());
                    writer.WriteAttributeString("Length", field.Length.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("Nullable", field.IsNullable ? "true" : "false");
                    writer.WriteAttributeString("Editable", field.Editable ? "true" : "false");
                    object defaultValue = field.DefaultValue == null || field.DefaultValue is DBNull ? null : table.Coerce(i, field.DefaultValue);
                    if (defaultValue != null) writer.WriteAttributeString("Default", Text(defaultValue, wkt));
                    if (field.Domain != null) writer.WriteAttributeString("Domain", field.Domain.Name);
                    if (field.GeometryDef != null) writer.WriteAttributeString("GeometryType", field.GeometryDef.GeometryType.ToString());
                    writer.WriteEndElement();
                }
                foreach (var index in table.Indexes)
                {
                    writer.WriteStartElement("Index");
                    writer.WriteAttributeString("Name", index.Name ?? string.Empty);
                    var fields = index.Fields;
                    writer.WriteAttributeString("Fields", fields == null ? string.Empty
                        : string.Join(",", Enumerable.Range(0, fields.FieldCount).Select(i => fields.get_Field(i).Name)));
                    writer.WriteAttributeString("Unique", index.IsUnique ? "true" : "false");
                    writer.WriteAttributeString("Ascending", index.IsAscending ? "true" : "false");
                    writer.WriteEndElement();
                }
                foreach (var row in table.Data.Select())
                {
                    writer.WriteStartElement("Row");
                    for (int i = 0; i < table.Fields.FieldCount; i++)
                    {
                        if (row[i] is DBNull) writer.WriteElementString("N", null);
                        else writer.WriteElementString("V", Text(row[i], wkt));
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (File.Exists(file)) File.Delete(file);
            File.Move(temporary, file);
            table.FileTime = File.GetLastWriteTimeUtc(file);
        }

        private static string TextOf(ISpatialReference spatialReference)
        {
            string text;
            int length;
            ((IESRISpatialReferenceGEN)spatialReference).ExportToESRISpatialReference(out text, out length);
            return text;
        }

        private static string Text(object value, WKTWriter wkt)
        {
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is byte[]) return Convert.ToBase64String((byte[])value);
            if (value is Nts.Geometry) return wkt.Write((Nts.Geometry)value);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(esriFieldType type, string text, WKTReader wkt)
        {
            switch (type)
            {
                case esriFieldType.esriFieldTypeOID:
                case esriFieldType.esriFieldTypeInteger: return int.Parse(text, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeSmallInteger: return short.Parse(text, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeSingle: return float.Parse(text, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeDouble: return double.Parse(text, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeDate: return DateTime.ParseExact(text, DateFormat, CultureInfo.InvariantCulture);
                case esriFieldType.esriFieldTypeBlob: return Convert.FromBase64String(text);
                case esriFieldType.esriFieldTypeGeometry: return wkt.Read(text);
                default: return text;
            }
        }

        public static Table Load(Workspace workspace, string file)
        {
            var wkt = new WKTReader(NtsBridge.Factory.GeometryServices);
            using (var reader = XmlReader.Create(file, new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                reader.MoveToContent();
                var kind = (esriDatasetType)Enum.Parse(typeof(esriDatasetType), reader.GetAttribute("Kind"));
                string name = reader.GetAttribute("Name");
                int nextOid = int.Parse(reader.GetAttribute("NextOid"), CultureInfo.InvariantCulture);
                string shapeField = reader.GetAttribute("ShapeField");
                string rasterField = reader.GetAttribute("RasterField");
                ISpatialReference spatialReference = null, rasterSpatialReference = null;
                var fields = new FieldsClass();
                var indexes = new List<IndexClass>();
                var defaults = new List<string>();
                Table table = null;
                if (reader.IsEmptyElement) throw new XmlException("The dataset file " + file + " has no fields.");
                reader.Read();
                while (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "SpatialReference":
                            spatialReference = SpatialReferences.FromText(reader.ReadElementContentAsString());
                            continue;
                        case "RasterSpatialReference":
                            rasterSpatialReference = SpatialReferences.FromText(reader.ReadElementContentAsString());
                            continue;
                        case "Field":
                            var type = (esriFieldType)Enum.Parse(typeof(esriFieldType), reader.GetAttribute("Type"));
                            var field = new FieldClass
                            {
                                Name = reader.GetAttribute("Name"),
                                AliasName = reader.GetAttribute("Alias"),
                                Type = type,
                                Length = int.Parse(reader.GetAttribute("Length"), CultureInfo.InvariantCulture),
                                IsNullable = reader.GetAttribute("Nullable") == "true",
                                Editable = reader.GetAttribute("Editable") == "true"
                            };
                            string text = reader.GetAttribute("Default");
                            if (text != null) field.DefaultValue = Parse(type, text, wkt);
                            string domain = reader.GetAttribute("Domain");
                            if (domain != null) field.Domain = workspace.get_DomainByName(domain);
                            string geometryType = reader.GetAttribute("GeometryType");
                            if (geometryType != null)
                            {
                                field.GeometryDef = new GeometryDefClass
                                {
                                    GeometryType = (esriGeometryType)Enum.Parse(typeof(esriGeometryType), geometryType),
                                    SpatialReference = spatialReference
                                };
                            }
                            fields.AddField(field);
                            reader.Skip();
                            continue;
                        case "Index":
                            var index = new IndexClass();
                            index.Name_2 = reader.GetAttribute("Name");
                            index.IsUnique_2 = reader.GetAttribute("Unique") == "true";
                            index.IsAscending_2 = reader.GetAttribute("Ascending") == "true";
                            var indexFields = new FieldsClass();
                            foreach (var indexField in reader.GetAttribute("Fields").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                int position = fields.FindField(indexField);
                                if (position >= 0) indexFields.AddField(fields.get_Field(position));
                            }
                            index.Fields_2 = indexFields;
                            indexes.Add(index);
                            reader.Skip();
                            continue;
                        case "Row":
                            if (table == null) table = Table.Create(workspace, name, fields, kind, shapeField, rasterField);
                            var values = new object[fields.FieldCount];
                            int column = 0;
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                while (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == "N")
                                    {
                                        values[column] = DBNull.Value;
                                        reader.Skip();
                                    }
                                    else
                                    {
                                        values[column] = Parse(fields.get_Field(column).Type, reader.ReadElementContentAsString(), wkt);
                                    }
                                    column++;
                                }
                            }
                            reader.Read();
                            table.Data.Rows.Add(values);
                            continue;
                        default:
                            reader.Skip();
                            continue;
                    }
                }
                if (table == null) table = Table.Create(workspace, name, fields, kind, shapeField, rasterField);
                table.Indexes.AddRange(indexes);
                table.NextOid = nextOid;
                var catalog = table as RasterCatalog;
                if (catalog != null) catalog.RasterSpatialReference = rasterSpatialReference;
                table.Data.AcceptChanges();
                table.FileTime = File.GetLastWriteTimeUtc(file);
                return table;
            }
        }

        // ---- domains ----

        public static List<IDomain> LoadDomains(string file)
        {
            var domains = new List<IDomain>();
            if (!File.Exists(file)) return domains;
            var document = new XmlDocument();
            document.Load(file);
            foreach (XmlElement element in document.DocumentElement.SelectNodes("Domain"))
            {
                var type = (esriFieldType)Enum.Parse(typeof(esriFieldType), element.GetAttribute("FieldType"));
                // Every domain is read back as a coded-value domain. ArcObjects also has range
                // domains, but this file keeps no minimum or maximum for them.
                var domain = new CodedValueDomainClass();
                ((IDomain)domain).Name = element.GetAttribute("Name");
                domain.Description = element.GetAttribute("Description");
                domain.FieldType = type;
                foreach (XmlElement code in element.SelectNodes("Code"))
                {
                    domain.AddCode(Parse(type, code.GetAttribute("Value"), null), code.GetAttribute("Name"));
                }
                domains.Add(domain);
            }
            return domains;
        }

        public static void SaveDomains(string file, IEnumerable<IDomain> domains)
        {
            var document = new XmlDocument();
            var root = document.AppendChild(document.CreateElement("Domains"));
            foreach (var domain in domains)
            {
                var element = (XmlElement)root.AppendChild(document.CreateElement("Domain"));
                element.SetAttribute("Name", domain.Name);
                element.SetAttribute("Description", domain.Description ?? string.Empty);
                element.SetAttribute("FieldType", domain.FieldType.ToString());
                var coded = domain as ICodedValueDomain;
                for (int i = 0; coded != null && i < coded.CodeCount; i++)
                {
                    var code = (XmlElement)element.AppendChild(document.CreateElement("Code"));
                    code.SetAttribute("Value", Text(coded.Value[i], null));
                    code.SetAttribute("Name", coded.Name[i]);
                }
            }
            document.Save(file);
        }
    }
}
