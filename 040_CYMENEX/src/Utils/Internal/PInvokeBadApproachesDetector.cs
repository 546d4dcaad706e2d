/*
 * Detects IL that reads an IntPtr-returning special-name method of Windows Forms Message and then
 * converts the value to int through an explicit operator. One two-step pattern, filtered by
 * IsFalsePositive, is shared by the Match overloads for an assembly, a type and a method.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.Utils.MVVM.Internal;
using System.Reflection;
using System.ComponentModel;
namespace CYMENEX.Utils.Internal {
    [DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
    public static class PInvokeBadApproachesDetector {
        static readonly ILReader.Pattern[] badApproachesPatterns = new ILReader.Pattern[] {
            GetIsWParamOrLParamDirectCastToInteger().WithFalsePositive(IsFalsePositive)
        };
        static Type tMessage = typeof(Message);
        public static bool Match(Assembly assembly, List<string> errors) {
            return ILAnalyzer.Match(badApproachesPatterns, assembly, errors);
        }
        public static bool Match(Type type, List<string> errors) {
            return ILAnalyzer.Match(badApproachesPatterns, type, errors); }
        public static bool Match(MethodInfo method, out string error) {
            return ILAnalyzer.Match(badApproachesPatterns, method, out error);
        }
        /// <summary>
        /// The first predicate catches the IntPtr getter and the second catches an op_Explicit
        /// returning int; this is the IL that (int)m.WParam produces.
        /// </summary>
        internal static ILReader.Pattern GetIsWParamOrLParamDirectCastToInteger() {
            return new ILReader.Pattern(
                i => ILAnalyzer.IsCall(i.OpCode) && IsWParamOrLParam(i.Operand as MethodInfo),
                i => ILAnalyzer.IsCall(i.OpCode) && IsExplicitCast<int>(i.Operand as MethodInfo)
            );
        }
        static bool IsWParamOrLParam(MethodInfo method) {
            return method != null && method.DeclaringType == tMessage && method.IsSpecialName && method.ReturnType == typeof(IntPtr);
        }
        static bool IsExplicitCast<T>(MethodInfo method) {
            return method != null && method.IsStatic && method.Name == "op_Explicit" && method.ReturnType == typeof(T);
        }
        /// <summary>
        /// Treats the match as spurious when the cast lies more than two instructions after the
        /// getter. For example, a getter at 10 with a cast at 11 is reported, while a cast at 13
        /// gives 3 and is dropped. The second search starts at the getter's index.
        /// </summary>
        internal static bool IsFalsePositive(ILReader.Instruction[] captures, ILReader reader) {
            var instructions = reader.Instructions;
            var index = Array.IndexOf(instructions, captures[0], 0);
            var index2 = Array.IndexOf(instructions, captures[1], index);
            return index2 - index > 2;
        }
    }
}
