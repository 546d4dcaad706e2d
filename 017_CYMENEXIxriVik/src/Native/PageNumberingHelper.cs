/*
 * Calls the four page numbering callbacks on the supplied actions object once each, in a fixed
 * order, with no conditions.
 */
namespace CYMENEX.IxriVik.Native {
	#region PageNumberingHelper
	public static class PageNumberingHelper {
		#region ForEach
		public static void ForEach(IPageNumberingActions actions) {
			actions.ChapterHeaderStyleAction();
			actions.ChapterSeparatorAction();
			actions.NumberingFormatAction();
			actions.FirstPageNumberAction();
		}
		#endregion
	}
	#endregion
}
