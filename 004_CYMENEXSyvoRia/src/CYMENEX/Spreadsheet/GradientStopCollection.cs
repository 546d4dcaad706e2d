/*
 * Editable list of gradient stops, added as position and color pairs and read by index.
 */
namespace CYMENEX.Spreadsheet {
	using System.Drawing;

	public interface GradientStopCollection {
		int Count { get; }
		GradientStop this[int index] { get; }
		void Add(double position, Color color);
		void RemoveAt(int index);
		void Clear();
	}
}
