/*
 * Finds value types being boxed shortly before a call to an instance method of ArrayList. The
 * pattern captures a boxing instruction from BoxingDetector.ValueTypeBoxing, then such a call, and
 * IsFalsePositive drops pairs too far apart for the boxed value to be one of the call's arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
using static CYMENEX.Utils.MVVM.Internal.ILReader;
namespace CYMENEX.Utils.Internal {
	[DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
	public static class ObsoleteTypesUsageDetector {
		static readonly Pattern[] boxingPatterns = { GetArrayListUsageWithBoxingPattern().WithFalsePositive(IsFalsePositive) };
		static readonly Type arrayListType = typeof(ArrayList);
		public static bool Match(Assembly assembly, List<string> errors) {
			return ILAnalyzer.Match(boxingPatterns, assembly, errors);
		}
		public static bool Match(Type type, List<string> errors) {
			return ILAnalyzer.Match(boxingPatterns, type, errors);
		}
		public static bool Match(MethodInfo method, out string error) {
			return ILAnalyzer.Match(boxingPatterns, method, out error);
		}
		internal static Pattern GetArrayListUsageWithBoxingPattern() {
			return new Pattern(BoxingDetector.ValueTypeBoxing, i => ILAnalyzer.IsCall(i.OpCode) && IsArrayListMethod(i.Operand as MethodInfo));
		}
		static bool IsArrayListMethod(MethodBase method) {
			return method != null && !method.IsStatic && method.DeclaringType == arrayListType;
		}
		internal static bool IsFalsePositive(Instruction[] captures, ILReader reader) {
			return IsFalsePositiveBecauseOfDistance(captures, reader.Instructions);
		}
		static bool IsFalsePositiveBecauseOfDistance(Instruction[] captures, Instruction[] instructions) {
			int a = Array.IndexOf(instructions, captures[0]); 
			int b = Array.IndexOf(instructions, captures[1], a);
			// The allowed gap is two instructions per parameter of the called method. For
			// ArrayList.Add(object), with one parameter, a box at 10 and the call at 12 give 2,
			// which is not over 2, so it is reported; a box at 9 gives 3 and is dropped.
			return b - a > 2 * ((MethodInfo)captures[1].Operand).GetParameters().Length;
		}
	}
}
