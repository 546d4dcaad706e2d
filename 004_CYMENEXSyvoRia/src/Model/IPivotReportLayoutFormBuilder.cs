/*
 * Layout builder that takes items through AddItem, with a Flush call and two permission checks.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IPivotReportLayoutFormBuilder {
		bool AllowAddingItemsOfHiddenFields { get; }
		void AddItem(bool isOutline, PivotFieldItemType itemType, int pivotFieldItemIndex, int currentLevel, int dataFieldIndex);
		bool AllowsSubtotalAtTheTopOfEachGroup(PivotField field);
		void Flush();
	}
}
