/*
 * Adds the transform layer of the COM object chain on top of the node layer. QueryInterface also
 * accepts ID2D1TransformGuid, and the vtable is extended to seven slots with three
 * rectangle-mapping callbacks. Each callback passes its raw pointers to the Transform instance and
 * returns its int as the HRESULT. Slot positions come only from the order of AddMethod calls after
 * the base slots.
 */
using CYMENEX.Utils.Drawing.Helpers.COM;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
    internal class ID2D1TransformComWrapper : ID2D1TransformNodeComWrapper
    {
        public ID2D1TransformComWrapper(Transform owner) : base(owner)
        {
        }

        public new Transform CppInstance => (Transform)(object)base.CppInstance;

        // EF1A287D-342A-4F76-8FDB-DA0D6EA9F92B
        private static readonly Guid ID2D1TransformGuid = new Guid("ef1a287d-342a-4f76-8fdb-da0d6ea9f92b");


        protected override bool AllowCastInterface(Guid guid)
        {
            if(guid == ID2D1TransformGuid)
                return true;
            return base.AllowCastInterface(guid);
        }

        /// <summary>
        /// Seven slots: three IUnknown, one node method and the three methods added below.
        /// </summary>
        protected override int TableSize => 7;
        protected override void InitializeCore()
        {
            base.InitializeCore();
            // These calls fill slots 4, 5 and 6 in this order; native callers index by position,
            // so reordering them changes which method native code reaches.
            AddMethod(new MapOutputRectToInputRectsDelegate(MapOutputRectToInputRectsImpl));
            AddMethod(new MapInputRectsToOutputRectDelegate(MapInputRectsToOutputRectImpl));
            AddMethod(new MapInvalidRectDelegate(MapInvalidRectImpl));
        }

        /// <summary>
        /// Delegate declaration order is irrelevant; only the AddMethod order above fixes the
        /// slots.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MapInputRectsToOutputRectDelegate(IntPtr thisPtr, IntPtr inputRects, IntPtr inputOpaqueSubRects, [In]int inputRectsCount, IntPtr outputRect, IntPtr outputOpaqueSubRect);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MapInvalidRectDelegate(IntPtr thisPtr, int inputIndex, IntPtr invalidInputRect, IntPtr invalidOutputRect);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MapOutputRectToInputRectsDelegate(IntPtr thisPtr, IntPtr outputRect, IntPtr inputRects, int inputRectsCount);

        [SecuritySafeCritical]
        private int MapOutputRectToInputRectsImpl(IntPtr thisPtr, IntPtr outputRect, IntPtr inputRects, int inputRectsCount)
        {
            return CppInstance.MapOutputRectangleToInputRectangles(outputRect, inputRects, inputRectsCount);
        }

        [SecuritySafeCritical]
        private int MapInputRectsToOutputRectImpl(IntPtr thisPtr, IntPtr inputRects, IntPtr inputOpaqueSubRects, int inputRectsCount, IntPtr outputRect, IntPtr outputOpaqueSubRect)
        {
            return CppInstance.MapInputRectanglesToOutputRectangle(inputRects, inputOpaqueSubRects, inputRectsCount, outputRect, outputOpaqueSubRect);
        }

        private int MapInvalidRectImpl(IntPtr thisPtr, int inputIndex, IntPtr invalidInputRect, IntPtr invalidOutputRect)
        {
            return CppInstance.MapInvalidRect(inputIndex, invalidInputRect, invalidOutputRect);
        }
    }
}
