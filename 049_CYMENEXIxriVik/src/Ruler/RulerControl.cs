/*
 * Declares ruler contracts: a callback that draws an image into bounds with a brush,
 * IRulerControl2 adding zoom, DPI, document model, painter, orientation and conversions between
 * layout units and pixels to IRulerControl, a vertical ruler interface whose ViewInfo hides the
 * inherited one with a VerticalRulerViewInfo, and the tick mark kinds.
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Ruler {
    using CYMENEX.IxriVik.Internal;
    using CYMENEX.IxriVik.Model;
    using System.Drawing;

    public delegate void GenerateImageDelegate(Graphics gr, Rectangle bounds, Brush brush);


    public interface IRulerControl2 : IRulerControl {
        float ZoomFactor { get; }
        DocumentModel DocumentModel { get; }
        RulerViewInfoBase ViewInfoBase { get; }
        float DpiX { get; }
        float DpiY { get; }
        Rectangle Bounds { get; set; }
        Font TickMarkFont { get; }
        RulerPainterBase Painter { get; }
        IOrientation Orientation { get; }
        void Reset();
        Rectangle LayoutUnitsToPixels(Rectangle value);
        Rectangle PixelsToLayoutUnits(Rectangle value);
    }

    public interface IVerticalRulerControl : IRulerControl2 {
        new VerticalRulerViewInfo ViewInfo { get; }
        void SetViewInfo(VerticalRulerViewInfo newViewInfo);
    }
    public enum RulerTickmarkType { Tick, HalfTick, QuarterTick }
}
