/*
 * Lays out and styles one cell of a multi-column list box row, reading the cell's text, image and
 * bounds back through its owning row object rather than storing them. Calc applies the paint
 * appearance first and then splits the cell bounds into an image area and a text area. The result
 * is kept in ImageBounds, ValueBounds, ImageAttributes and PaintAppearance for later drawing. The
 * font and the fore color come from the view info's grid appearance, then from the hot and
 * selected states.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Commands;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Utils;
using CYMENEX.XtraEditors.Reports;
using CYMENEX.Accessibility;
using System.Drawing.Imaging;
using System.Linq;

namespace CYMENEX.XtraEditors {
	public class MultiColumnListBoxCellInfo {
		readonly MultiColumnListBoxRowInfo row;
		readonly int index;

		internal MultiColumnListBoxCellInfo(int cellIndex, MultiColumnListBoxRowInfo row) {
			PaintAppearance = new FrozenAppearance();
			this.row = row;
			index = cellIndex;
		}

		public object Row { get { return row.GetRow(); } }
		public int RowIndex { get { return row.RowIndex; } }
		public int ColumnIndex { get { return index; } }
		/// <summary>
		/// Indexes RecordStrings directly with no range check, so the row must already hold a
		/// string for this column.
		/// </summary>
		public string Value { get { return row.RecordStrings[index]; } }
		public Image Image { get { return row.GetCellImage(index); } }
		public bool HasImage { get { return Image != null; } }
		public Rectangle Bounds { get{ return row.GetCellBounds(index); } }

		public Rectangle ImageBounds { get; internal set; }
		public Rectangle ValueBounds { get; internal set; }
		public ImageAttributes ImageAttributes { get; internal set; }
		public AppearanceObject PaintAppearance { get; private set; }

		/// <summary>
		/// A missing form or a Default setting both count as false here; only an explicit True
		/// enables it.
		/// </summary>
		public bool AllowGlyphSkinning { get { return row.Form != null && row.Form.AllowGlyphSkinning == DefaultBoolean.True; } }
		public object Tag { get { return row.Tag; } }

		/// <summary>
		/// Appearance is refreshed before layout, and layout always uses the cell's current Bounds
		/// from the row.
		/// </summary>
		internal void Calc(GraphicsCache cache, MultiColumnListBoxViewInfo viewInfo) {
			UpdatePaintAppearance(viewInfo);
			CalcContent(cache, viewInfo, Bounds);
		}

		/// <summary>
		/// If ScaleInteger returns its argument unchanged, bounds (0,0,100,20) with a 16x16 image
		/// give ImageBounds (2,2,16,16) and ValueBounds (23,0,77,19); without an image ValueBounds
		/// is (2,0,96,19), an indent on both sides and one pixel off the bottom.
		/// </summary>
		internal virtual void CalcContent(GraphicsCache cache, MultiColumnListBoxViewInfo viewInfo, Rectangle bounds) {
			int delta = viewInfo.ScaleInteger(1);
			int indent = viewInfo.ScaleInteger(2);
			int between = viewInfo.ScaleInteger(5);

			if (HasImage) {
				ImageBounds = new Rectangle(bounds.Left + indent, bounds.Top + (bounds.Height - Image.Height) / 2, Image.Width, Image.Height);
				ValueBounds = new Rectangle(ImageBounds.Right + between, bounds.Top, bounds.Right - ImageBounds.Right - between, bounds.Height - delta);
				// The image is tinted with the grid's current fore color; the text-only path
				// leaves ImageAttributes unchanged.
				ImageAttributes = ImageColorizer.GetColoredAttributes(viewInfo.AppearanceGrid.GetForeColor());
				return;
			}
			ValueBounds = new Rectangle(bounds.Left + indent, bounds.Top, bounds.Width - indent * 2, bounds.Height - delta);
		}

		internal virtual void UpdatePaintAppearance(MultiColumnListBoxViewInfo viewInfo) {
			PaintAppearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
			PaintAppearance.TextOptions.WordWrap = WordWrap.NoWrap;
			PaintAppearance.TextOptions.HAlignment = GetTextAlignment(viewInfo);

			if (viewInfo.AppearanceGrid != null) {
				PaintAppearance.Font = viewInfo.AppearanceGrid.Font;
				PaintAppearance.ForeColor = viewInfo.AppearanceGrid.ForeColor;
			}
			// The selected check runs after the hot check, so a row that is both hot and selected
			// ends up with the selected color.
			if (row.RowIndex == viewInfo.HotItemIndex) {
				PaintAppearance.ForeColor = GetHighlightedForeColor(viewInfo);
			}
			if (viewInfo.SelectedItemIndexes.Contains(row.RowIndex)) {
				PaintAppearance.ForeColor = GetSelectedForeColor(viewInfo);
			}
		}

		HorzAlignment GetTextAlignment(MultiColumnListBoxViewInfo viewInfo) {
			// Takes this column's header alignment value, adds one, and casts the result to
			// HorzAlignment.
			return (HorzAlignment)((int)((LookUpColumnHeaderObjectInfoArgs)viewInfo.Headers[index]).Alignment + 1);
		}

		/// <summary>
		/// Under an active skin, the skin's translation of ControlText is used, falling back to the
		/// grid fore color if that is empty; otherwise the view info's ActiveBorder system color is
		/// used.
		/// </summary>
		Color GetHighlightedForeColor(MultiColumnListBoxViewInfo vi) {
			CYMENEX.Skins.Skin skin = CYMENEX.Skins.CommonSkins.GetSkin(vi.Form.LookAndFeel);
			if (skin != null && vi.IsSkined) {
				Color color = skin.TranslateColor(SystemColors.ControlText);
				if (!color.IsEmpty) return color;
				else return vi.AppearanceGrid.ForeColor;
			}
			return vi.GetSystemColor(SystemColors.ActiveBorder);
		}

		/// <summary>
		/// Same fallback chain as the highlighted color, but based on HighlightText in both the
		/// skinned and the unskinned branch.
		/// </summary>
		Color GetSelectedForeColor(MultiColumnListBoxViewInfo vi) {
			CYMENEX.Skins.Skin skin = CYMENEX.Skins.CommonSkins.GetSkin(vi.Form.LookAndFeel);
			if (skin != null && vi.IsSkined) {
				Color color = skin.TranslateColor(SystemColors.HighlightText);
				if (!color.IsEmpty) return color;
				else return vi.AppearanceGrid.ForeColor;
			}
			return vi.GetSystemColor(SystemColors.HighlightText);
		}
	}
}
