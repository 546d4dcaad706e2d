/*
 * Turns a cell's indent level into a layout indent, choosing a converter by indent type. Plain
 * cells get three space widths per level. Pivot cells also get room for an expand/collapse button,
 * and cells with a conditional-formatting icon also get the icon width. The three converters are
 * static instances shared by every call to CreateIndent.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region CellIndentValueBuilder
	public static class CellIndentValueBuilder {
		static readonly CellIndentValueConverter baseConverter = new CellIndentValueConverter();
		static readonly CellIndentValueConverter pivotConverter = new PivotCellIndentValueConverter();
		static readonly CellIndentValueConverter cfConverter = new ConditionalFormattingIconIndentValueConverter();
		public static int CreateIndent(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent, DisplayTextIndentType indentType) {
			CellIndentValueConverter converter = GetConverter(indentType);
			int indent = converter.Convert(layoutUnitConverter, info, baseIndent);
			return indent;
		}
		static CellIndentValueConverter GetConverter(DisplayTextIndentType indentType) {
			// Any indent type other than Pivot or Icon uses the base converter.
			switch (indentType) {
				case DisplayTextIndentType.Pivot:
					return pivotConverter;
				case DisplayTextIndentType.Icon:
					return cfConverter;
				default:
					return baseConverter;
			}
		}
	}
	#endregion
	#region CellIndentValueConverter
	public class CellIndentValueConverter {
		public virtual int Convert(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent) {
			int spaceWidth = info.SpaceWidth;
			// Level 2 with a space width of 4 gives 2 * 3 * 4 = 24; level 0 gives 0, before any
			// extra that subclasses add.
			return baseIndent * 3 * spaceWidth;
		}
	}
	#endregion
	#region PivotCellIndentValueConverter
	public class PivotCellIndentValueConverter : CellIndentValueConverter {
		internal const int ExpandCollapseButtonPixelsSize = 9;
		internal const int ExpandCollapseButtonPixelsPadding = 5;
		public override int Convert(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent) {
			int converted = base.Convert(layoutUnitConverter, info, baseIndent);
			converted += GetAdditionalIndent(layoutUnitConverter);
			return converted;
		}
		protected int GetAdditionalIndent(DocumentLayoutUnitConverter layoutUnitConverter) {
			// Adds 9 + 5 = 14 pixels, converted to layout units, whatever the indent level.
			return layoutUnitConverter.PixelsToLayoutUnits(ExpandCollapseButtonPixelsSize + ExpandCollapseButtonPixelsPadding);
		}
	}
	#endregion
	#region ConditionalFormattingIconIndentValueConverter
	public class ConditionalFormattingIconIndentValueConverter : CellIndentValueConverter {
		internal const int IconWidth = 16;
		public static int GetAdditionalIndent(DocumentLayoutUnitConverter layoutUnitConverter) {
			// Converts the 16-pixel icon width, given at 96 DPI, to layout units at the screen's
			// horizontal DPI.
			return layoutUnitConverter.Pixels96DPIToLayoutUnits(IconWidth, layoutUnitConverter.ScreenDpiX);
		}
		public override int Convert(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent) {
			int converted = base.Convert(layoutUnitConverter, info, baseIndent);
			converted += GetAdditionalIndent(layoutUnitConverter);
			return converted;
		}
	}
	#endregion
}
