/*
 * Turns a raw native interface pointer into its managed wrapper by finding a class named after the
 * interface with a _Wrapper suffix.
 */
using System;

namespace P7ZipSharp
{
  public static class InterfaceWrapperMixin
  {
    public static T ToInterface<T>(this IntPtr ptr) where T : IUnknown {
      if(ptr == IntPtr.Zero)
        return default(T);
      // For IArchiveAllowTail this looks up P7ZipSharp.IArchiveAllowTail_Wrapper. The wrapper
      // needs a constructor that takes an IntPtr, or default is returned.
      var type = Type.GetType("P7ZipSharp." + typeof(T).Name + "_Wrapper");
      var constructor = type.GetConstructor(new[] { typeof(IntPtr) });
      if(constructor == null)
        return default(T);
      return (T)constructor.Invoke(new object[] { ptr });
    }
  }
}
