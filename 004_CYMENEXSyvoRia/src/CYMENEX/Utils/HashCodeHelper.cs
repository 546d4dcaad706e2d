namespace CYMENEX.Utils {
	// Hash combining called by the spreadsheet (004), rich-text (017) and utils (040) files.
	// 017 and 040 compile this file as a link.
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
		public static int StartGeneric<T1>(T1 value1) {
			return Combine(17, value1);
		}
		public static int FinishGeneric<T1, T2>(int seed, T1 value1, T2 value2) {
			return Combine(Combine(seed, value1), value2);
		}
		public static int FinishGeneric<T1, T2, T3>(int seed, T1 value1, T2 value2, T3 value3) {
			return Combine(FinishGeneric(seed, value1, value2), value3);
		}
		static int Combine<T>(int hash, T value) {
			unchecked {
				return hash * 31 + (value == null ? 0 : value.GetHashCode());
			}
		}
	}
}
