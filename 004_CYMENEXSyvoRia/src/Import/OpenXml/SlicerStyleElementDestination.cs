/*
 * Reads one slicer style element and appends it to the collection handed in by the caller, so
 * elements keep the order they appear in. The type attribute is mapped through the exporter's own
 * table, so import and export share one name mapping.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class SlicerStyleElementDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        readonly SlicerStyleElementCollection elements;

        public SlicerStyleElementDestination(SpreadsheetMLBaseImporter importer, SlicerStyleElementCollection elements) : base(importer)
        {
            this.elements = elements;
        }

        public override void ProcessElementOpen(XmlReader reader)
        {
            var defaultValue = SlicerStyleElementType.UnselectedItemWithData;
            var elementType = Importer.GetWpEnumValue(reader, "type", OpenXmlExporter.SlicerStyleElementTypeTable.Value, defaultValue);

            var slicerStyleElement = new SlicerStyleElement();
            slicerStyleElement.Type = elementType;

            // dxfId is read without a default, so the importer's result for a missing attribute
            // becomes the index.
            slicerStyleElement.DifferentialFormatIndex = Importer.GetWpSTIntegerValue(reader, "dxfId");
            elements.Add(slicerStyleElement);
        }
    }
}
