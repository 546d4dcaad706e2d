/*
 * Decides whether a Dispose method leads to GC.SuppressFinalize. Match succeeds when the method is
 * FinalizeSuppressableBase.Dispose() or its IL calls GC.SuppressFinalize; otherwise it looks for a
 * call to a Dispose inherited from the base type and repeats the check on that method, climbing
 * the base chain. On failure error names the method where the search stopped.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Data.Helpers.LohPooled;
namespace CYMENEX.Utils.Internal {
	using CYMENEX.Utils.MVVM.Internal;
	using static CYMENEX.Utils.MVVM.Internal.ILReader;
	[DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
	public static class SuppressFinalizeUsageDetector {
		static readonly Pattern[] suppressFinalizeUsagePattern = { GetSuppressFinalizePattern() };
		static readonly MethodInfo mi_dispose_of_FinalizeSuppressableBase = typeof(FinalizeSuppressableBase).GetMethod("Dispose", BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
		static readonly MethodInfo mi_SuppressFinalize_of_GC = typeof(GC).GetMethod("SuppressFinalize");
		public static bool Match(MethodInfo method, out string error) {
			if (IsKnownException(method) || ILAnalyzer.Match(suppressFinalizeUsagePattern, method, out error)) {
				error = string.Empty;
				return true;
			}
			// A new Pattern is built for each call and its Captures are read after the match, so
			// the captured base call belongs to this method alone.
			Pattern basePattern = GetBaseDisposePattern(method.DeclaringType);
			if (ILAnalyzer.Match(new Pattern[] { basePattern }, method, out error)) {
				MethodInfo baseMethodInfo = (basePattern.Captures[0].Operand as MethodInfo);
				if (baseMethodInfo != null) {
					// If B.Dispose calls base.Dispose and A.Dispose calls
					// GC.SuppressFinalize(this), checking B recurses into A and returns true.
					return Match(baseMethodInfo, out error);
				}
			}
			error = method.Name;
			return false;
		}
		static bool IsKnownException(MethodInfo method) {
			return ILAnalyzer.IsSameMethod(method, mi_dispose_of_FinalizeSuppressableBase);
		}
		internal static Pattern GetSuppressFinalizePattern() {
			return new Pattern(i => ILAnalyzer.IsCall(i.OpCode) && ILAnalyzer.IsSameMethod((MethodBase)i.Operand, mi_SuppressFinalize_of_GC));
		}
		internal static Pattern GetBaseDisposePattern(Type type) {
			return new Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsBaseDispose(type.BaseType, i.Operand as MethodBase));
		}
		static bool IsBaseDispose(Type baseType, MethodBase method) {
			return method != null && baseType != null && method.Name == "Dispose" && method.DeclaringType.IsAssignableFrom(baseType);
		}
	}
}
