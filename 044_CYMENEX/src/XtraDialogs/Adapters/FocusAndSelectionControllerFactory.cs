/*
 * Chooses the multiple-selection controller when multiselect is true, otherwise the
 * single-selection one.
 */
namespace CYMENEX.XtraDialogs.Adapters {
	static class FocusAndSelectionControllerFactory {
		public static IFocusAndSelectionController CreateController(bool multiselect) {
			return multiselect ? (IFocusAndSelectionController)new MultipleFocusAndSelectionController()
							   : new SingleFocusAndSelectionController();
		}
	}
}
