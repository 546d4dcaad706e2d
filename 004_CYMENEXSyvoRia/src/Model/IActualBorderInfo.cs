/*
 * Read-only view of a cell's resolved border: a line style for each side, both diagonals and the
 * inner horizontal and vertical edges, an Outline flag, and for each edge a Color and an int color
 * index.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model
{
	#region IActualBorderInfo
	public interface IActualBorderInfo {
		XlBorderLineStyle LeftLineStyle { get; }
		XlBorderLineStyle RightLineStyle { get; }
		XlBorderLineStyle TopLineStyle { get; }
		XlBorderLineStyle BottomLineStyle { get; }
		XlBorderLineStyle DiagonalUpLineStyle { get; }
		XlBorderLineStyle DiagonalDownLineStyle { get; }
		XlBorderLineStyle HorizontalLineStyle { get; }
		XlBorderLineStyle VerticalLineStyle { get; }
		bool Outline { get; }
		Color LeftColor { get; }
		Color RightColor { get; }
		Color TopColor { get; }
		Color BottomColor { get; }
		/// <summary>
		/// One DiagonalColor and one DiagonalColorIndex serve both DiagonalUpLineStyle and
		/// DiagonalDownLineStyle, so the two diagonals cannot differ in color.
		/// </summary>
		Color DiagonalColor { get; }
		Color HorizontalColor { get; }
		Color VerticalColor { get; }
		int LeftColorIndex { get; }
		int RightColorIndex { get; }
		int TopColorIndex { get; }
		int BottomColorIndex { get; }
		int DiagonalColorIndex { get; }
		int HorizontalColorIndex { get; }
		int VerticalColorIndex { get; }
	}
	#endregion
}
