/*
 * Formula autocomplete presenter: it is activated with a document model, shows suggestion lists
 * and parameter descriptions, moves between items and raises ValueChanged.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Internal {
	public interface IFormulaAutoCompletePresenter {
		AutoCompleteSuggestedObject ActiveSuggestedObject { get; }
		bool IsListVisible { get; }
		bool KeepVisible { get; }
		void Activate(DocumentModel documentModel);
		void Deactivate();

		void SetLocation(Point point);

		void MoveNextItem();
		void MovePreviousItem();

		/// <summary>
		/// selectedIndex picks the entry in suggestedObjects that starts highlighted.
		/// </summary>
		void ShowFormulaList(AutoCompleteSuggestedObjects suggestedObjects, int selectedIndex);
		void HideFormulaList();

		void ShowParameterDescription(string description);
		void HideParameterDescription();

		event System.EventHandler ValueChanged;
	}
}
