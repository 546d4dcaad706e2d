/*
 * Builds delegate types at run time whose Invoke has a chosen signature and whose unmanaged
 * calling convention is fixed by an attribute. MakeNewCustomDelegate gets a new sealed
 * MulticastDelegate subclass from one shared dynamic module, gives it a runtime-implemented
 * constructor and Invoke, tags it with UnmanagedFunctionPointerAttribute and bakes it. Every call
 * produces a new, distinct type.
 */
namespace P7ZipSharp;

using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Creates a custom <see cref="Delegate"/> type with a given function
/// signature and <see cref="CallingConvention"/>.
/// </summary>
public static class DelegateCreator
{
    private const MethodAttributes CtorAttributes = MethodAttributes.RTSpecialName | MethodAttributes.HideBySig | MethodAttributes.Public;

    /// <summary>
    /// CodeTypeMask has the same value as MethodImplAttributes.Runtime, which tells the runtime to
    /// supply the bodies of the constructor and Invoke.
    /// </summary>
    private const MethodImplAttributes ImplAttributes = MethodImplAttributes.CodeTypeMask;

    /// <summary>
    /// A delegate constructor takes the target object and a native-sized function pointer.
    /// </summary>
    private static readonly Type[] _DelegateCtorSignature = [typeof(object), typeof(nint)];

    private const MethodAttributes InvokeAttributes = MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual;

    /// <summary>
    /// Creates a custom <see cref="Delegate"/> type with the given calling convention, return type and parameter types.
    /// </summary>
    public static Type MakeNewCustomDelegate(CallingConvention callingConvention, Type? returnType, params Type[] parameterTypes)
    {
        var delegateType = AssemblyGen.DefineDelegateType("Delegate");
        delegateType.DefineConstructor(CtorAttributes, CallingConventions.Standard, _DelegateCtorSignature).SetImplementationFlags(ImplAttributes);
        var invokeMethod = delegateType.DefineMethod("Invoke", InvokeAttributes, returnType, parameterTypes);
        invokeMethod.SetImplementationFlags(ImplAttributes);
        // This attribute makes marshaling of the new delegate type use the given calling
        // convention.
        var attribute = new CustomAttributeBuilder(typeof(UnmanagedFunctionPointerAttribute).GetConstructor([typeof(CallingConvention)])!, [callingConvention]);
        delegateType.SetCustomAttribute(attribute);
        return delegateType.CreateType();
    }
    
    public sealed class AssemblyGen
    {
        private static AssemblyGen? _assembly;
        private readonly AssemblyBuilder _myAssembly;
        private readonly ModuleBuilder _myModule;
        private int _index;

        private static AssemblyGen Assembly
        {
            get
            {
                if(_assembly == null)
                {
                    // If two threads race here, both may build an AssemblyGen, but only the first
                    // one stored is kept, so every type lands in a single module.
                    Interlocked.CompareExchange(ref _assembly, new AssemblyGen(), null);
                }
                return _assembly;
            }
        }

        private AssemblyGen()
        {
            var assemblyName = new AssemblyName("DynamicDelegates");

            var attributes = new[]{
                new CustomAttributeBuilder(typeof(System.Security.SecurityTransparentAttribute).GetConstructor(Type.EmptyTypes)!, new object[] {})
            };

            // Run access keeps the assembly in memory only; it is never saved to disk.
            _myAssembly = AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run, attributes);
            _myModule = _myAssembly.DefineDynamicModule(assemblyName.Name!);
        }

        private TypeBuilder DefineType(string name, Type? parent, TypeAttributes attr)
        {
            var sb = new System.Text.StringBuilder(name);
            // The interlocked counter keeps names unique across threads: repeated calls for
            // Delegate give Delegate$1, Delegate$2 and so on.
            int typeId = Interlocked.Increment(ref _index);
            sb.Append('$');
            sb.Append(typeId);
            sb.Replace('+', '_').Replace('[', '_').Replace(']', '_').Replace('*', '_').Replace('&', '_').Replace(',', '_').Replace('\\', '_');
            name = sb.ToString();

            return _myModule.DefineType(name, attr, parent);
        }

        internal static TypeBuilder DefineDelegateType(string name)
        {
            return Assembly.DefineType(name,
                typeof(MulticastDelegate),
                TypeAttributes.Class | TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass);
        }
    }
}
