/*
 * Turns one timeline XML element into a Timeline and adds it to the worksheet the importer is
 * currently reading. Its cache is found by the cache attribute in the document model's timeline
 * caches, so that cache needs to be in the model first. The four show flags default to true when
 * absent, while level and selection level are read as plain integers and cast to TimelineLevel.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Formulas;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class TimelineDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        public TimelineDestination(SpreadsheetMLBaseImporter importer) : base(importer)
        {
        }
        public override void ProcessElementOpen(XmlReader reader)
        {
            string name = EscapedStringHelper.DecodeString(Importer.GetWpSTXString(reader, "name"));
            string cachePartName = Importer.GetWpSTXString(reader, "cache");
            TimelineCache cache = Importer.DocumentModel.TimelineCaches[cachePartName];
            var timeline = new Timeline(name, cache);
            timeline.Caption = Importer.GetWpSTXString(reader, "caption");
            timeline.ShowHeader = Importer.GetOnOffValue(reader, "showHeader", true);
            timeline.ShowSelectionLabel = Importer.GetOnOffValue(reader, "showSelectionLabel", true);
            timeline.ShowTimeLevel = Importer.GetOnOffValue(reader, "showTimeLevel", true);
            timeline.ShowHorizontalScrollbar = Importer.GetOnOffValue(reader, "showHorizontalScrollbar", true);
            // The enum cast does no range check, so any integer read here is stored as a
            // TimelineLevel as is.
            timeline.Level = (TimelineLevel)Importer.GetWpSTIntegerValue(reader, "level");
            timeline.SelectionLevel = (TimelineLevel)Importer.GetWpSTIntegerValue(reader, "selectionLevel");
            timeline.ScrollPosition = Importer.ReadDateTime(reader, "scrollPosition");
            timeline.StyleName = Importer.GetWpSTXString(reader, "style");

            Importer.CurrentWorksheet.Timelines.Add(timeline);
        }
    }
}
