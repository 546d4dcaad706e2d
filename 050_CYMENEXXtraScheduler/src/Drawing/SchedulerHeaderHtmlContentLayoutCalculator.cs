/*
 * Sizes and places a scheduler resource header whose caption is an HTML element.
 * CalcPreliminaryLayout measures the HTML inside the header's width, minus paddings and border
 * widths, while holding a lock on the element's client. It stores the required size in the
 * preliminary result, which it also attaches to the header. CalcLayout then gives text and image
 * the content bounds and moves the HTML element to the content location.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
    public class SchedulerHeaderHtmlContentLayoutCalculator : SchedulerHeaderContentLayoutCalculator {
        public SchedulerHeaderHtmlContentLayoutCalculator(ResourceHeader header, SchedulerHeaderPreliminaryLayoutResult preliminaryResult) : base(header, preliminaryResult) { }
        public override void CalcPreliminaryLayout(GraphicsCache cache) {
            CalculatePreliminaryContentWidth(PreliminaryResult);
            // Without an HTML element, only the base content width is computed and the preliminary
            // size is left as it was.
            if (Header.HtmlElement == null)
                return;
            lock (Header.HtmlElement.Client) {
                ResourceHeader resourceHeader = Header as ResourceHeader;
                SchedulerHeaderPainter schedulerHeaderPainter = PreliminaryResult?.Painter;
                if (Header.HtmlElement != null) {
                    using (GraphicsCacheDxHtmlWrapper cacheWrapper = new GraphicsCacheDxHtmlWrapper(cache, (Header.HtmlElement.Client as SupportHtmlTemplateResourceHeaderImplementation).Context)) {
                        // Horizontal extra space is the left and right content padding, plus the
                        // left and right border widths when a painter is available.
                        int contentWidthPadding = PreliminaryResult.ContentLeftPadding + PreliminaryResult.ContentRightPadding;
                        if (Header.HasLeftBorder && schedulerHeaderPainter != null)
                            contentWidthPadding += schedulerHeaderPainter.GetLeftBorderWidth(Header);
                        if (Header.HasRightBorder && schedulerHeaderPainter != null)
                            contentWidthPadding += schedulerHeaderPainter.GetRightBorderWidth(Header);

                        // Vertical extra space starts from the same left and right content
                        // paddings, then adds the top and bottom border widths.
                        int contentHeightPadding = PreliminaryResult.ContentLeftPadding + PreliminaryResult.ContentRightPadding;
                        if (Header.HasTopBorder && schedulerHeaderPainter != null)
                            contentHeightPadding += schedulerHeaderPainter.GetTopBorderWidth(Header);
                        if (Header.HasBottomBorder && schedulerHeaderPainter != null)
                            contentHeightPadding += schedulerHeaderPainter.GetBottomBorderWidth(Header);

                        Size requiredSize = Size.Empty;
                        if (Header is VerticalResourceHeader) {
                            // A rotated caption is laid out against the header width with
                            // unbounded height. Vertical padding is added to the width and
                            // horizontal padding to the height.
                            if (Header.RotateCaption) {
                                Rectangle headerRect = new Rectangle(0, 0, Header.Bounds.Width - contentHeightPadding, int.MaxValue);
                                requiredSize = Header.HtmlElement.Calc(cacheWrapper, headerRect, resourceHeader.CaptionAppearance.GetFont(), resourceHeader.CaptionAppearance.GetForeColor());
                                requiredSize = new Size(requiredSize.Width + contentHeightPadding, requiredSize.Height + contentWidthPadding);
                            }
                            else {
                                // An unrotated caption in a vertical header first takes its
                                // natural width from the element's best size. It is then laid out
                                // in a box as tall as the header width minus vertical padding.
                                requiredSize = Header.HtmlElement.RootElement.ViewInfo.CalcBestSize(cacheWrapper, Point.Empty, Size.Empty, resourceHeader.CaptionAppearance.GetFont(), resourceHeader.CaptionAppearance.GetForeColor(), default(DxHtmlLayoutChangeActions));
                                Rectangle headerRect = new Rectangle(0, 0, requiredSize.Width, Header.Bounds.Width - contentHeightPadding);
                                requiredSize = Header.HtmlElement.Calc(cacheWrapper, headerRect, resourceHeader.CaptionAppearance.GetFont(), resourceHeader.CaptionAppearance.GetForeColor());
                                // Width and height swap as padding is added. A 120x30 layout with
                                // horizontal padding 6 and vertical padding 4 yields 34x126.
                                requiredSize = new Size(requiredSize.Height + contentHeightPadding, requiredSize.Width + contentWidthPadding);
                            }
                        }
                        else {
                            // Horizontal headers wrap the HTML to the header width minus
                            // horizontal padding, with unbounded height. A width of 200 and
                            // padding of 10 gives a 190-wide box.
                            Rectangle headerRect = new Rectangle(0, 0, Header.Bounds.Width - contentWidthPadding, int.MaxValue);
                            requiredSize = Header.HtmlElement.Calc(cacheWrapper, headerRect, resourceHeader.CaptionAppearance.GetFont(), resourceHeader.CaptionAppearance.GetForeColor());
                            requiredSize = new Size(requiredSize.Width + contentWidthPadding, requiredSize.Height + contentHeightPadding);
                        }

                        PreliminaryResult.Size = requiredSize;
                        resourceHeader.PreliminaryResult = PreliminaryResult;
                    }
                }
            }
        }
        public override void CalcLayout(GraphicsCache cache) {
            // Text and image both take the whole content area.
            Header.TextBounds = Header.ContentBounds;
            Header.ImageBounds = Header.ContentBounds;
            // For rotated captions, the HTML element's location is not changed here.
            if (!Header.RotateCaption)
                Header.HtmlElement.ViewInfo.Location = Header.ContentBounds.Location;

            UpdateToolTipVisibility(cache);
        }
    }
}
