/*
 * Data bar geometry: Process takes no input, and results are read from Bar, AxisTop and
 * IsLeftToRight.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Internal {
	public interface ICondFmtDataBarPainterCalculator {
		void Process();
		Rectangle Bar { get; }
		Point AxisTop { get; }
		bool IsLeftToRight { get; }
	}
}
