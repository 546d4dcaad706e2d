/*
 * Extension methods that overwrite index or element values inside already-built
 * ListChangedEventArgs and CollectionChangeEventArgs instances and return that same instance, so
 * calls can be chained. Each static constructor looks up the backing field and compiles a small
 * dynamic method that stores into it, so later calls run a delegate instead of reflection. The
 * delegates are built once per type and shared by every call.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.XtraEditors.Controls.Internal;

public static class ListChangedEventArgsExtension
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ListChangedEventArgs WithNewIndex(this ListChangedEventArgs args, int index)
    {
        setNewIndex(args, index);
        return args;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ListChangedEventArgs WithNewAndOldIndex(this ListChangedEventArgs args, int index)
    {
        // Both indices receive the same value.
        setNewIndex(args, index);
        setOldIndex(args, index);
        return args;
    }
    static readonly Type argsType;
    static readonly Action<ListChangedEventArgs, int> setNewIndex;
    static readonly Action<ListChangedEventArgs, int> setOldIndex;

    static ListChangedEventArgsExtension()
    {
        argsType = typeof(ListChangedEventArgs);
        // argsType must already be assigned above, because the nested FieldMutator's mutatorArgs
        // array reads it when that class initializes.
        setNewIndex = FieldMutator.EmitFieldMutator(NativeField<ListChangedEventArgs>.Ensure("newIndex", "NewIndex"));
        setOldIndex = FieldMutator.EmitFieldMutator(NativeField<ListChangedEventArgs>.Ensure("oldIndex", "OldIndex"));
    }

    static class FieldMutator
    {
        internal static Action<ListChangedEventArgs, int> EmitFieldMutator(FieldInfo field)
        {
            // The final true lets the emitted code skip visibility checks, so the store works even
            // when the field is not public.
            DynamicMethod method = new DynamicMethod(
                "__set_" + field.Name, MethodAttributes.Public | MethodAttributes.Static, CallingConventions.Standard,
                typeof(void), mutatorArgs, typeof(FieldMutator).Module, true);
            ILGenerator il = method.GetILGenerator();
            // Loads the target instance and the new value, stores the value into the field, then
            // returns; no type or null check is emitted, so a null args fails only when the
            // delegate runs.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, field);
            il.Emit(OpCodes.Ret);
            return method.CreateDelegate(typeof(Action<ListChangedEventArgs, int>)) as Action<ListChangedEventArgs, int>;
        }
        static readonly Type[] mutatorArgs = new Type[] { argsType, typeof(int) };
    }
}

public static class CollectionChangeEventArgsExtension
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static CollectionChangeEventArgs WithElement(this CollectionChangeEventArgs args, object element)
    {
        setElement(args, element);
        return args;
    }

    static readonly Type argsType;
    static readonly Action<CollectionChangeEventArgs, object> setElement;

    static CollectionChangeEventArgsExtension()
    {
        argsType = typeof(CollectionChangeEventArgs);
        setElement = FieldMutator.EmitFieldMutator(NativeField<CollectionChangeEventArgs>.Ensure("element", "Element"));
    }

    static class FieldMutator
    {
        internal static Action<CollectionChangeEventArgs, object> EmitFieldMutator(FieldInfo field)
        {
            // Same emission as the list version, but the value argument is an object reference.
            DynamicMethod method = new DynamicMethod(
                "__set_" + field.Name, MethodAttributes.Public | MethodAttributes.Static, CallingConventions.Standard,
                typeof(void), mutatorArgs, typeof(FieldMutator).Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, field);
            il.Emit(OpCodes.Ret);
            return method.CreateDelegate(typeof(Action<CollectionChangeEventArgs, object>)) as Action<CollectionChangeEventArgs, object>;
        }
        static readonly Type[] mutatorArgs = new Type[] { argsType, typeof(object) };
    }
}
