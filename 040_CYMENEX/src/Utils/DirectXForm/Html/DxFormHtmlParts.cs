/*
 * Lets an HTML template describe a form's chrome: tag names are bound to components that measure
 * and draw the frame, caption text, icon, content area and caption buttons through the form
 * painter. Every component first checks whether the cache it receives is a FormHtmlGraphicsCache,
 * because only that cache carries the painter; with any other cache it falls back to the base
 * behaviour. DirectXFormHtmlContext works in the other direction: it forwards element mouse events
 * to the form. After focus, mouse down, over, out and up it marks the painter's HTML dirty and
 * invalidates the form, so hover and pressed states are redrawn.
 */
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Skins.XtraForm;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.Painter;
using CYMENEX.Utils.Html.ViewInfo;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.DirectXForm.Painter;
using CYMENEX.Utils.Drawing.Text;
using CYMENEX.XtraEditors;
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils.DirectXForm.Html {
    /// <summary>
    /// Pairs a GraphicsCache with the form painter, so components that only receive an
    /// IDxHtmlGraphicsCache can reach the painter by casting the cache.
    /// </summary>
    public class FormHtmlGraphicsCache : GraphicsCacheDxHtmlWrapper {
        public FormHtmlGraphicsCache(GraphicsCache cache, DirectXFormPainterBase painter, UserLookAndFeel lf) : base(cache, lf) {
            FormPainter = painter;
        }
        public DirectXFormPainterBase FormPainter { get; }
    }
    /// <summary>
    /// Context for the form's HTML. It reports the form as sender and uses the form for
    /// right-to-left checks and cursor changes.
    /// </summary>
    public class DirectXFormHtmlContext : DxHtmlContext {
        public DirectXFormHtmlContext(DirectXFormBase form) {
            Form = form;
        }
        DirectXFormBase Form { get; }
        /// <summary>
        /// Requests a repaint in two steps: the painter, if present, is told its HTML is dirty,
        /// then the whole form is invalidated. When FormPainter is null only the invalidation
        /// happens.
        /// </summary>
        void Update() {
            Form.FormPainter?.SetHtmlDirty();
            Form.Invalidate();
        }
        protected override object SenderCore { get { return Form; } }
        protected override object GetContainerCore() {
            return DxHtmlBinderHelper.FindContainer(Form);
        }
        public override bool GetRightToLeft() {
            return Form.IsRightToLeft();
        }
        /// <summary>
        /// Blur, load and double-click are deliberately empty: nothing is forwarded to the form and
        /// no repaint is requested.
        /// </summary>
        protected override void RaiseBlurCore(DxHtmlElementEventArgs e) {
        }
        /// <summary>
        /// Focus raises no form event; it only triggers a repaint.
        /// </summary>
        protected override void RaiseFocusCore(DxHtmlElementEventArgs e) {
            Update();
        }
        protected override void RaiseLoadCore(DxHtmlElementEventArgs e) {
        }
        protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
            Form.RaiseHtmlElementMouseClick(e);
        }
        protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) {
        }
        /// <summary>
        /// The form's handler runs first, then the repaint is requested, so the redraw reflects
        /// whatever the handler changed.
        /// </summary>
        protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) {
            Form.RaiseHtmlElementMouseDown(e);
            Update();
        }
        /// <summary>
        /// Mouse move is forwarded without a repaint; hover changes already repaint through the
        /// over and out handlers.
        /// </summary>
        protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) {
            Form.RaiseHtmlElementMouseMove(e);
        }
        protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
            Form.RaiseHtmlElementMouseOut(e);
            Update();
        }
        protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
            Form.RaiseHtmlElementMouseOver(e);
            Update();
        }
        protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) {
            // For the element with id "bar", the underlying mouse args are marked handled and the
            // method returns early. The form's MouseUp handler is not raised and no repaint is
            // requested.
            if(e.ElementId == "bar") {
                ((DXMouseEventArgs)e.MouseArgs).Handled = true;
                return;
            }
            Form.RaiseHtmlElementMouseUp(e);
            Update();
        }
        /// <summary>
        /// While the form is resizing, the cursor is left untouched, so element cursors do not
        /// replace the one shown during the resize.
        /// </summary>
        protected override void SetCursor(DxHtmlElementBase element) {
            if(Form.IsInResize)
                return;
            Form.Cursor = GetCursor(element);
        }
    }
    /// <summary>
    /// The four button components differ only in the Kind they pass to the shared button base,
    /// which chooses the painter's size and glyph.
    /// </summary>
    class DxFormCloseButtonHtmlComponent : DxFormButtonHtmlComponent {
        protected override FormCaptionButtonKind Kind { get { return FormCaptionButtonKind.Close; } }
    }
    class DxFormMaximizeButtonHtmlComponent : DxFormButtonHtmlComponent {
        protected override FormCaptionButtonKind Kind { get { return FormCaptionButtonKind.Maximize; } }
    }
    class DxFormMinimizeButtonHtmlComponent : DxFormButtonHtmlComponent {
        protected override FormCaptionButtonKind Kind { get { return FormCaptionButtonKind.Minimize; } }
    }
    class DxFormHelpButtonHtmlComponent : DxFormButtonHtmlComponent {
        protected override FormCaptionButtonKind Kind { get { return FormCaptionButtonKind.Help; } }
    }
    class DxFormContentHtmlComponent : DxHtmlComponent {
        /// <summary>
        /// Fills the element's absolute bounds with the form's BackColor and returns true without
        /// calling the base drawing.
        /// </summary>
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                formCache.GraphicsCache.FillRectangle(formCache.FormPainter.Form.BackColor, e.GetAbsoluteBounds());
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }
    }
    class DxFormTextHtmlComponent : DxHtmlComponent {
        /// <summary>
        /// Keeps the base height but replaces the width with the measured width of the painter's
        /// caption text, using the painter's text appearance font and string format. The base width
        /// is passed as the width limit. Example: base 200x20 and a text measurement of 143.6 give
        /// 143x20, because the cast truncates.
        /// </summary>
        protected override Size CalcContentCore(IDxHtmlGraphicsCache cache, DxHtmlElementCalculationArgs e, DxHtmlCustomElementInfo info) {
            var size = base.CalcContentCore(cache, e, info);
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                var painter = formCache.FormPainter;
                var ap = painter.GetTextAppearanceCore();
                size.Width = (int)formCache.CalcTextSize(painter.Text, ap.GetFont(), ap.GetStringFormat(), size.Width).Width;
            }
            return size;
        }
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                // The painter draws the caption text into the element's absolute bounds; the
                // element's own text is not used.
                formCache.FormPainter.DrawText(formCache.GraphicsCache, e.GetAbsoluteBounds());
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }
    }
    class DxFormIconHtmlComponent : DxHtmlComponent {
        /// <summary>
        /// The element's content size is the painter's icon size, regardless of what the HTML
        /// specifies.
        /// </summary>
        protected override Size CalcContentCore(IDxHtmlGraphicsCache cache, DxHtmlElementCalculationArgs e, DxHtmlCustomElementInfo info) {
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                return formCache.FormPainter.GetIconSizeCore();
            }
            return base.CalcContentCore(cache, e, info);
        }
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                Rectangle absBounds = e.GetAbsoluteBounds();
                Size iconSize = formCache.FormPainter.GetIconSizeCore();
                // Centers the icon in the element's bounds using integer halves. Example: 24x24
                // bounds and a 16x16 icon give offsets 4,4. Bounds of 25 give 4 as well, leaving
                // the extra pixel on the right or bottom. An icon larger than the bounds gives
                // negative offsets and overflows evenly on both sides.
                int deltaX = (absBounds.Width - iconSize.Width) / 2;
                int deltaY = (absBounds.Height - iconSize.Height) / 2;
                formCache.FormPainter.DrawIcon(formCache.GraphicsCache, new Rectangle(absBounds.X + deltaX, absBounds.Y + deltaY, iconSize.Width, iconSize.Height));
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }
    }
    sealed class DxFormFrameHtmlComponent : DxHtmlComponent {
        /// <summary>
        /// Binds the custom tag names to their component classes through DxHtmlDocument.Define;
        /// documents using these tags depend on this mapping.
        /// </summary>
        public static void Register() {
            DxHtmlDocument.Define<DxFormCloseButtonHtmlComponent>("dx-form-closebutton");
            DxHtmlDocument.Define<DxFormMinimizeButtonHtmlComponent>("dx-form-minimizebutton");
            DxHtmlDocument.Define<DxFormMaximizeButtonHtmlComponent>("dx-form-maximizebutton");
            DxHtmlDocument.Define<DxFormHelpButtonHtmlComponent>("dx-form-helpbutton");
            DxHtmlDocument.Define<DxFormFrameHtmlComponent>("dx-form-frame");
            DxHtmlDocument.Define<DxFormContentHtmlComponent>("dx-form-content");
            DxHtmlDocument.Define<DxFormTitleBarHtmlComponent>("dx-form-titlebar");
            DxHtmlDocument.Define<DxFormTextHtmlComponent>("dx-form-text");
            DxHtmlDocument.Define<DxFormIconHtmlComponent>("dx-form-icon");
        }
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                // Draws the whole form frame through the painter. The element's own bounds are not
                // passed.
                formCache.FormPainter.DrawFormFrame(formCache.GraphicsCache);
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }
    }
    class DxFormTitleBarHtmlComponent : DxHtmlComponent {
        /// <summary>
        /// Returns true without drawing anything and without calling the base drawing.
        /// </summary>
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            return true;
        }
    }
    abstract class DxFormButtonHtmlComponent : DxHtmlComponent {
        protected abstract FormCaptionButtonKind Kind { get; }
        /// <summary>
        /// Starts from the painter's size for this button kind and clamps the height to the parent
        /// element's style height. Example: a painter size of 46x32 under a parent with height 30
        /// becomes 46x30. A parent height of 0 or less, or a parent that is not a custom element,
        /// leaves the size unchanged. The style value is truncated to int before the comparison.
        /// </summary>
        protected override Size CalcContentCore(IDxHtmlGraphicsCache cache, DxHtmlElementCalculationArgs e, DxHtmlCustomElementInfo info) {
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                var size = formCache.FormPainter.GetButtonSize(Kind);
                DxHtmlCustomElementInfo parent = info.ParentElementInfo as DxHtmlCustomElementInfo;
                if(parent != null) {
                    int height = (int)parent.Style.Height.Value;
                    if(height > 0 && size.Height > height) {
                        size.Height = height;
                    }
                }
                return size;
            }
            return base.CalcContentCore(cache, e, info);
        }
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            FormHtmlGraphicsCache formCache = cache as FormHtmlGraphicsCache;
            if(formCache != null) {
                // Maps CSS dynamic state to a painter state. Active is checked first, so an
                // element that is both active and hovered draws as Pressed; hover alone draws as
                // Hot; otherwise Normal.
                CssDynamicState state = e.ElementInfo.DynamicState;
                ObjectState objectState = ObjectState.Normal;
                if((state & CssDynamicState.Active) != 0) objectState = ObjectState.Pressed;
                else if((state & CssDynamicState.Hover) != 0) objectState = ObjectState.Hot;
                formCache.FormPainter.DrawButton(formCache.GraphicsCache, Kind, objectState, e.GetAbsoluteBounds());
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }
    }
}
