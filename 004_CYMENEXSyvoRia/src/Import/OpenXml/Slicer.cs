/*
 * Reads slicer cache child elements during import. Each class handles one leaf element, reads its
 * attributes when the element opens, and passes the values on. One passes the "n" string to a
 * callback supplied by the caller. One builds a cache item from an index and two on/off flags and
 * adds it to a collection. One records a hidden item only when the cache data is OLAP data.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class OlapSlicerCacheItemParentDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Action<string> setNameAction;

		/// <summary>
		/// Where the name ends up is decided by the callback, not by this class.
		/// </summary>
		public OlapSlicerCacheItemParentDestination(SpreadsheetMLBaseImporter importer, Action<string> setNameAction) : base(importer) {
			this.setNameAction = setNameAction;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string n = Importer.GetWpSTXString(reader, "n");
			setNameAction(n);
		}
	}
	public class TabularSlicerCacheItemDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly SlicerCacheItemCollection items;
		public TabularSlicerCacheItemDestination(SpreadsheetMLBaseImporter importer, SlicerCacheItemCollection items) : base(importer) {
			this.items = items;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			int x = Importer.GetWpSTIntegerValue(reader, "x");
			SlicerCacheItem item = new SlicerCacheItem(x, Importer.DocumentModel);
			// Both the "s" and "nd" flags default to false when the attribute is missing.
			item.SetSelectedCore(Importer.GetWpSTOnOffValue(reader, "s", false));
			item.SetNoDataCore(Importer.GetWpSTOnOffValue(reader, "nd", false));
			items.AddCore(item);
		}
	}
	public class SlicerCacheOlapLevelNameDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ImportSlicerCacheInfo info;
		public SlicerCacheOlapLevelNameDestination(SpreadsheetMLBaseImporter importer, ImportSlicerCacheInfo info) : base(importer) {
			this.info = info;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// When the cache data is another type or null, the cast gives null and the element is
			// ignored.
			OlapSlicerCacheData olapData = info.Data as OlapSlicerCacheData;
			if (olapData == null)
				return;
			int count = Importer.GetWpSTIntegerValue(reader, "count");
			string uniqueName = Importer.GetWpSTXString(reader, "uniqueName");
			// Each element adds one entry, and duplicate unique names are not checked here.
			olapData.HiddenItems.Add(new OlapSlicerHiddenItemWithNoData(count, uniqueName));
		}
	}
}
