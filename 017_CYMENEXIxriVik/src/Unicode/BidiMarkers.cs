/*
 * Holds the Unicode bidirectional control characters as char constants: embeddings, overrides,
 * isolates, and implicit directional marks.
 */
namespace CYMENEX.IxriVik.Unicode
{
	public static class BidiMarkers
	{
		public const char LRE = (char)0x202A;
		public const char RLE = (char)0x202B;
		public const char LRO = (char)0x202D;
		public const char RLO = (char)0x202E;
		/// <summary>
		/// PDF closes the most recent LRE, RLE, LRO or RLO embedding or override.
		/// </summary>
		public const char PDF = (char)0x202C;
		public const char LRI = (char)0x2066;
		public const char RLI = (char)0x2067;
		public const char FSI = (char)0x2068;
		public const char PDI = (char)0x2069;
		public const char LRM = (char)0x200E;
		public const char RLM = (char)0x200F;
		public const char ALM = (char)0x061C;
	}
}
