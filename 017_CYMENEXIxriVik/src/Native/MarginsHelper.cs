/*
 * Calls the eight margin callbacks on the supplied actions object once each. The four edges come
 * first, then the gutter, gutter alignment, header offset and footer offset.
 */
namespace CYMENEX.IxriVik.Native {
	#region MarginsHelper
	public static class MarginsHelper {
		#region ForEach
		public static void ForEach(IMarginsActions actions) {
			actions.LeftAction();
			actions.RightAction();
			actions.TopAction();
			actions.BottomAction();
			actions.GutterAction();
			actions.GutterAlignmentAction();
			actions.HeaderOffsetAction();
			actions.FooterOffsetAction();
		}
		#endregion
	}
	#endregion
}
