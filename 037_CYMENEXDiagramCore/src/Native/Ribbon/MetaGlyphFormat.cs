/*
 * Flags for glyph image formats; All combines Png and Svg, which gives 3.
 */
using System;

namespace CYMENEX.Diagram.Core.Native.Ribbon {
	[Flags]
	public enum MetaGlyphFormat {
		None = 0,
		Png = 1,
		Svg = 2,
		All = Png | Svg
	}
}
