/*
 * Declares an empty public presenter class with no members.
 */
namespace CYMENEX.SyvoRia.Internal {
	using CYMENEX.SyvoRia;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Localization;

	public class InnerFormulaAutoCompletePresenter {
	}
}
