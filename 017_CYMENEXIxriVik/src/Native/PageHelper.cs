/*
 * Calls the four page callbacks on the supplied actions object once each, in a fixed order.
 */
namespace CYMENEX.IxriVik.Native {
	#region PageHelper
	public static class PageHelper {
		#region ForEach
		public static void ForEach(IPageActions actions) {
			actions.HeightAction();
			actions.LandscapeAction();
			actions.PaperKindAction();
			actions.WidthAction();
		}
		#endregion
	}
	#endregion
}
