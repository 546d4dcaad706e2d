/*
 * Finds calls to BeginInvoke on delegate types in compiled IL. One pattern is built once, and each
 * of the three Match overloads hands that same array to ILAnalyzer.Match for an assembly, a type
 * or a single method, so every scope uses the same rule.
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
	public static class DelegateUsageDetector {
		static readonly Pattern[] delegateUsagePatterns = { GetBeginInvokePattern() };
		public static bool Match(Assembly assembly, List<string> errors) {
			return ILAnalyzer.Match(delegateUsagePatterns, assembly, errors);
		}
		public static bool Match(Type type, List<string> errors) {
			return ILAnalyzer.Match(delegateUsagePatterns, type, errors);
		}
		public static bool Match(MethodInfo method, out string error) {
			return ILAnalyzer.Match(delegateUsagePatterns, method, out error);
		}
		internal static Pattern GetBeginInvokePattern() {
			return new Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsBeginInvokeMethod(i.Operand as MethodBase));
		}
		static bool IsBeginInvokeMethod(MethodBase method) {
			// Any delegate qualifies, since delegate types derive from MulticastDelegate; an
			// operand that is not a MethodBase becomes null and fails the check.
			return method != null && method.Name == "BeginInvoke" && typeof(MulticastDelegate).IsAssignableFrom(method.DeclaringType);
		}
	}
}
