/*
 * Reads one timeline style element and appends it to the list the caller passes in, so the caller
 * sees the elements in file order. The type attribute is decoded with the exporter's timeline
 * style element table, so reading and writing share one name mapping, and SelectionLabel is the
 * fallback type.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using CYMENEX.Office;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class TimelineStyleElementDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        readonly List<TimelineStyleElement> elements;

        public TimelineStyleElementDestination(SpreadsheetMLBaseImporter importer, List<TimelineStyleElement> elements) : base(importer)
        {
            this.elements = elements;
        }

        public override void ProcessElementOpen(XmlReader reader)
        {
            var defaultValue = TimelineStyleElementType.SelectionLabel;
            var elementType = Importer.GetWpEnumValue(reader, "type", OpenXmlExporter.TimelineStyleElementTypeTable.Value, defaultValue);

            var timelineStyleElement = new TimelineStyleElement();
            timelineStyleElement.Type = elementType;

            timelineStyleElement.DifferentialFormatIndex = Importer.GetWpSTIntegerValue(reader, "dxfId");
            elements.Add(timelineStyleElement);
        }
    }
}
