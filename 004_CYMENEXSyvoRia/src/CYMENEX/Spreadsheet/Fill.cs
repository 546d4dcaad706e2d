/*
 * Describes a cell fill: background and pattern colors, the pattern type, a FillType switch
 * between pattern and gradient, and a read-only gradient.
 */
namespace CYMENEX.Spreadsheet {
	using System.Drawing;
	using CYMENEX.Office.Ranges;
	using CYMENEX.Spreadsheet.Services.Serialization;

	public interface Fill {
		Color BackgroundColor { get; set; }
		Color PatternColor { get; set; }
		PatternType PatternType { get; set; }
		FillType FillType { get; set; }
		GradientFill Gradient { get; }
	}
}
