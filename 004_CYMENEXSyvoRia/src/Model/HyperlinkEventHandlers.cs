/*
 * Hyperlink collection events for a worksheet: add carries the hyperlink, remove-at carries an
 * index, and clear carries nothing extra. The worksheet and any index go to base classes, and only
 * the hyperlink is Guard-checked here.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class HyperlinkAddEventArgs : WorksheetsObjectChangedEventArgsBase {
		public HyperlinkAddEventArgs(Worksheet worksheet, ModelHyperlink hyperlink)
			: base(worksheet) {
			Guard.ArgumentNotNull(hyperlink, "hyperlink");
			Hyperlink = hyperlink;
		}
		#region Properties
		public ModelHyperlink Hyperlink { get; }
		#endregion
	}
	public class HyperlinkRemoveAtEventArgs : WorksheetsObjectChangedEventArgs {
		public HyperlinkRemoveAtEventArgs(Worksheet worksheet, int index)
			: base(worksheet, index) {
		}
	}
	public class HyperlinkCollectionClearEventArgs : WorksheetsObjectChangedEventArgsBase {
		public HyperlinkCollectionClearEventArgs(Worksheet worksheet)
			: base(worksheet) {
		}
	}
}
