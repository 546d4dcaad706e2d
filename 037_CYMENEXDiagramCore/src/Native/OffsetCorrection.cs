/*
 * Computes a corrected offset point from scroll change parameters.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public delegate Point OffsetCorrection(ScrollChangeParameters p);
}
