/*
 * Node layer of the COM object chain. It adds ID2D1TransformNodeGuid to the accepted interfaces
 * and a fourth vtable slot that returns TransformNode.InputCount.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using CYMENEX.Utils.Drawing.Helpers.COM;

namespace CYMENEX.Utils.DirectXPaint
{
    internal class ID2D1TransformNodeComWrapper : IUnknownComWrapper
    {
        public ID2D1TransformNodeComWrapper(TransformNode owner) : base(owner)
        {
        }

        public new TransformNode CppInstance => (TransformNode)base.CppInstance;

        // B2EFE1E7-729F-4102-949F-505FA21BF666
        static readonly Guid ID2D1TransformNodeGuid = new Guid("b2efe1e7-729f-4102-949f-505fa21bf666");


        protected override bool AllowCastInterface(Guid guid)
        {
            if(guid == ID2D1TransformNodeGuid)
                return true;
            return base.AllowCastInterface(guid);
        }

        /// <summary>
        /// Three IUnknown slots plus GetInputCount; subclasses raise this for each slot they
        /// append.
        /// </summary>
        protected override int TableSize => 4;
        protected override void InitializeCore()
        {
            base.InitializeCore();
            AddMethod(new GetInputCountDelegate(GetInputCountImpl));
        }
        private int GetInputCountImpl(IntPtr thisPtr)
        {
            return CppInstance.InputCount;
        }
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetInputCountDelegate(IntPtr thisPtr);
    }
}
