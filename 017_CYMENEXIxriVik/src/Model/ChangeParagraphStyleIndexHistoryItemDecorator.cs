/*
 * Wraps a paragraph style-index change history item in the paragraph property-change decorator,
 * giving the base the paragraph read from the wrapped item.
 */
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
	#region ChangeParagraphStyleIndexHistoryItemDecorator
	public class ChangeParagraphStyleIndexHistoryItemDecorator : ParagraphPropertyChangeHistoryItemDecorator<ChangeParagraphStyleIndexHistoryItem> {
		public ChangeParagraphStyleIndexHistoryItemDecorator(ChangeParagraphStyleIndexHistoryItem historyItem) : base(historyItem) { }
		protected override Paragraph Paragraph { get { return HistoryItem.Paragraph; } }
	}
	#endregion
}
