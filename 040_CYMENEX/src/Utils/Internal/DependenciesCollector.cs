/*
 * Collects the types that a given type refers to. It reads constructor and method signatures,
 * return types and the member operands found in their IL, and walks nested types recursively into
 * one shared set. Collect builds a Context holding the root type, the assembly scope and the
 * nesting option. CollectCore walks the members, DependsOnMethodOrCtor reads parameters and IL,
 * and DependsOnMember unpacks operands. Depends then filters each candidate through the Context
 * checks before adding it, and the set collapses duplicates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CYMENEX.Utils.MVVM.Internal;
using System.ComponentModel;
namespace CYMENEX.Utils.Internal {
    [DXBrowsableAttribute(false), EditorBrowsable(EditorBrowsableState.Never)]
    public static class DependenciesCollector {
        /// <summary>
        /// A null type yields an empty set. A scope set passed in by the caller is modified,
        /// because the root's assembly is added to it.
        /// </summary>
        public static ISet<Type> Collect(Type type, HashSet<Assembly> scope = null, bool collectNestedTypes = false) {
            var dependencies = new HashSet<Type>();
            if (type == null) return dependencies;
            CollectCore(new Context(type, scope, collectNestedTypes), type, dependencies);
            return dependencies;
        }
        sealed class Context {
            readonly Type rootType;
            readonly HashSet<Assembly> scope;
            readonly bool collectNestedTypes;
            public Context(Type rootType, HashSet<Assembly> scope, bool collectNestedTypes) {
                this.rootType = rootType;
                // Without a scope, only the root's own assembly counts.
                this.scope = scope ?? new HashSet<Assembly>();
                this.scope.Add(rootType.Assembly);
                this.collectNestedTypes = collectNestedTypes;
            }
            /// <summary>
            /// Rejects generic parameters such as T, and any type carrying the attribute held in
            /// ILAnalyzer.CompilerGenerated; the attribute lookup is non-inherited.
            /// </summary>
            public bool EnsureCollectible(Type dependency) {
                if (dependency.IsGenericParameter) return false;
                return dependency.GetCustomAttribute(ILAnalyzer.CompilerGenerated, false) == null;
            }
            public bool EnsureScope(Type dependency) {
                if (rootType == dependency) return false;
                return scope.Contains(dependency.Assembly);
            }
            /// <summary>
            /// Unless nested types are requested, a type nested anywhere under the root, such as
            /// Root.A.B, is excluded; this is found by walking up DeclaringType. Types nested
            /// inside other classes still pass.
            /// </summary>
            public bool EnsureNesting(Type dependency) {
                if (collectNestedTypes || !dependency.IsNested) return true;
                for (var type = dependency.DeclaringType; type != null; type = type.DeclaringType) {
                    if (type == rootType) return false;
                }
                return true;
            }
        }
        static void CollectCore(Context ctx, Type type, HashSet<Type> dependencies) {
            // DeclaredOnly keeps inherited members out, and the Static flag also brings in the
            // static constructor.
            foreach (var ctor in type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                DependsOnMethodOrCtor(ctx, type, dependencies, ctor);
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)) {
                Depends(ctx, type, dependencies, method.ReturnType);
                DependsOnMethodOrCtor(ctx, type, dependencies, method);
            }
            // Each nested type is scanned with the same context into the same set, but
            // EnsureNesting can still drop the nested types themselves.
            foreach (var nested in type.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                CollectCore(ctx, nested, dependencies);
        }
        static void DependsOnMethodOrCtor(Context ctx, Type type, HashSet<Type> dependencies, MethodBase method) {
            foreach (var parameter in method.GetParameters())
                Depends(ctx, type, dependencies, parameter.ParameterType);
            // Abstract methods have no body, so only their parameters are scanned.
            if (method.IsAbstract) return;
            // Each operand that is a MemberInfo (a method, field or type token) contributes; any
            // other operand becomes null and is skipped.
            foreach (var instruction in new ILReader(method).Instructions)
                DependsOnMember(ctx, type, dependencies, instruction.Operand as MemberInfo);
        }
        static void DependsOnMember(Context ctx, Type type, HashSet<Type> dependencies, MemberInfo memberInfo) {
            if (memberInfo == null) return;
            Depends(ctx, type, dependencies, memberInfo.DeclaringType);
            var method = memberInfo as MethodBase;
            // Generic method arguments are also recorded, such as the Foo in a call to Bar<Foo>.
            if (method != null && method.IsGenericMethod) {
                var args = method.GetGenericArguments();
                for (int i = 0; i < args.Length; i++) {
                    Depends(ctx, type, dependencies, args[i]);
                }
            }
            // Type tokens, such as those produced by typeof or by casts, are recorded themselves,
            // in addition to their declaring type if they have one.
            var member = memberInfo as Type;
            if (member != null)
                Depends(ctx, type, dependencies, member);
        }
        static void Depends(Context ctx, Type type, HashSet<Type> dependencies, Type dependency) {
            if (dependency == null) return;
            // Unwraps one level only: Foo[] and ref Foo count as Foo, while Foo[][] is checked as
            // Foo[].
            if (dependency.IsByRef || dependency.IsPointer || dependency.IsArray) dependency = dependency.GetElementType();
            // The type currently being scanned is skipped, and EnsureScope also skips the root.
            if (dependency != null && type != dependency && ctx.EnsureScope(dependency) && ctx.EnsureNesting(dependency) && ctx.EnsureCollectible(dependency))
                dependencies.Add(dependency);
        }
    }
}
