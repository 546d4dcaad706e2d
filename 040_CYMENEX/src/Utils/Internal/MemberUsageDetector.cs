/*
 * Reports IL in an assembly that uses the given methods or property getters. Each target becomes
 * one pattern, which matches any instruction whose operand is that same method. ILAnalyzer.Match
 * runs the patterns over the assembly and fills the error list. An optional set of types becomes
 * each pattern's ignore filter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CYMENEX.Utils.MVVM.Internal;
using System.ComponentModel;
namespace CYMENEX.Utils.Internal {
    [DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
    public static class MemberUsageDetector {
        [System.Security.SecuritySafeCritical]
        public static bool Match(Assembly assembly, List<string> errors, MethodBase method, HashSet<Type> exclude = null) {
            var patterns = new ILReader.Pattern[] { GetMethodUsage(method, exclude) };
            return ILAnalyzer.Match(patterns, assembly, errors);
        }
        [System.Security.SecuritySafeCritical]
        public static bool Match(Assembly assembly, List<string> errors, MethodBase[] methods, HashSet<Type> exclude = null) {
            var patterns = new ILReader.Pattern[methods.Length];
            for (int i = 0; i < patterns.Length; i++) {
                patterns[i] = GetMethodUsage(methods[i], exclude);
            }
            return ILAnalyzer.Match(patterns, assembly, errors);
        }
        [System.Security.SecuritySafeCritical]
        public static bool Match(Assembly assembly, List<string> errors, PropertyInfo property, HashSet<Type> exclude = null) {
            // Only the getter is matched, so calls to the property's setter are not reported.
            var patterns = new ILReader.Pattern[] { GetMethodUsage(property.GetMethod, exclude) };
            return ILAnalyzer.Match(patterns, assembly, errors);
        }
        [System.Security.SecuritySafeCritical]
        public static bool Match(Assembly assembly, List<string> errors, PropertyInfo[] properties, HashSet<Type> exclude = null) {
            var patterns = new ILReader.Pattern[properties.Length];
            for (int i = 0; i < patterns.Length; i++) {
                patterns[i] = GetMethodUsage(properties[i].GetMethod, exclude);
            }
            return ILAnalyzer.Match(patterns, assembly, errors);
        }
        /// <summary>
        /// The operand test does not check the opcode, so instructions such as newobj or ldftn that
        /// reference the method also match.
        /// </summary>
        static ILReader.Pattern GetMethodUsage(MethodBase method, HashSet<Type> exclude) {
            var pattern = new ILReader.Pattern(
                    i => i.Operand is MethodBase && ILAnalyzer.IsSameMethod(method, i.Operand as MethodBase)
                );
            // exclude.Contains is handed to WithIgnorance as a predicate. When there is no set,
            // the pattern is used unchanged.
            return exclude == null ? pattern : pattern.WithIgnorance(exclude.Contains);
        }
    }
}
