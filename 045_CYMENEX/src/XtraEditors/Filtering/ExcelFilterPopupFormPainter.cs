/*
 * Paints the filter popup's frame: the border, the client background and an optional size grip.
 * The content rectangle is clipped out, so the popup's content area is never painted over.
 */
namespace CYMENEX.XtraEditors.Filtering
{
    using CYMENEX.Utils.Drawing;

    using XtraEditors.Popup;

    /// <summary>Class ExcelFilterPopupFormPainter.</summary>
    public class ExcelFilterPopupFormPainter : PopupBaseFormPainter
    {
        /// <summary>Draws the specified information.</summary>
        /// <param name="info">The information.</param>
        public sealed override void Draw(PopupFormGraphicsInfoArgs info)
        {
            // The cast assumes the view info is an ExcelFilterPopupFormViewInfo; any other type
            // leaves vi null.
            var vi = info.ViewInfo as ExcelFilterPopupFormViewInfo;
            var clientRect = vi.ClientRect;
            var contentRect = vi.ContentRect;
            // In right-to-left layout, both rectangles are shifted one pixel left before drawing.
            if (vi.IsRightToLeftLayout)
            {
                clientRect.X--;
                contentRect.X--;
            }

            // The clip is saved and then restored, so the content exclusion does not carry over to
            // later drawing on the same cache.
            using (var state = info.Cache.ClipInfo.SaveClip())
            {
                info.Cache.ClipInfo.ExcludeClip(contentRect);
                vi.BorderPainter.DrawObject(new BorderObjectInfoArgs(info.Cache, info.Bounds, vi.Appearance,
                    vi.State));
                vi.PaintAppearance.DrawBackground(info.Cache, clientRect);
                if (vi.ShowSizeGrip)
                {
                    vi.GripObjectInfo.Cache = info.Cache;
                    vi.GripPainter.DrawObject(vi.GripObjectInfo);
                    // The grip info holds the cache only while it is drawn.
                    vi.GripObjectInfo.Cache = null;
                }

                info.Cache.ClipInfo.RestoreClip(state);
            }
        }
    }
}
