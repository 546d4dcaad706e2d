/*
 * Callbacks bracketing each pivot cache field and item, with key validation and a check for
 * calculated base items.
 */
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model {
	public interface IGroupingPropertiesInfo {
		void BeforeProcessField(IPivotCacheField cacheField);
		void AfterProcessField();
		void BeforeProcessItem(int itemIndex);
		void AfterProcessItem();
		bool ValidateKey(int itemIndex);
		bool BaseItemIsCalculated(PivotCache cache, IPivotCacheField cacheField, int itemIndex);
	}
}
