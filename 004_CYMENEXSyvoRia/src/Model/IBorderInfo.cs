/*
 * Writable counterpart of IActualBorderInfo, with the same members, each given a setter, so a
 * caller can build or change a border a side at a time.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model
{
	#region IBorderInfo
	public interface IBorderInfo {
		XlBorderLineStyle LeftLineStyle { get; set; }
		XlBorderLineStyle RightLineStyle { get; set; }
		XlBorderLineStyle TopLineStyle { get; set; }
		XlBorderLineStyle BottomLineStyle { get; set; }
		XlBorderLineStyle DiagonalUpLineStyle { get; set; }
		XlBorderLineStyle DiagonalDownLineStyle { get; set; }
		XlBorderLineStyle HorizontalLineStyle { get; set; }
		XlBorderLineStyle VerticalLineStyle { get; set; }
		bool Outline { get; set; }
		Color LeftColor { get; set; }
		Color RightColor { get; set; }
		Color TopColor { get; set; }
		Color BottomColor { get; set; }
		/// <summary>
		/// One value covers both diagonal lines, so setting it recolors DiagonalUpLineStyle and
		/// DiagonalDownLineStyle together; DiagonalColorIndex works the same way.
		/// </summary>
		Color DiagonalColor { get; set; }
		Color HorizontalColor { get; set; }
		Color VerticalColor { get; set; }
		int LeftColorIndex { get; set; }
		int RightColorIndex { get; set; }
		int TopColorIndex { get; set; }
		int BottomColorIndex { get; set; }
		int DiagonalColorIndex { get; set; }
		int HorizontalColorIndex { get; set; }
		int VerticalColorIndex { get; set; }
	}
	#endregion
}
