/*
 * Converts the owner's GDI+ GraphicsPath into Direct2D path geometries on demand and caches one
 * stroke and one fill geometry for a single device context. Assigning a context registers this
 * object with it. Switching contexts or disposing releases both COM geometries and unregisters
 * from the old context, while a stroke-width change rebuilds only the stroke geometry.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false)]
    public class DirectXPathContainer : IDirectXPath, IDisposable, IDirectXGeometryContainer
    {
        public DirectXPathContainer(CYMENEX.Utils.Drawing.GdiPath owner) { Owner = owner; }
        GdiPath Owner { get; set; }
        Direct2DDeviceContext context;
        Direct2DDeviceContext Context
        {
            get { return context; }
            set
            {
                if ((object)context == (object)value) return;
                context = value;
                if (context != null) context.AddGeometryContainer(this);
            }
        }

        float StrokeWidth { get; set; }

        ID2D1PathGeometry drawGeometry;
        ID2D1PathGeometry fillGeometry;

        /// <summary>
        /// Example: a first call (ctx, 2) finds Context null, builds an open-figure geometry and
        /// records width 2. Calling (ctx, 2) again returns the cache. (ctx, 3) rebuilds only the
        /// stroke geometry. (ctx2, 3) drops both and moves the registration to ctx2.
        /// </summary>
        public ID2D1Geometry GetDrawGeometry(Direct2DDeviceContext context, float thickness )
        {
            if (!Equals(Context, context)) ReleaseGeometry(true);
            else if(StrokeWidth !=thickness) ReleaseDrawGeometry();
            if (drawGeometry == null) {
                // If the owner's path is null, CreateGeometry returns null, so the field stays
                // empty and the next call tries again.
                Context = context;
                drawGeometry = CreateGeometry(false, thickness);
                StrokeWidth = thickness;
            }
            return (ID2D1Geometry)drawGeometry;
        }
        public ID2D1Geometry GetFillGeometry(Direct2DDeviceContext context)
        {
            if (!Equals(Context, context)) ReleaseGeometry(true);
            if (fillGeometry == null) {
                Context = context;
                fillGeometry = CreateGeometry(true, 0f);
            }
            return (ID2D1Geometry)fillGeometry;
        }
        ID2D1PathGeometry CreateGeometry(bool isFillGeometry, float thickness)
        {
            GraphicsPath path = Owner.Path;
            return path == null ? null : Context.GeometryManager.CreatePathCore(path.PathData,
                isFillGeometry ? D2D1_FIGURE_END.D2D1_FIGURE_END_CLOSED : D2D1_FIGURE_END.D2D1_FIGURE_END_OPEN, thickness, System.Drawing.Drawing2D.FillMode.Alternate);
        }
        [System.Security.SecuritySafeCritical]
        void ReleaseDrawGeometry() {
            if (drawGeometry != null) {
                Marshal.ReleaseComObject(drawGeometry);
                drawGeometry = null;
            }
        }
        [System.Security.SecuritySafeCritical]
        void ReleaseFillGeometry() {
            if (fillGeometry != null) {
                Marshal.ReleaseComObject(fillGeometry);
                fillGeometry = null;
            }
        }
        public void Dispose()
        {
            Owner = null;
            ReleaseGeometry(true);
        }
        /// <summary>
        /// With remove false, the context keeps its registration. Context is cleared last, so the
        /// next Get call with any context assigns and registers it again.
        /// </summary>
        public void ReleaseGeometry(bool remove)
        {
            if (remove && Context!=null) Context.ReleaseGeometryContainer(this);
            ReleaseDrawGeometry();
            ReleaseFillGeometry();
            Context = null;
        }
    }
}
