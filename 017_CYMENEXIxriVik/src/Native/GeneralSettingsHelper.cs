/*
 * Visits the general section settings by calling each of the nine callbacks on the supplied
 * actions object once, in the written order, with no conditions.
 */
namespace CYMENEX.IxriVik.Native {
	#region GeneralSettingsHelper
	public static class GeneralSettingsHelper {
		#region ForEach
		public static void ForEach(IGeneralSettingsActions actions) {
			actions.DifferentFirstPageAction();
			actions.FirstPagePaperSourceAction();
			actions.OnlyAllowEditingOfFormFieldsAction();
			actions.OtherPagePaperSourceAction();
			actions.StartTypeAction();
			actions.TextDirectionAction();
			actions.VerticalTextAlignmentAction();
			actions.RightToLeftAction();
			actions.SuppressEndnotesAction();
		}
		#endregion
	}
	#endregion
}
