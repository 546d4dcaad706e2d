/*
 * Gradient endpoints: Prepare takes a color, and results are exposed as StartColor and EndColor.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Internal {
	public interface IGradientColorCalculator {
		Color StartColor { get; }
		Color EndColor { get; }
		void Prepare(Color colorValue);
	}
}
