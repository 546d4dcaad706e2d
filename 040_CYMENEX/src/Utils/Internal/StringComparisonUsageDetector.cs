/*
 * Finds string search calls that take no StringComparison argument and are given a string literal.
 * Eight overloads are resolved once into static fields. The pattern matches any call to one of
 * them, and IsFalsePositive keeps a match only when an ldstr sits a few instructions before the
 * call, rewriting the capture to carry that literal.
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
	public static class StringComparisonUsageDetector {
		static readonly Pattern[] stringComparisonPatterns = { GetDefaultComparisonPattern().WithFalsePositive(IsFalsePositive) };
		/// <summary>
		/// Each field holds one exact public instance overload, looked up by parameter list;
		/// overloads taking a StringComparison or a char are not among them, so calls to those
		/// never match.
		/// </summary>
		static readonly MethodInfo
				mi_startsWith = typeof(string).GetMethod("StartsWith", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string) }, null),
				mi_endsWith = typeof(string).GetMethod("EndsWith", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string) }, null),
				mi_IndexOf_1 = typeof(string).GetMethod("IndexOf", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string) }, null),
				mi_IndexOf_2 = typeof(string).GetMethod("IndexOf", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string), typeof(int) }, null),
				mi_IndexOf_3 = typeof(string).GetMethod("IndexOf", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string), typeof(int), typeof(int) }, null),
				mi_LastIndexOf_1 = typeof(string).GetMethod("LastIndexOf", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string) }, null),
				mi_LastIndexOf_2 = typeof(string).GetMethod("LastIndexOf", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string), typeof(int) }, null),
				mi_LastIndexOf_3 = typeof(string).GetMethod("LastIndexOf", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string), typeof(int), typeof(int) }, null);
		public static bool Match(Assembly assembly, List<string> errors) {
			return ILAnalyzer.Match(stringComparisonPatterns, assembly, errors);
		}
		public static bool Match(Type type, List<string> errors) {
			return ILAnalyzer.Match(stringComparisonPatterns, type, errors);
		}
		public static bool Match(MethodInfo method, out string error) {
			return ILAnalyzer.Match(stringComparisonPatterns, method, out error);
		}
		internal static Pattern GetDefaultComparisonPattern() {
			return new Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsXXXWith(i.Operand as MethodBase));
		}
		static bool IsXXXWith(MethodBase method) {
			return ILAnalyzer.IsSameMethod(method, mi_startsWith) || ILAnalyzer.IsSameMethod(method, mi_endsWith) ||
					ILAnalyzer.IsSameMethod(method, mi_IndexOf_1) || ILAnalyzer.IsSameMethod(method, mi_IndexOf_2) || ILAnalyzer.IsSameMethod(method, mi_IndexOf_3) ||
					ILAnalyzer.IsSameMethod(method, mi_LastIndexOf_1) || ILAnalyzer.IsSameMethod(method, mi_LastIndexOf_2) || ILAnalyzer.IsSameMethod(method, mi_LastIndexOf_3);
		}
		internal static bool IsFalsePositive(Instruction[] captures, ILReader reader) {
			int xxxWithIndex = Array.IndexOf(reader.Instructions, captures[0]);
			var xxxWithMethod = captures[0].Operand as MethodInfo;
			// The window covers two instructions per parameter before the call, and j stops above
			// i, so index i itself is never read. For StartsWith(string) at index 10, i is 8 and
			// only index 9 is checked; for IndexOf(string, int, int) at 20, i is 14 and indexes 19
			// down to 15 are checked.
			for (int i = Math.Max(0, xxxWithIndex - xxxWithMethod.GetParameters().Length * 2), j = xxxWithIndex - 1; j > i; j--) {
				var instruction = reader.Instructions[j];
				if (instruction.OpCode == OpCodes.Ldstr) {
					// The capture becomes a ParametrizedCall wrapping the call and the literal in
					// double quotes, and the match is kept.
					captures[0] = new ParametrizedCall(captures[0], string.Format("\"{0}\"", instruction.Operand));
					return false;
				}
			}
			return true;
		}
	}
}
