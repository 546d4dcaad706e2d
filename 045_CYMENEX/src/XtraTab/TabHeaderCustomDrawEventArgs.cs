/*
 * Carries what a handler needs to custom-draw one tab header: the graphics cache, the painter, the
 * control's draw arguments and the view info of the header and its row, all exposed read-only.
 * Default drawing callbacks are injected through the internal SetDefaultDrawMethods, and a handler
 * can invoke them whole or piece by piece to reuse stock rendering. The Handled flag lets a
 * handler report that it painted the header itself. DrawHtml builds painter arguments from the
 * header's bounds, appearance and state, lets the caller adjust them, then renders through the
 * shared DxHtmlPainter.Default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.XtraTab.Drawing;
using CYMENEX.XtraTab.ViewInfo;

namespace CYMENEX.XtraTab {
    public class TabHeaderCustomDrawEventArgs : EventArgs {
        GraphicsCache cache;
        BaseTabPainter painter;
        TabDrawArgs controlInfo;
        BaseTabRowViewInfo tabHeaderRowInfo;
        BaseTabPageViewInfo tabHeaderInfo;
        /// <summary>
        /// Starts false; set either by the handler or by DefaultDraw.
        /// </summary>
        bool handled;
        Action<TabHeaderCustomDrawEventArgs> defaultDraw;
        Action<TabHeaderCustomDrawEventArgs> defaultDrawBackground;
        Action<TabHeaderCustomDrawEventArgs> defaultDrawText;
        Action<TabHeaderCustomDrawEventArgs> defaultDrawButtons;
        Action<TabHeaderCustomDrawEventArgs> defaultDrawImage;
        /// <summary>
        /// No callbacks are stored here, so every Default* method is a no-op until
        /// SetDefaultDrawMethods has been called.
        /// </summary>
        public TabHeaderCustomDrawEventArgs(GraphicsCache cache, BaseTabPainter painter, TabDrawArgs controlInfo, BaseTabRowViewInfo tabHeaderRowInfo, BaseTabPageViewInfo tabHeaderInfo) {
            this.cache = cache;
            this.painter = painter;
            this.controlInfo = controlInfo;
            this.tabHeaderRowInfo = tabHeaderRowInfo;
            this.tabHeaderInfo = tabHeaderInfo;
            this.handled = false;
        }
        public bool Handled {
            get { return handled; }
            set { handled = value; }
        }
        public GraphicsCache Cache { get { return cache; } }
        public BaseTabPainter Painter { get { return painter; } }
        public TabDrawArgs ControlInfo { get { return controlInfo; } }
        public BaseTabRowViewInfo TabHeaderRowInfo { get { return tabHeaderRowInfo; } }
        public BaseTabPageViewInfo TabHeaderInfo { get { return tabHeaderInfo; } }
        [ EditorBrowsable(EditorBrowsableState.Never)]
        public Graphics Graphics { get { return Cache.Graphics; } }
        /// <summary>
        /// Read live from TabHeaderInfo on each access, not captured at construction.
        /// </summary>
        public Rectangle Bounds { get { return TabHeaderInfo.Bounds; } }
        /// <summary>
        /// Any argument may be null; the matching Default* method then silently does nothing.
        /// </summary>
        internal void SetDefaultDrawMethods(Action<TabHeaderCustomDrawEventArgs> defaultDraw,
          Action<TabHeaderCustomDrawEventArgs> defaultDrawBackground,
          Action<TabHeaderCustomDrawEventArgs> defaultDrawText,
          Action<TabHeaderCustomDrawEventArgs> defaultDrawButtons,
          Action<TabHeaderCustomDrawEventArgs> defaultDrawImage)
        {
            this.defaultDraw = defaultDraw;
            this.defaultDrawBackground = defaultDrawBackground;
            this.defaultDrawText = defaultDrawText;
            this.defaultDrawButtons = defaultDrawButtons;
            this.defaultDrawImage = defaultDrawImage;
        }
        public void DefaultDraw() {
            // Skips when Handled is already true, so the full default draw runs at most once per
            // args object. Handled is set before the callback runs, so a nested DefaultDraw call
            // from inside it does not recurse.
            if(defaultDraw != null && !Handled) {
                Handled = true;
                defaultDraw(this);
            }
        }
        public void DefaultDrawBackground() {
            // Unlike DefaultDraw, the partial draws neither check nor set Handled, so a handler
            // may combine them with its own painting and must set Handled itself.
            if(defaultDrawBackground != null)
                defaultDrawBackground(this);
        }
        public void DefaultDrawText() {
            if(defaultDrawText != null)
                defaultDrawText(this);
        }
        public void DefaultDrawButtons() {
            if(defaultDrawButtons != null)
                defaultDrawButtons(this);
        }
        public void DefaultDrawImage() {
            if(defaultDrawImage != null)
                defaultDrawImage(this);
        }

      /// <summary>
      /// Same as the overload below with a null context.
      /// </summary>
      public void DrawHtml(HtmlTemplate template, Action<DxHtmlPainterArgs> setupArgs = null) {
         DrawHtml(template, null, setupArgs);
      }
      public void DrawHtml(HtmlTemplate template, DxHtmlPainterContext context, Action<DxHtmlPainterArgs> setupArgs = null) {
         // Arguments are rebuilt on every call, so changes made by setupArgs apply to this draw
         // only.
         DxHtmlPainterArgs args = ToHtmlPainterArgs();
         if(setupArgs != null)
            setupArgs(args);
         DxHtmlPainter.Default.Draw(template, args, context);
      }
      protected virtual DxHtmlPainterArgs ToHtmlPainterArgs() {
         DxHtmlPainterArgs result = new DxHtmlPainterArgs();
         result.Cache = Cache;
         result.Bounds = Bounds;
         result.Appearance = TabHeaderInfo.PaintAppearance;
         // When the control is null, LookAndFeel and HtmlImages keep whatever defaults a new
         // DxHtmlPainterArgs has.
         IXtraTab tabControl = ControlInfo.ViewInfo.TabControl;
         if(tabControl != null) {
            result.LookAndFeel = tabControl.LookAndFeel;
            result.HtmlImages = tabControl.Images;
         }
         // States are OR-combined, so a hot, active header gets Hovered | Selected.
         if(TabHeaderInfo.IsHotState)
            result.State |= DxHtmlRootElementState.Hovered;
         if(TabHeaderInfo.IsActiveState)
            result.State |= DxHtmlRootElementState.Selected;
         // PageState is tested as a bit mask, so Disabled is detected even when other flags are
         // set alongside it.
         if((TabHeaderInfo.PageState & TabPageState.Disabled) == TabPageState.Disabled)
            result.State |= DxHtmlRootElementState.Disabled;
         return result;
      }
   }
}
