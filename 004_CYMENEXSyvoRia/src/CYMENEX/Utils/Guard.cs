using System;

namespace CYMENEX.Utils {
	// Argument checks called by the spreadsheet (004), rich-text (017), utils (040) and editors (045) files.
	// 017, 040 and 045 compile this file as a link.
	internal static class Guard {
		public static void ArgumentNotNull(object value, string name) {
			if (value == null)
				throw new ArgumentNullException(name);
		}
		public static void ArgumentIsNotNullOrEmpty(string value, string name) {
			if (value == null)
				throw new ArgumentNullException(name);
			if (value.Length == 0)
				throw new ArgumentException("The value cannot be empty.", name);
		}
		public static void ArgumentNonNegative(int value, string name) {
			if (value < 0)
				throw new ArgumentOutOfRangeException(name, value, "The value cannot be negative.");
		}
		public static void ArgumentPositive(int value, string name) {
			if (value <= 0)
				throw new ArgumentOutOfRangeException(name, value, "The value must be positive.");
		}
	}
}
