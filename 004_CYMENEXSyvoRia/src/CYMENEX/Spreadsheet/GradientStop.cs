/*
 * One gradient stop, with a read-only position and color.
 */
namespace CYMENEX.Spreadsheet {
	using System.Drawing;

	public interface GradientStop {
		double Position { get; }
		Color Color { get; }
	}
}
