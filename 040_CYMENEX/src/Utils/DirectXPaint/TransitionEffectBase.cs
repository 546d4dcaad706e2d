/*
 * Serves as a base for Direct2D custom effects that take two inputs and keep input and output
 * regions the same size. The output rectangle is handed back as the input region, and the input
 * rectangle and its opaque part pass straight to the output.
 */
namespace CYMENEX.Utils.DirectXPaint
{
    using System.Runtime.InteropServices;

    using UnManaged.DirectX.Direct2D1;


    /// <summary>
    /// Summary description for TransitionEffect.
    /// </summary>
    [global::System.CLSCompliant(false)]    public abstract class TransitionEffectBase : CustomEffectBase
    {
        public TransitionEffectBase(ID2D1DeviceContext context, ID2D1Factory1 factory) : base(context, factory)
        {
        }

        #region Public Methods

        [System.Security.SecuritySafeCritical()]
        public override int MapOutputRectangleToInputRectangles(System.IntPtr outputRect, System.IntPtr inputRects, int inputRectsCount)
        {
            RECT2 rect1 = (RECT2)Marshal.PtrToStructure(outputRect, typeof(RECT2));
            // Each edge is copied into its 2-named field, so the struct written to inputRects
            // carries the output rectangle in both sets of edges.
            rect1.Bottom2 = rect1.Bottom;
            rect1.Top2 = rect1.Top;
            rect1.Left2 = rect1.Left;
            rect1.Right2 = rect1.Right;
            Marshal.StructureToPtr(rect1, inputRects, false);
            return IUnknownComWrapper.S_OK;
        }

        [System.Security.SecuritySafeCritical()]
        public override int MapInputRectanglesToOutputRectangle(System.IntPtr inputRects, System.IntPtr inputOpaqueSubRects, int inputRectsCount, System.IntPtr outputRect, System.IntPtr outputOpaqueSubRect)
        {
            // Only the first rectangle behind each pointer is read, so the output and its opaque
            // area come from the first input alone.
            RECT rect1 = (RECT)Marshal.PtrToStructure(inputOpaqueSubRects, typeof(RECT));
            RECT rect2 = (RECT)Marshal.PtrToStructure(inputRects, typeof(RECT));
            Marshal.StructureToPtr(rect2, outputRect, false);
            Marshal.StructureToPtr(rect1, outputOpaqueSubRect, false);
            return IUnknownComWrapper.S_OK;
        }

        public override int InputCount => 2;

        #endregion
    }
}
