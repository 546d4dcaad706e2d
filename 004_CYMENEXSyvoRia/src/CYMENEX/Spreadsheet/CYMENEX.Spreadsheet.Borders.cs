/*
 * Public contract for cell borders. Each side and the inside horizontal and vertical lines are
 * exposed as Border objects with a color and a line style, and diagonals are set through flat
 * properties. Helper methods apply or remove borders in bulk.
 */
using CYMENEX.Office;
using System.Drawing;

namespace CYMENEX.Spreadsheet {
	#region Border
	public interface Border {
		Color Color { get; set; }
		BorderLineStyle LineStyle { get; set; }
	}
	#endregion
	#region Borders
	public interface Borders {
		Border LeftBorder { get; }
		Border RightBorder { get; }
		Border TopBorder { get; }
		Border BottomBorder { get; }
		Border InsideHorizontalBorders { get; }
		Border InsideVerticalBorders { get; }
		Color DiagonalBorderColor { get; set; }
		BorderLineStyle DiagonalBorderLineStyle { get; set; }
		DiagonalBorderType DiagonalBorderType { get; set; }
		/// <summary>
		/// Outside borders cover the four outer edges only. SetAllBorders also covers the inside
		/// lines.
		/// </summary>
		void SetOutsideBorders(Color color, BorderLineStyle style);
		void SetDiagonalBorders(Color color, BorderLineStyle style, DiagonalBorderType diagonalBorderType);
		void SetAllBorders(Color color, BorderLineStyle style);
		void RemoveBorders();
	}
	#endregion
}
