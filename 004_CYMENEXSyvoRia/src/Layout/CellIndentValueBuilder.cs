/*
 * Computes the horizontal indent of a cell's display text. A static builder maps the indent type
 * to one of three shared converter instances. The base converter scales the indent level by three
 * space widths. The pivot and icon converters add a fixed pixel width on top of that, converted to
 * layout units for the screen DPI.
 */
using System;
using System.Text;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Layout {
	public static class CellIndentValueBuilder {
		/// <summary>
		/// The three converters are shared, stateless instances that every call reuses.
		/// GetConverter chooses between them, so adding an indent type means adding both a case
		/// there and an instance here.
		/// </summary>
		static readonly CellIndentValueConverter baseConverter = new CellIndentValueConverter();
		static readonly CellIndentValueConverter pivotConverter = new PivotCellIndentValueConverter();
		static readonly CellIndentValueConverter cfConverter = new ConditionalFormattingIconIndentValueConverter();
		/// <summary>
		/// Any indent type other than Pivot or Icon falls to the default branch and gets the plain
		/// space-based indent with no extra width.
		/// </summary>
		public static int CreateIndent(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent, DisplayTextIndentType indentType) {
			CellIndentValueConverter converter = GetConverter(indentType);
			int actualIndent = converter.Convert(layoutUnitConverter, info, baseIndent);
			return actualIndent;
		}
		static CellIndentValueConverter GetConverter(DisplayTextIndentType indentType) {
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
	public class CellIndentValueConverter {
		public virtual int Convert(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent) {
			int spaceWidth = info.SpaceWidth;
			// Each indent level is three space widths. For example, baseIndent 2 with SpaceWidth 7
			// gives 2*3*7 = 42, in the same units as SpaceWidth. A baseIndent of 0 gives 0, so the
			// subclasses then return only their extra width.
			return (((baseIndent * 3) * spaceWidth));
		}
	}
	public class PivotCellIndentValueConverter : CellIndentValueConverter {
		internal const int ExpandCollapseButtonPixelsSize = 9;
		internal const int ExpandCollapseButtonPixelsPadding = 5;
		public override int Convert(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent) {
			int actualIndent = base.Convert(layoutUnitConverter, info, baseIndent);
			actualIndent += GetAdditionalIndent(layoutUnitConverter);
			return actualIndent;
		}
		protected int GetAdditionalIndent(DocumentLayoutUnitConverter layoutUnitConverter) {
			// The button's 9 pixels plus 5 pixels of padding make 14 pixels. HighDpiUnitCalculator
			// corrects that for the screen DPI before it is converted to layout units.
			int pixelsWidth = HighDpiUnitCalculator.GetCorrectedSize(ExpandCollapseButtonPixelsSize + ExpandCollapseButtonPixelsPadding, layoutUnitConverter.ScreenDpi);
			return layoutUnitConverter.PixelsToLayoutUnits(pixelsWidth);
		}
	}
	public class ConditionalFormattingIconIndentValueConverter : CellIndentValueConverter {
		internal const int IconWidth = 16;
		public static int GetAdditionalIndent(DocumentLayoutUnitConverter layoutUnitConverter) {
			// This is 16 pixels measured at 96 DPI, scaled to the horizontal screen DPI. It is
			// public and static so callers can get the icon width without an instance.
			return layoutUnitConverter.Pixels96DPIToLayoutUnits(IconWidth, layoutUnitConverter.ScreenDpiX);
		}
		public override int Convert(DocumentLayoutUnitConverter layoutUnitConverter, FontInfo info, int baseIndent) {
			int actualIndent = base.Convert(layoutUnitConverter, info, baseIndent);
			actualIndent += GetAdditionalIndent(layoutUnitConverter);
			return actualIndent;
		}
	}
}
