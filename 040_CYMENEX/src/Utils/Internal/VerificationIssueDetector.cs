/*
 * Finds two IL shapes built on readonly fields. The first is a readonly Nullable<T> field followed
 * by a call to HasValue or the parameterless GetValueOrDefault. The second is a readonly
 * value-type field followed by an instance call declared on object, Enum or ValueType, other than
 * the object constructor. The patterns are rebuilt on every Match call, each with a distance-based
 * false-positive filter. Types in the optional exclusion set are skipped when they declare the
 * method containing the match.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.MVVM.Internal;
using System.ComponentModel;
namespace CYMENEX.Utils.Internal {
    [DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
    public static class VerificationIssueDetector {
        /// <summary>
        /// Comparing against this open definition lets IsNullableType recognise any constructed
        /// nullable, such as int? or bool?.
        /// </summary>
        static readonly Type nullableType = typeof(Nullable<>);
        [System.Security.SecuritySafeCritical]
        static ILReader.Pattern[] GetPatterns(HashSet<Type> exclude) {
            return new ILReader.Pattern[] {
                GetReadOnlyNullableHasValue(exclude), 
                GetBaseTypeMethodCallOnValueType(exclude)
            };
        }
        public static bool Match(Assembly assembly, List<string> errors, HashSet<Type> exclude = null) {
            // The assembly overload also passes true to ILAnalyzer.Match, whereas the method
            // overload never excludes any type.
            return ILAnalyzer.Match(GetPatterns(exclude), assembly, errors, true);
        }
        public static bool Match(MethodBase method, out string error) {
            return ILAnalyzer.Match(GetPatterns(null), method, out error);
        }
        static ILReader.Pattern GetReadOnlyNullableHasValue(HashSet<Type> exclude) {
            var pattern = new ILReader.Pattern(
                i => IsLoadFieldOperation(i) && IsReadOnlyNullable(i.Operand as FieldInfo),
                i => ILAnalyzer.IsCall(i.OpCode) && IsHasValueOrParameterlessGetValueOrDefault((MethodBase)i.Operand)
            );
            // With an exclusion set, a match inside a method declared by an excluded type is
            // discarded before the distance test runs.
            return exclude == null 
                ? pattern.WithFalsePositive((captures, r) => IsFalsePositiveBecauseOfDistance(captures, r.Instructions)) 
                : pattern.WithFalsePositive((captures, r) => exclude.Contains(r.Method.DeclaringType) || IsFalsePositiveBecauseOfDistance(captures, r.Instructions));
        }
        static ILReader.Pattern GetBaseTypeMethodCallOnValueType(HashSet<Type> exclude) {
            var pattern = new ILReader.Pattern(
                i => IsLoadFieldOperation(i) && IsValueType(i.Operand as FieldInfo),
                i => ILAnalyzer.IsCall(i.OpCode) && IsBaseMethodCallForValueType((MethodBase)i.Operand)
            );
            // This pattern allows a gap of up to eight instructions, instead of the default four.
            return exclude == null 
                ? pattern.WithFalsePositive((captures, r) => IsFalsePositiveBecauseOfDistance(captures, r.Instructions, 8)) 
                : pattern.WithFalsePositive((captures, r) => exclude.Contains(r.Method.DeclaringType) || IsFalsePositiveBecauseOfDistance(captures, r.Instructions, 8));
        }
        /// <summary>
        /// For example, a load at 5 and a call at 9 give 4, which is kept, while a call at 10 gives
        /// 5 and is dropped. Searching from the load's index finds the call at or after it.
        /// </summary>
        static bool IsFalsePositiveBecauseOfDistance(ILReader.Instruction[] captures, ILReader.Instruction[] instructions, int distance = 4) {
            var index = Array.IndexOf(instructions, captures[0], 0);
            var index2 = Array.IndexOf(instructions, captures[1], index);
            return index2 - index > distance;
        }
        static bool IsLoadFieldOperation(ILReader.Instruction i) {
            // Only ldfld and ldsfld count; address loads such as ldflda are not matched.
            return i.OpCode == OpCodes.Ldsfld || i.OpCode == OpCodes.Ldfld;
        }
        static bool IsValueType(FieldInfo fieldInfo) {
            // IsInitOnly identifies readonly fields, and readonly nullable fields also pass this
            // test.
            return fieldInfo != null && fieldInfo.IsInitOnly && fieldInfo.FieldType.IsValueType;
        }
        static bool IsReadOnlyNullable(FieldInfo fieldInfo) {
            return fieldInfo != null && fieldInfo.IsInitOnly && IsNullableType(fieldInfo.FieldType);
        }
        static bool IsNullableType(Type type) {
            return type.IsGenericType && type.GetGenericTypeDefinition() == nullableType;
        }
        static bool IsHasValueOrParameterlessGetValueOrDefault(MethodBase method) {
            // The declaring type must be a constructed Nullable<T>, so same-named methods on other
            // types are ignored.
            return method != null && IsNullableType(method.DeclaringType) && (IsHasValue(method) || IsGetValueOrDefault(method));
        }
        static bool IsHasValue(MethodBase method) {
            return method.Name == "get_HasValue";
        }
        static bool IsGetValueOrDefault(MethodBase method) {
            // The parameter count excludes the GetValueOrDefault overload that takes a default
            // value.
            return method.Name == "GetValueOrDefault" && method.GetParameters().Length == 0;
        }
        static bool IsBaseMethodCallForValueType(MethodBase method) {
            // Static calls are skipped, since they have no receiver that could come from the
            // loaded field.
            if (method == null || method.IsStatic) return false;
            return !IsObjectCtor(method) && IsValueTypeBaseMethod(method);
        }
        static bool IsValueTypeBaseMethod(MethodBase method) {
            // Matches calls whose operand is declared on these base types, such as object.ToString
            // or Enum.HasFlag.
            return method.DeclaringType == typeof(object) || method.DeclaringType == typeof(Enum) || method.DeclaringType == typeof(ValueType);
        }
        /// <summary>
        /// The object constructor is an instance method declared on object, so it is excluded here
        /// to keep it from counting as a base-method call.
        /// </summary>
        static bool IsObjectCtor(MethodBase method) {
            return method.DeclaringType == typeof(object) && method is ConstructorInfo;
        }
    }
}
