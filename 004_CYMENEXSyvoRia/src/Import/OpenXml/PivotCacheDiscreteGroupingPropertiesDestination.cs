/*
 * Feeds each value read for a pivot cache discrete grouping list into the model object passed in,
 * storing only its shared-item index rather than the value itself.
 */
using CYMENEX.Xml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PivotCacheDiscreteGroupingPropertiesDestination : PivotCacheValueBaseCollectionDestination {
		readonly PivotCacheDiscreteGroupingProperties discreteGroupingProperties;
		public PivotCacheDiscreteGroupingPropertiesDestination(SpreadsheetMLBaseImporter importer, PivotCacheDiscreteGroupingProperties discreteGroupingProperties)
			: base(importer) {
			this.discreteGroupingProperties = discreteGroupingProperties;
		}
		public override void AddItem(IPivotCacheRecordValue value) {
			// The cast throws InvalidCastException for any value that is not a shared-items index
			// value.
			this.discreteGroupingProperties.AddCore(((PivotCacheRecordSharedItemsIndexValue)value).IndexValue);
		}
	}
}
