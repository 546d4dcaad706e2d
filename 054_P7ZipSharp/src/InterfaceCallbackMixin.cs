/*
 * Turns a managed interface implementation into a native wrapper pointer. It finds the class named
 * P7ZipSharp. plus the interface name plus _Callback and calls its constructor that takes that
 * interface.
 */
using System;

namespace P7ZipSharp
{
    public static class InterfaceCallbackMixin
    {
        public static IntPtr ToIntPtr<T>(this T i) where T : IUnknown
        {
            Console.WriteLine("ToIntPtr " + typeof(T).Name);
        
            // For T = IStreamGetSize this resolves P7ZipSharp.IStreamGetSize_Callback.
            IUnknown_Callback result = (IUnknown_Callback) Type.GetType("P7ZipSharp." + typeof(T).Name + "_Callback").GetConstructor(new Type[] { typeof(T) }).Invoke(new object[] { i });
            (i as IInterfaceCallbackOwner)?.AddInterfaceCallback(result);
            return (IntPtr)result;
        }

        /// <summary>
        /// TRes, not TParam, picks the wrapper class, so one object can be wrapped as any interface
        /// it implements.
        /// </summary>
        public static IntPtr ToIntPtr<TParam, TRes>(this TParam i) where TParam : IUnknown where TRes : IUnknown
        {
            Console.WriteLine("ToIntPtr " + typeof(TRes).Name);

            IUnknown_Callback result = (IUnknown_Callback) 
                Type.GetType("P7ZipSharp." + typeof(TRes).Name + "_Callback")
                !.GetConstructor(new Type[] { 
                    typeof(TRes)
                })
                !.Invoke(new object[] { i });
            (i as IInterfaceCallbackOwner)?.AddInterfaceCallback(result);
            return (IntPtr)result;
        }
    }
}
