/*
 * Flags boxing hidden inside generic calls: HashCodeHelper generic methods, Dictionary<,> and
 * HashSet<> members keyed by a struct that keeps the inherited GetHashCode, and any method
 * declared on System.Enum. Each pattern matches a single call instruction and is built once in the
 * static constructor. Only the Enum pattern has a false-positive filter, which looks back for a
 * box before the call and attaches the boxed type to the capture. The Match overloads pass the
 * patterns to ILAnalyzer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
using ILAnalyzer = CYMENEX.Utils.MVVM.Internal.ILAnalyzer;
using InstructionBase = CYMENEX.Utils.MVVM.Internal.ILReader.InstructionBase;

namespace CYMENEX.Utils.Internal {
    [DXBrowsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static class BoxingDetectorCritical {
        static readonly ILReader.Pattern[] boxingPatterns;
        static readonly Type hashCodeHelperType = typeof(HashCodeHelper);
        /// <summary>
        /// Dictionary&lt;,&gt; and HashSet&lt;&gt; are open definitions, compared with
        /// GetGenericTypeDefinition of the called method's declaring type.
        /// </summary>
        static readonly Type dictionaryType = typeof(Dictionary<,>);
        static readonly Type hashSetType = typeof(HashSet<>);
        static BoxingDetectorCritical() {
            boxingPatterns = new[] {
                GetHashCodeHelperUsageWithBoxingPattern(),
                GetDictionaryUsageWithBoxingPattern(),
                GetHashSetUsageWithBoxingPattern(),
                GetEnumMethodBoxingPattern().WithFalsePositive(IsFalsePositive),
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
        internal static ILReader.Pattern GetHashCodeHelperUsageWithBoxingPattern() {
            return new ILReader.Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsHashCodeHelperGenericMethodWithBoxing(i.Operand as MethodInfo));
        }
        internal static ILReader.Pattern GetDictionaryUsageWithBoxingPattern() {
            return new ILReader.Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsDictionaryGenericMethodWithBoxing(i.Operand as MethodInfo));
        }
        internal static ILReader.Pattern GetHashSetUsageWithBoxingPattern() {
            return new ILReader.Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsHashSetGenericMethodWithBoxing(i.Operand as MethodInfo));
        }
        internal static ILReader.Pattern GetEnumMethodBoxingPattern() {
            return new ILReader.Pattern(i => ILAnalyzer.IsCall(i.OpCode) && IsEnumMethod(i.Operand as MethodInfo));
        }
        static bool IsHashCodeHelperGenericMethodWithBoxing(MethodBase method) {
            if(method == null || !method.IsGenericMethod || method.DeclaringType != hashCodeHelperType)
                return false;
            // Enum arguments always count; other value types count only when they do not override
            // GetHashCode, since the inherited ValueType implementation runs on a boxed instance.
            return method.GetGenericArguments().Any(x => x.IsEnum || x.IsValueType && HasBasicHashCodeImpl(x));
        }
        static bool IsDictionaryGenericMethodWithBoxing(MethodBase method) {
            if(method == null || !method.DeclaringType.IsGenericType || method.DeclaringType.GetGenericTypeDefinition() != dictionaryType)
                return false;
            return HasBoxingOfKeyParameter(method);
        }
        static bool IsHashSetGenericMethodWithBoxing(MethodBase method) {
            if(method == null || !method.DeclaringType.IsGenericType || method.DeclaringType.GetGenericTypeDefinition() != hashSetType)
                return false;
            return HasBoxingOfKeyParameter(method);
        }
        static bool HasBoxingOfKeyParameter(MethodBase method) {
            ParameterInfo[] parameters = method.GetParameters();
            if(parameters.Length == 0)
                return false;
            // The key is the declaring type's first generic argument; for example,
            // Dictionary<Point, int>.ContainsKey(Point) is flagged when Point has no GetHashCode
            // override, while parameterless members such as Clear are skipped by the length check
            // above.
            Type keyType = method.DeclaringType.GetGenericArguments()[0];
            return keyType.IsValueType && !keyType.IsGenericParameter && HasBasicHashCodeImpl(keyType) && parameters.Any(x => x.ParameterType == keyType);
        }
        static bool HasBasicHashCodeImpl(Type type) {
            // GetMethod returns the most derived public GetHashCode(); its declaring type is
            // ValueType only when the struct has no override.
            return type.GetMethod("GetHashCode", Type.EmptyTypes).DeclaringType == typeof(ValueType);
        }
        static bool IsEnumMethod(MethodBase method) {
            // Every call to an Enum method matches here; IsFalsePositive then decides which
            // matches are kept.
            return method != null && method.DeclaringType == typeof(Enum);
        }
        internal static bool IsFalsePositive(ILReader.Instruction[] captures, ILReader reader) {
            int index = Array.IndexOf(reader.Instructions, captures[0]);
            MethodInfo method = captures[0].Operand as MethodInfo;
            // The look-back covers two instructions per parameter and skips the lower bound
            // itself; for example, a one-parameter call at index 10 gives i = 8, so only index 9
            // is checked.
            for(int i = Math.Max(0, index - method.GetParameters().Length * 2), j = index - 1; j > i; j--) {
                ILReader.Instruction instruction = reader.Instructions[j];
                if(BoxingDetector.ValueTypeBoxing(instruction)) {
                    // Replacing the capture makes the report carry the boxed type, and returning
                    // false keeps the match.
                    captures[0] = new ILReader.ParametrizedCall(captures[0], instruction.Operand);
                    return false;
                }
            }
            // No box within the window, so the Enum call is dropped.
            return true;
        }
    }
}
