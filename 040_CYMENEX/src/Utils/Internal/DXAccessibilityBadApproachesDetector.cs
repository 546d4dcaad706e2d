/*
 * Flags IL that calls either DXAccessibility AccessibilityNotifyClients overload, the
 * two-parameter or the three-parameter one. One shared pattern array is passed to
 * ILAnalyzer.Match, whether the target is an assembly, a type or a single method.
 */
using System.Collections.Generic;
using CYMENEX.Utils.MVVM.Internal;
using System.Reflection;
using System;
using CYMENEX.Utils.Helpers;
using System.ComponentModel;
namespace CYMENEX.Utils.Internal {
    [DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
    public static class DXAccessibilityBadApproachesDetector {
        /// <summary>
        /// The static initializer builds this array once, so every Match overload checks the same
        /// single pattern.
        /// </summary>
        static readonly ILReader.Pattern[] badApproachesPatterns = new ILReader.Pattern[] {
            GetAccessibilityNotifyClients(), 
        };
        public static bool Match(Assembly assembly, List<string> errors) {
            return ILAnalyzer.Match(badApproachesPatterns, assembly, errors);
        }
        public static bool Match(Type type, List<string> errors) {
            return ILAnalyzer.Match(badApproachesPatterns, type, errors);
        }
        public static bool Match(MethodInfo method, out string error) {
            return ILAnalyzer.Match(badApproachesPatterns, method, out error);
        }
        /// <summary>
        /// The predicate requires a call opcode before it inspects the operand. The 'as' cast turns
        /// any operand that is not a MethodBase into null.
        /// </summary>
        internal static ILReader.Pattern GetAccessibilityNotifyClients() {
            return new ILReader.Pattern(
                i => ILAnalyzer.IsCall(i.OpCode) && IsAccessibilityNotifyClientsMethod(i.Operand as MethodBase)
            );
        }
        /// <summary>
        /// Both overloads are compared through ILAnalyzer.IsSameMethod, so a call to either one
        /// counts as a match.
        /// </summary>
        static bool IsAccessibilityNotifyClientsMethod(MethodBase method) {
            return ILAnalyzer.IsSameMethod(method, DXAccessibility.AccessibilityNotifyClientsTwoParams)
                || ILAnalyzer.IsSameMethod(method, DXAccessibility.AccessibilityNotifyClientsThreeParams);
        }
    }
}
