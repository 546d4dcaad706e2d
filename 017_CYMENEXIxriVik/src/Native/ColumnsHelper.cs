/*
 * Visits the five column settings by calling each matching callback on the supplied actions object
 * once, in a fixed order.
 */
namespace CYMENEX.IxriVik.Native {
	#region ColumnsHelper
	public static class ColumnsHelper {
		#region ForEach
		public static void ForEach(IColumnsActions actions) {
			actions.ColumnCountAction();
			actions.ColumnsAction();
			actions.DrawVerticalSeparatorAction();
			actions.EqualWidthColumnsAction();
			actions.SpaceAction();
		}
		#endregion
	}
	#endregion
}
