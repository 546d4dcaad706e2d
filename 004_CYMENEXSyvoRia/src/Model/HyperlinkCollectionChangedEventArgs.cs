/*
 * Reports a hyperlink collection change by worksheet and non-negative index, both checked by the
 * base.
 */
namespace CYMENEX.SyvoRia.Model {
	#region HyperlinkCollectionChangedEventArgs
	public class HyperlinkCollectionChangedEventArgs : WorksheetsObjectChangedEventArgs {
		public HyperlinkCollectionChangedEventArgs(Worksheet worksheet, int index)
			: base(worksheet, index) {
		}
	}
	#endregion
}
