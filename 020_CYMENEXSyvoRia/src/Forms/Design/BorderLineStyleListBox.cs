/*
 * Shows border line styles as a list box that is sized to show seven rows, never scrolls its top
 * item and centers item text. Setting a different BorderColor repaints the list, and RefreshLayout
 * re-runs the style-change handling.
 */
using System;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Office.Layout;
using System.Drawing;

namespace CYMENEX.SyvoRia.Forms.Design {
	[System.ComponentModel.DXToolboxItem(false)]
	public class BorderLineStyleListBox : ImageListBoxControl {
		internal const int ColumnCount = 2;
		internal const int ItemsInColumnCount = 7;
		#region Fields
		Color borderColor;
		#endregion
		/// <summary>
		/// Assigning the same color returns early, so nothing is repainted. Any other value is
		/// stored and then Refresh redraws the items with it.
		/// </summary>
		public Color BorderColor {
			get { return borderColor; }
			set {
				if (borderColor == value)
					return;
				borderColor = value;
				Refresh();
			}
		}
		public DocumentLayoutUnitConverter LayoutUnitConverter { get; set; }
		/// <summary>
		/// The getter always returns 0 and the setter discards its value, so the first visible item
		/// stays at index 0.
		/// </summary>
		public override int TopIndex { get { return 0; } set { } }
		protected internal BorderLineStyleImageListBoxViewInfo ViewInfo { get { return base.ViewInfo as BorderLineStyleImageListBoxViewInfo; } }
		protected override BaseStyleControlViewInfo CreateViewInfo() {
			BorderLineStyleImageListBoxViewInfo info = new BorderLineStyleImageListBoxViewInfo(this);
			info.DefaultTextOptions.HAlignment = HorzAlignment.Center;
			return info;
		}
		#region RefreshLayout
		internal void RefreshLayout() {
			OnStyleChanged(Appearance, EventArgs.Empty);
		}
		#endregion
		/// <summary>
		/// The base size is returned unchanged if there is no view info yet or the control is
		/// disposed.
		/// </summary>
		protected override System.Drawing.Size CalcSizeableMinSize() {
			System.Drawing.Size result = base.CalcSizeableMinSize();
			if (ViewInfo == null || IsDisposed)
				return result;
			// The height fits ItemsInColumnCount rows plus the top inset counted twice. For
			// example, with ItemHeight 20 and content 2 pixels below the client top, 20*7+2*2 =
			// 144. The width keeps the base value.
			int height = ViewInfo.ItemHeight * ItemsInColumnCount;
			height += (ViewInfo.ContentRect.Y - ViewInfo.ClientRect.Y) * 2;
			return new Size(result.Width, height);
		}
	}
}
