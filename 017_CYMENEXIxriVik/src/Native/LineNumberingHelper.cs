/*
 * Calls the four line numbering callbacks on the supplied actions object once each, in a fixed
 * order.
 */
namespace CYMENEX.IxriVik.Native {
	#region LineNumberingHelper
	public static class LineNumberingHelper {
		#region ForEach
		public static void ForEach(ILineNumberingActions actions) {
			actions.DistanceAction();
			actions.NumberingRestartTypeAction();
			actions.StartingLineNumberAction();
			actions.StepAction();
		}
		#endregion
	}
	#endregion
}
