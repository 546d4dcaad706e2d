/*
 * One parameterless action per general section setting, from first-page options and paper sources
 * to text direction, right-to-left and endnote suppression, each working through implementer
 * state.
 */
namespace CYMENEX.IxriVik.Native {
	public interface IGeneralSettingsActions {
		void DifferentFirstPageAction();
		void FirstPagePaperSourceAction();
		void OnlyAllowEditingOfFormFieldsAction();
		void OtherPagePaperSourceAction();
		void StartTypeAction();
		void TextDirectionAction();
		void VerticalTextAlignmentAction();
		void RightToLeftAction();
		void SuppressEndnotesAction();
	}
}
