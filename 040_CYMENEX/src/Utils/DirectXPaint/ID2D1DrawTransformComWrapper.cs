/*
 * Adds the draw-transform layer to the hand-built COM object. QueryInterface also accepts
 * ID2D1DrawTransformGuid. The vtable grows by one slot, SetDrawInfo, which wraps the native
 * pointer in a runtime callable wrapper and returns DrawTransform.SetDrawInformation's result as
 * the HRESULT.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using CYMENEX.Utils.Drawing.Helpers.COM;

namespace CYMENEX.Utils.DirectXPaint
{
    internal class ID2D1DrawTransformComWrapper : ID2D1TransformComWrapper
    {

        public ID2D1DrawTransformComWrapper(DrawTransform owner) : base(owner)
        {
        }

        public new DrawTransform CppInstance => (DrawTransform)(object)base.CppInstance;

        // 36BFDCB6-9739-435D-A30D-A653BEFF6A6F
        static readonly Guid ID2D1DrawTransformGuid = new Guid("36bfdcb6-9739-435d-a30d-a653beff6a6f");


        protected override bool AllowCastInterface(Guid guid)
        {
            if(guid == ID2D1DrawTransformGuid)
                return true;
            return base.AllowCastInterface(guid);
        }

        /// <summary>
        /// Eight slots: three IUnknown, one node, three transform and SetDrawInfo; this must equal
        /// the total number of AddMethod calls.
        /// </summary>
        protected override int TableSize => 8;
        protected override void InitializeCore()
        {
            base.InitializeCore();
            AddMethod(new SetDrawInfoDelegate(SetDrawInfoImpl));
        }
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetDrawInfoDelegate(IntPtr thisPtr, IntPtr drawInfo);


        [SecuritySafeCritical]
        private int SetDrawInfoImpl(IntPtr thisPtr, IntPtr drawInfo)
        {
            var i = (ID2D1DrawInfo)Marshal.GetObjectForIUnknown(drawInfo);
            return CppInstance.SetDrawInformation(i);
        }
    }
}
