/*
 * Wraps a paragraph list-level change history item in the paragraph property-change decorator,
 * giving the base the paragraph read from the wrapped item.
 */
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
	#region ChangeParagraphListLevelHistoryItemDecorator
	public class ChangeParagraphListLevelHistoryItemDecorator : ParagraphPropertyChangeHistoryItemDecorator<ChangeParagraphListLevelHistoryItem> {
		public ChangeParagraphListLevelHistoryItemDecorator(ChangeParagraphListLevelHistoryItem historyItem) : base(historyItem) { }
		protected override Paragraph Paragraph { get { return HistoryItem.Paragraph; } }
	}
	#endregion
}
