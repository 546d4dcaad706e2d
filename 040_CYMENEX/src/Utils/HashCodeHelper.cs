namespace CYMENEX.Utils {
	// Hash combining called by the palette keys of this part (SvgPaletteKey, SvgCustomPaletteKey); the
	// library that holds the original is not part of this tree. 004 has its own copy with the members its files call.
	internal static class HashCodeHelper {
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
