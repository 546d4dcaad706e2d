/*
 * Finds enum values being turned into strings through ToString in IL. The pattern pairs a
 * constrained prefix on an enum type with a callvirt to a method named ToString, and
 * IsFalsePositive then drops pairs that are not adjacent; the Match overloads apply this filtered
 * pattern to an assembly, a type or a method.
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
	public static class EnumUsageDetector {
		static readonly Pattern[] enumUsagePatterns = { GetEnumToStringPattern().WithFalsePositive(IsFalsePositive) };
		public static bool Match(Assembly assembly, List<string> errors) {
			return ILAnalyzer.Match(enumUsagePatterns, assembly, errors);
		}
		public static bool Match(Type type, List<string> errors) {
			return ILAnalyzer.Match(enumUsagePatterns, type, errors);
		}
		public static bool Match(MethodInfo method, out string error) {
			return ILAnalyzer.Match(enumUsagePatterns, method, out error);
		}
		internal static Pattern GetEnumToStringPattern() {
			// The predicates are in order: the first matches the constrained prefix, whose operand
			// is the enum type, and the second matches the callvirt it modifies.
			return new Pattern(i => i.OpCode == OpCodes.Constrained && IsEnum(i.Operand as Type), i => i.OpCode == OpCodes.Callvirt && IsToStringMethod(i.Operand as MethodInfo));
		}
		static bool IsEnum(Type type) {
			return type != null && type.IsEnum;
		}
		static bool IsToStringMethod(MethodBase method) {
			// Any method named ToString passes, whatever its overload or declaring type.
			return method != null && method.Name == "ToString";
		}
		static bool IsFalsePositive(Instruction[] captures, ILReader reader) {
			var instructions = reader.Instructions;
			int a = Array.IndexOf(instructions, captures[0]);
			int b = Array.IndexOf(instructions, captures[1], a);
			// A callvirt right after the constrained prefix is kept. For example, positions 5
			// and 6 are reported. Pairs with other instructions between them are not
			// reported.
			return b - a != 1;
		}
	}
}
