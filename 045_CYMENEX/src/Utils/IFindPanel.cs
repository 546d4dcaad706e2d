/*
 * Specifies what hosts need from a find panel: focus and size, filter text entry, auto-apply,
 * saving its state as an object and restoring it from one, and access to its find, clear, close,
 * next and previous buttons and its search editor.
 */
using System.Drawing;
using CYMENEX.XtraEditors;
namespace CYMENEX.Utils {
	public interface IFindPanel {
		bool ContainsFocus { get; }
		bool AllowAutoApply { get; set; }
		object SaveProperties();
		void RestoreProperties(object properties);
		void SetFilterText(string text);
		void FocusFindEditor();
		int Height { get; }
		int Width { get; }
		Rectangle Bounds { get; set; }
		bool Visible { get; set; }
		void UpdateButtons();
		void UpdateSearchButtons();
		SimpleButton FindButton { get; }
		SimpleButton ClearButton { get; }
		SimpleButton CloseButton { get; }
		MRUEdit FindEdit { get; }
		bool SearchMode { get; }
		SimpleButton NextButton { get; }
		SimpleButton PrevButton { get; }
	}
}
