/*
 * Builds an IL pattern for Type.GetField calls and runs the class's pattern array through
 * ILAnalyzer.Match. The three Match overloads hand reflectionUsagePatterns to the analyzer for an
 * assembly, a type or a method, and GetGetFieldPattern yields a pattern matching call instructions
 * whose target is GetField.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
namespace CYMENEX.Utils.Internal {
	using CYMENEX.Utils.Helpers;
	using CYMENEX.Utils.MVVM;
	using CYMENEX.Utils.MVVM.Internal;
	using static CYMENEX.Utils.MVVM.Internal.ILReader;
	[DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
	public static class ReflectionUsageDetector {
		static readonly Pattern[] reflectionUsagePatterns = {
		};
		public static bool Match(Assembly assembly, List<string> errors) {
			return ILAnalyzer.Match(reflectionUsagePatterns, assembly, errors);
		}
		public static bool Match(Type type, List<string> errors) {
			return ILAnalyzer.Match(reflectionUsagePatterns, type, errors);
		}
		public static bool Match(MethodInfo method, out string error) {
			return ILAnalyzer.Match(reflectionUsagePatterns, method, out error);
		}
		internal static Pattern GetGetFieldPattern() {
			return new Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsGetFieldMethod(i.Operand as MethodBase));
		}
		static bool IsGetFieldMethod(MethodBase method) {
			// The declaring type must be Type or derive from it, so a GetField on another class
			// does not match; a null or non-MethodBase operand fails.
			return method != null && method.Name == "GetField" && typeof(Type).IsAssignableFrom(method.DeclaringType);
		}
	}
}
