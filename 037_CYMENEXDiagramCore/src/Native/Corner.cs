/*
 * The four rectangle corners, listed clockwise from the top-left one.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	internal enum Corner {
		TopLeft,
		TopRight,
		BottomRight,
		BottomLeft
	}
}
