/*
 * Supplies layout data for the popup menu list box. Item text is set to one line, left-aligned,
 * vertically centered and trimmed with an ellipsis. The skinned or plain combo-box item painter is
 * chosen. The best width and single-item sizes feed the popup form's size calculations.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.TextEditController;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Native;
using CYMENEX.XtraEditors.ViewInfo;


namespace CYMENEX.XtraEditors.Popup {
	public class EditorPopupListBoxViewInfo : BaseListBoxViewInfo {
		TextOptions popupListBoxTextOptions;
		public EditorPopupListBoxViewInfo(EditorPopupMenuListBox owner)
			: base(owner) {
			// These options are created once and returned for every item, so popup items never
			// wrap and show an ellipsis when cut off.
			popupListBoxTextOptions = new TextOptions(CYMENEX.Utils.HorzAlignment.Near, CYMENEX.Utils.VertAlignment.Center, CYMENEX.Utils.WordWrap.NoWrap, CYMENEX.Utils.Trimming.EllipsisCharacter);
		}
		public override CYMENEX.Utils.TextOptions DefaultTextOptions {
			get {
				return popupListBoxTextOptions;
			}
		}
		protected override bool UseSkinBackgroundElement { get { return true; } }
		protected override bool DrawSkinBackgroundElement { get { return false; } }
		protected internal override bool GetHtmlDrawText() {
			return false;
		}
		protected internal int CalcBestWidth(int height) {
			// BestColumnWidth is treated as the client width and widened by the border painter to
			// the full control width. The height passed in only fills the rectangle.
			return BorderPainter.CalcBoundsByClientRectangle(new BorderObjectInfoArgs(null, new Rectangle(0, 0, BestColumnWidth, height), null)).Width;
		}
		protected override BaseListBoxItemPainter CreateItemPainter() {
			// The skinned combo-box painter is used when skinned highlighting is enabled, and the
			// plain one otherwise.
			if(IsSkinnedHighlightingEnabled) return ComboBoxSkinItemPainter.Instance;
			return ComboBoxItemPainter.Instance;
		}
		public Size GetItemSize(int index) {
			// The false argument is passed through unchanged to CalcItemSize.
			return CalcItemSize(index, false);
		}
	}
}
