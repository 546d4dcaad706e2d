/*
 * Holds one static, writable integer, MaxRating, initialised to five.
 */
namespace CYMENEX.Utils {
	internal static class ContextButtonConstants {
		public static int MaxRating = 5;
	}
}
