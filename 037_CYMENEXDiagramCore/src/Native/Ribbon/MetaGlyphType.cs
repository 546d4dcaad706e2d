/*
 * Glyph sizes as bit values; All equals 3, the bitwise union of Small and Large.
 */
namespace CYMENEX.Diagram.Core.Native.Ribbon {
	public enum MetaGlyphType {
		None = 0,
		Small = 1,
		Large = 2,
		All = 3
	}
}
