/*
 * Declares a Direct2D triangle mesh; Open hands back a tessellation sink that must be filled and
 * closed before the mesh is drawn with FillMesh.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("2cd906c2-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Mesh
    {
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
        void Open([Out] out ID2D1TessellationSink tessellationSink);
    }
}
