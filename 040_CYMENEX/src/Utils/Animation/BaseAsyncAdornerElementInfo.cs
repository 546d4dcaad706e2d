/*
 * Adorner element info whose InfoArgs property returns the base arguments as the async interface,
 * or null when they don't implement it.
 */
namespace CYMENEX.Utils.Animation {
    public class BaseAsyncAdornerElementInfo : BaseAdornerElementInfo {
        public BaseAsyncAdornerElementInfo(AdornerOpaquePainter opaquePainter, BaseAsyncAdornerElementInfoArgs info) : base(opaquePainter, info) { 
        }
        public new IAsyncAdornerElementInfoArgs InfoArgs { get { return base.InfoArgs as IAsyncAdornerElementInfoArgs; } }
    }
}
