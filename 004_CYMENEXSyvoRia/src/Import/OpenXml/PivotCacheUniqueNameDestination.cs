/*
 * Builds one field unique name from each opened element and adds it to the shared collection.
 */
using CYMENEX.Office;
using CYMENEX.Xml;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PivotCacheUniqueNameDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly PivotCacheFieldUniqueNamesCollection uniqueNames;
		public PivotCacheUniqueNameDestination(SpreadsheetMLBaseImporter importer, PivotCacheFieldUniqueNamesCollection uniqueNames)
			: base(importer) {
			this.uniqueNames = uniqueNames;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// The "index" attribute is mapped through the OpenXmlImporter's shared items index
			// table before being stored as CacheItemIndex; any other importer type makes the
			// as-cast null and the lookup throw NullReferenceException.
			PivotCacheFieldUniqueName uniqueName = new PivotCacheFieldUniqueName {
				UniqueName = Importer.GetWpSTXString(reader, "name"),
				CacheItemIndex = (Importer as OpenXmlImporter).PivotSharedItemsIndexesTable[Importer.GetIntegerValue(reader, "index")]
			};
			this.uniqueNames.Add(uniqueName);
		}
	}
}
