/*
 * View info for the pattern-style popup list that swaps in row painters whose DrawItemText does
 * nothing, so rows show no caption text. CreateItemPainter picks the skinned or plain variant
 * according to IsSkinnedHighlightingEnabled.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;

	public class PatternStyleEditPopupImageComboBoxEditListBoxViewInfo : PopupImageComboBoxEditListBoxViewInfo {
		public PatternStyleEditPopupImageComboBoxEditListBoxViewInfo(PopupImageComboBoxEditListBox owner) : base(owner) { }
		protected override BaseListBoxItemPainter CreateItemPainter() {
			if (IsSkinnedHighlightingEnabled)
				return new PopupImageListBoxEmptySkinItemPainter();
			return new PopupImageListBoxEmptyItemPainter();
		}
	}

	/// <summary>
	/// Skinned painter variant with text drawing suppressed.
	/// </summary>
	public class PopupImageListBoxEmptySkinItemPainter : PopupImageListBoxSkinItemPainter {
		protected override void DrawItemText(ListBoxItemObjectInfoArgs e) { }
	}

	public class PopupImageListBoxEmptyItemPainter : PopupImageListBoxItemPainter {
		protected override void DrawItemText(ListBoxItemObjectInfoArgs e) { }
	}
}
