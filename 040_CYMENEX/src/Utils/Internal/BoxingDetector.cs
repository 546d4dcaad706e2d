/*
 * Finds value types that are boxed just before being passed to string.Format or string.Concat, by
 * scanning method IL for two-step patterns: a box of a value type followed by a call to one of
 * those methods. The patterns are built once in the static constructor, each filtered by
 * IsFalsePositive. The public Match overloads hand the same pattern array to ILAnalyzer for a
 * whole assembly, a type or one method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
using ILAnalyzer = CYMENEX.Utils.MVVM.Internal.ILAnalyzer;
using InstructionBase = CYMENEX.Utils.MVVM.Internal.ILReader.InstructionBase;

namespace CYMENEX.Utils.Internal {
    [DXBrowsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static class BoxingDetector {
        /// <summary>
        /// Shared with BoxingDetectorCritical, which uses it to find the box instruction in front
        /// of a matched Enum call.
        /// </summary>
        internal static readonly Func<ILReader.Instruction, bool> ValueTypeBoxing = IsValueTypeBox;
        static readonly ILReader.Pattern[] boxingPatterns;
        static BoxingDetector() {
            // Each pattern pairs the value-type box predicate with a call predicate, and
            // WithFalsePositive attaches IsFalsePositive to filter out matches.
            boxingPatterns = new[] { 
                GetStringFormatBoxingPattern().WithFalsePositive(IsFalsePositive),
                GetStringConcatBoxingPattern().WithFalsePositive(IsFalsePositive),
            };
        }

        public static bool Match(Assembly assembly, List<string> errors) {
            return ILAnalyzer.Match(boxingPatterns, assembly, errors, false);
        }
        public static bool Match(Type type, List<string> errors) {
            return ILAnalyzer.Match(boxingPatterns, type, errors, false);
        }
        public static bool Match(MethodInfo method, out string error) {
            return ILAnalyzer.Match(boxingPatterns, method, out error, false);
        }
        internal static ILReader.Pattern GetStringFormatBoxingPattern() {
            return new ILReader.Pattern(ValueTypeBoxing, i => ILAnalyzer.IsCall(i.OpCode) && IsFormatMethod(i.Operand as MethodInfo));
        }
        internal static ILReader.Pattern GetStringConcatBoxingPattern() {
            return new ILReader.Pattern(ValueTypeBoxing, i => ILAnalyzer.IsCall(i.OpCode) && IsConcatMethod(i.Operand as MethodInfo));
        }
        static bool IsValueTypeBox(ILReader.Instruction instruction) {
            return instruction.OpCode == OpCodes.Box && IsValueType(instruction.Operand as Type);
        }
        static bool IsValueType(Type type) {
            return type != null && type.IsValueType;
        }
        static bool IsToStringMethod(MethodBase method) {
            return method != null && method.Name == "ToString";
        }
        static bool IsFormatMethod(MethodBase method) {
            return method != null && method.DeclaringType == typeof(string) && method.Name == "Format";
        }
        static bool IsConcatMethod(MethodBase method) {
            return method != null && method.DeclaringType == typeof(string) && method.Name == "Concat";
        }
        static bool IsFalsePositive(ILReader.Instruction[] captures, ILReader reader) {
            // A match is rejected when the enclosing method is itself a ToString method, or when
            // the call lies too far after the box to be taking the boxed value as an argument.
            return IsFalsePositiveBecauseOfToSting(captures, reader.Method) || IsFalsePositiveBecauseOfDistance(captures, reader.Instructions);
        }
        static bool IsFalsePositiveBecauseOfToSting(ILReader.Instruction[] captures, MethodBase ownerMethod) {
            if(!IsToStringMethod(ownerMethod))
                return false;
            // captures[1] holds the matched call and captures[0] holds the box instruction.
            MethodInfo method = captures[1].Operand as MethodInfo;
            return IsConcatMethod(method) || IsFormatMethod(method);
        }
        static bool IsFalsePositiveBecauseOfDistance(ILReader.Instruction[] captures, ILReader.Instruction[] instructions) {
            // The call is searched from the box position onward, so an equal instruction earlier
            // in the body is not picked.
            int boxingIndex = Array.IndexOf(instructions, captures[0]);
            int callIndex = Array.IndexOf(instructions, captures[1], boxingIndex);
            MethodInfo method = captures[1].Operand as MethodInfo;
            // The allowed gap is four instructions per parameter of the called method; for
            // example, string.Format(string, object) has two parameters, so a call more than 8
            // instructions after the box counts as unrelated.
            return method.DeclaringType == typeof(string) && callIndex - boxingIndex > 4 * method.GetParameters().Length;
        }
    }
}
