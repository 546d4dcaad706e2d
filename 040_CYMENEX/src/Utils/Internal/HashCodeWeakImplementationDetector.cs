/*
 * Reports xor instructions that appear in methods named GetHashCode. Every xor matches the
 * pattern, and IsFalsePositive discards those in any other method, so the three Match overloads
 * only flag xor-based hash code code in an assembly, a type or a method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
namespace CYMENEX.Utils.Internal {
	using CYMENEX.Utils.MVVM.Internal;
	using static CYMENEX.Utils.MVVM.Internal.ILReader;
	[DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
	public static class HashCodeWeakImplementationDetector {
		static readonly Pattern[] weakImpPatterns = {
			GetXorImplPattern().WithFalsePositive(IsFalsePositive)
		};
		public static bool Match(Assembly assembly, List<string> errors) {
			return ILAnalyzer.Match(weakImpPatterns, assembly, errors);
		}
		public static bool Match(Type type, List<string> errors) {
			return ILAnalyzer.Match(weakImpPatterns, type, errors);
		}
		public static bool Match(MethodInfo method, out string error) {
			return ILAnalyzer.Match(weakImpPatterns, method, out error);
		}
		internal static Pattern GetXorImplPattern() {
			return new Pattern(i => i.OpCode == OpCodes.Xor);
		}
		static bool IsFalsePositive(Instruction[] captures, ILReader reader) {
			// Only the name is compared, so any method called GetHashCode counts, whatever its
			// parameters or declaring type.
			return reader.Method.Name != "GetHashCode";
		}
	}
}
