/*
 * Extension methods that call an exported native function by name, without a hand-written delegate
 * type. A library is opened through INativeLibraryCall.LoadLibrary and the symbol is looked up
 * with GetProcAddress. The resulting pointer is wrapped by Marshal.GetDelegateForFunctionPointer.
 * The CallFunc and CallAction wrappers build a Cdecl delegate type at run time with
 * DelegateCreator.MakeNewCustomDelegate, fetch it through the generic GetDelegate by reflection
 * and invoke it with DynamicInvoke. The wrappers return false instead of calling when GetDelegate
 * yields null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using P7ZipSharp.Native;

namespace P7ZipSharp.Native.Cross.NativeLibraryCall
{
   public static class NativeLibraryCallExtensions
   {
       private static void AssertIsDelegate(this Type delegateType)
       {
           if (!typeof(MulticastDelegate).IsAssignableFrom(delegateType))
               throw new InvalidOperationException("Expecting type parameter to be a Delegate type, but got " + delegateType.FullName);
       }

       /// <summary>
       /// Returns null when GetProcAddress gives a zero pointer, meaning the symbol was not found.
       /// </summary>
       public static TDelegate GetDelegate<TDelegate>(this INativeLibraryCall nativeLibraryCall, string procName, IntPtr handle) where TDelegate : class
       {
           IntPtr procPtr = nativeLibraryCall.GetProcAddress(handle, procName);
           if (procPtr == IntPtr.Zero) return null;
           return Marshal.GetDelegateForFunctionPointer(procPtr, typeof(TDelegate)) as TDelegate;
       }

       public static TDelegate GetDelegate<TDelegate>(this INativeLibraryCall nativeLibraryCall, string procName, string libraryName) where TDelegate : class
       {
           // Both a zero handle and a BadImageFormatException yield null. The POSIX loader throws
           // that exception when dlopen fails with an error message.
           try
           {
               var handle = nativeLibraryCall.LoadLibrary(libraryName);
               return handle == IntPtr.Zero ? null : nativeLibraryCall.GetDelegate<TDelegate>(procName, handle);
           }
           catch (BadImageFormatException)
           {
               return null;
           }
       }

       private static bool CallNonGenericFunc(this INativeLibraryCall nativeLibraryCall,
           CallingConvention callingConvention, string procName, string libraryName, Type[] argTypes, object[] args,
           Type resultType, out object result)
       {
           Type newDelegateType = DelegateCreator.MakeNewCustomDelegate(callingConvention, resultType, argTypes);
           // GetDelegate is overloaded, so the (INativeLibraryCall, string, string) signature
           // selects the library-name variant. The generic method is closed over the freshly built
           // delegate type, because that type exists only at run time.
           var del = (MulticastDelegate)(typeof(NativeLibraryCallExtensions)
                                         .GetMethod("GetDelegate", new[]
                                             {
                                                 typeof (INativeLibraryCall),
                                                 typeof (string),
                                                 typeof (string)
                                             })
                                         .MakeGenericMethod(newDelegateType)
                                         .Invoke(null, new object[] { nativeLibraryCall, procName, libraryName }));
           // DynamicInvoke returns the native result boxed as object. If the lookup failed, result
           // stays null and nothing is called.
           result = del != null ? del.DynamicInvoke(args) : null;
           return del != null;
       }

       private static bool CallNonGenericAction(this INativeLibraryCall nativeLibraryCall,
           CallingConvention callingConvention, string procName, string libraryName, Type[] argTypes, 
           object[] args)
       {
           // Performs the same lookup as CallNonGenericFunc, but passes null as the result type
           // and keeps no value from the call.
           Type newDelegateType = DelegateCreator.MakeNewCustomDelegate(callingConvention, null, argTypes);
           var del = (MulticastDelegate)(typeof(NativeLibraryCallExtensions)
                                         .GetMethod("GetDelegate", new[]
                                             {
                                                 typeof (INativeLibraryCall),
                                                 typeof (string),
                                                 typeof (string)
                                             })
                                         .MakeGenericMethod(newDelegateType)
                                         .Invoke(null, new object[] { nativeLibraryCall, procName, libraryName }));
           if (del != null)
           {
               del.DynamicInvoke(args);
               return true;
           }
           return false;
       }

       public static bool CallFuncI<T1, TResult>(this INativeLibraryCall nativeLibraryCall, string procName, string libraryName, T1 arg1, out TResult result)
       {
           object tmpRes;
           // Argument types come from the generic parameters rather than from runtime values, so a
           // null argument still yields the intended signature.
           bool res = CallNonGenericFunc(nativeLibraryCall, CallingConvention.Cdecl, procName, libraryName,
                new[] { typeof(T1) }, new object[] { arg1 }, typeof (TResult), out tmpRes);
           // On failure, result is default(TResult), e.g. 0 for int. On success, the boxed value
           // is cast back to TResult.
           result = res ? (TResult)tmpRes : default(TResult);
           return res;
       }

       public static bool CallFuncII<T1, T2, TResult>(this INativeLibraryCall nativeLibraryCall, string procName, string libraryName, T1 arg1, T2 arg2, out TResult result)
       {
           object tmpRes;
           bool res = CallNonGenericFunc(nativeLibraryCall, CallingConvention.Cdecl, procName, libraryName,
               new[] { typeof (T1), typeof (T2) }, new object[] { arg1, arg2 }, typeof (TResult), out tmpRes);
           result = res ? (TResult)tmpRes : default(TResult);
           return res;
       }

       public static bool CallFuncIII<T1, T2, T3, TResult>(this INativeLibraryCall nativeLibraryCall, string procName,
           string libraryName, T1 arg1, T2 arg2, T3 arg3, out TResult result)
       {
           object tmpRes;
           bool res = CallNonGenericFunc(nativeLibraryCall, CallingConvention.Cdecl, procName, libraryName,
               new[] { typeof(T1), typeof(T2), typeof(T3) }, new object[] { arg1, arg2, arg3 },
               typeof(TResult), out tmpRes);
           result = res ? (TResult)tmpRes : default(TResult);
           return res;
       }

       public static bool CallActionI<T1>(this INativeLibraryCall nativeLibraryCall, string procName, string libraryName, T1 arg1)
       {
           // Returns whether the function was found and called. Any native return value is
           // dropped.
           return CallNonGenericAction(nativeLibraryCall, CallingConvention.Cdecl, procName, libraryName,
               new[] { typeof(T1) }, new object[] { arg1 });

       }

       public static bool CallActionII<T1, T2>(this INativeLibraryCall nativeLibraryCall, string procName, string libraryName, T1 arg1, T2 arg2)
       {
           return CallNonGenericAction(nativeLibraryCall, CallingConvention.Cdecl, procName, libraryName,
               new[] { typeof(T1), typeof(T2) }, new object[] { arg1, arg2 });
       }

       public static bool CallActionIII<T1, T2, T3>(this INativeLibraryCall nativeLibraryCall, string procName,
           string libraryName, T1 arg1, T2 arg2, T3 arg3)
       {
           return CallNonGenericAction(nativeLibraryCall, CallingConvention.Cdecl, procName, libraryName,
               new[] { typeof(T1), typeof(T2), typeof(T3) }, new object[] { arg1, arg2, arg3 });
       }

       /// <summary>
       /// Creates one instance of every exported, non-abstract class in this assembly that
       /// implements INativeLibraryCall. Each such class needs a public parameterless constructor,
       /// or Activator throws.
       /// </summary>
       public static INativeLibraryCall[] GetAllNativeLibraryCalls()
       {
           return Assembly.GetExecutingAssembly().GetExportedTypes() //Главная сборка
               .Where(t => t.IsClass &&
                   !t.IsAbstract &&
                   typeof(INativeLibraryCall).IsAssignableFrom(t))
               .Select(t => (INativeLibraryCall)Activator.CreateInstance(t)).ToArray();
       }
   }
}
