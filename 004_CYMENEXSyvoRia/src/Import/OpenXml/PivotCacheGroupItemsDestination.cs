/*
 * Passes every value the base collection destination reads straight on to the supplied group items
 * object, unconverted, in the order received.
 */
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PivotCacheGroupItemsDestination : PivotCacheValueBaseCollectionDestination {
		readonly PivotCacheGroupItems groupItems;
		public PivotCacheGroupItemsDestination(SpreadsheetMLBaseImporter importer, PivotCacheGroupItems groupItems)
			: base(importer) {
			this.groupItems = groupItems;
		}
		public override void AddItem(IPivotCacheRecordValue value) {
			this.groupItems.AddCore(value);
		}
	}
}
