/*
 * Holds chunk size constants for chunked dictionaries, with separate x86 and x64 values.
 */
namespace CYMENEX.SyvoRia.Utils {
	public static class ChunkedDictionaryDefs {
		public const int OptimizedChunkSizeX86 = 5311;
		public const int OptimizedChunkSizeX64 = 3540;
	}
}
