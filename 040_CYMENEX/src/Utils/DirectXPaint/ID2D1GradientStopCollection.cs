/*
 * Binds to a Direct2D gradient stop collection so that its stops, gamma and extend mode can be
 * read back. Every member keeps its native signature through PreserveSig.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("2cd906a7-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1GradientStopCollection
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory([Out] out ID2D1Factory factory);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint GetGradientStopCount();
        /// <summary>
        /// Call GetGradientStopCount first and pass an array of that length; the stops are copied
        /// into it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetGradientStops([In, Out, MarshalAs(UnmanagedType.LPArray)] D2D1_GRADIENT_STOP[] gradientStops, uint gradientStopsCount);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_GAMMA GetColorInterpolationGamma();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_EXTEND_MODE GetExtendMode();
    }
}
