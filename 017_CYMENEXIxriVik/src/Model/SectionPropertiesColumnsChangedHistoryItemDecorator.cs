/*
 * Wraps a section columns-changed history item in the section property-change decorator, giving
 * the base the section read from the wrapped item.
 */
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
	#region SectionPropertiesColumnsChangedHistoryItemDecorator
	public class SectionPropertiesColumnsChangedHistoryItemDecorator : SectionPropertyChangeHistoryItemDecorator<SectionPropertiesColumnsChangedHistoryItem> {
		public SectionPropertiesColumnsChangedHistoryItemDecorator(SectionPropertiesColumnsChangedHistoryItem historyItem) : base(historyItem) { }
		protected override Section Section { get { return HistoryItem.Section; } }
	}
	#endregion
}
