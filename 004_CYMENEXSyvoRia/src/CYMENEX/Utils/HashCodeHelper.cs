namespace CYMENEX.Utils {
	// Hash combining called by the spreadsheet (004) and rich-text (017) files; the library that
	// holds the original is not part of this tree. 017 compiles this file as a link.
	internal static class HashCodeHelper {
		public static int Calculate(params int[] values) {
			unchecked {
				int hash = 17;
				foreach (int value in values)
					hash = hash * 31 + value;
				return hash;
			}
		}
		public static int CalculateGeneric<T>(T value) {
			return Calculate(value == null ? 0 : value.GetHashCode());
		}
	}
}
