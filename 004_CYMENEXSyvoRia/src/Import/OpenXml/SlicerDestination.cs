/*
 * Turns one slicer XML element into a Slicer and adds it to the worksheet the importer is
 * currently reading. The cache attribute is looked up in the document model's slicer caches, so
 * that cache needs to be in the model before this element is read. Absent attributes take the
 * defaults passed to the importer's readers, for example one column and a shown caption.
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
    public class SlicerDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
    {
        public SlicerDestination(SpreadsheetMLBaseImporter importer) : base(importer)
        {
        }
        public override void ProcessElementOpen(XmlReader reader)
        {
            string name = EscapedStringHelper.DecodeString(Importer.GetWpSTXString(reader, "name"));
            string cachePartName = Importer.GetWpSTXString(reader, "cache");
            SlicerCache cache = Importer.DocumentModel.SlicerCaches[cachePartName];
            var slicer = new Slicer(name, cache);
            slicer.Caption = Importer.GetWpSTXString(reader, "caption");
            slicer.StartItem = Importer.GetWpSTIntegerValue(reader, "startItem", 0);
            slicer.ColumnCount = Importer.GetWpSTIntegerValue(reader, "columnCount", 1);
            slicer.ShowCaption = Importer.GetOnOffValue(reader, "showCaption", true);
            // The level attribute is read only when the cache is pivot-backed and holds OLAP data,
            // so for other caches OlapLevel keeps its initial value.
            if (cache is PivotSlicerCache && ((PivotSlicerCache)cache).Data is OlapSlicerCacheData)
                slicer.OlapLevel = Importer.GetWpSTIntegerValue(reader, "level", 0);
            slicer.StyleName = Importer.GetWpSTXString(reader, "style");
            slicer.Locked = Importer.GetOnOffValue(reader, "lockedPosition", false);
            slicer.RowHeight = Importer.GetWpSTIntegerValue(reader, "rowHeight");
            Importer.CurrentWorksheet.Slicers.Add(slicer);
        }
    }
}
