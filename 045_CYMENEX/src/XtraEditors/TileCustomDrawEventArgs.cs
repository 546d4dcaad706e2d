/*
 * Carries the state for custom drawing of one tile: the control-level paint info, the item's view
 * info, and read-only views of the item's appearance, bounds and hover, selection and disabled
 * state. The painter supplies the whole-tile routine through SetDefaultDraw and the per-part
 * routines through SetDrawTilePartsMethods. A handler may then call DefaultDraw, or call the
 * individual Draw methods guarded by the matching Should properties. DrawHtml renders an HTML
 * template into the tile's bounds, and the same object answers the template's field lookups
 * through IDxHtmlFieldValueProvider.
 */
using CYMENEX.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using System;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors {
    public abstract class TileCustomDrawEventArgs : EventArgs, IDxHtmlFieldValueProvider {
        /// <summary>
        /// Whole-tile painter set by SetDefaultDraw; it receives the control and item info directly
        /// rather than this object, and DefaultDraw does nothing while it is null.
        /// </summary>
        protected Action<TileControlInfoArgs, TileItemViewInfo> defaultDrawing;

        /// <summary>
        /// Per-part painters set together by SetDrawTilePartsMethods; each receives this object,
        /// and a null entry makes the matching Draw method a no-op and its Should property false.
        /// </summary>
        protected Action<TileCustomDrawEventArgs> defaultDrawBackground;
        protected Action<TileCustomDrawEventArgs> defaultDrawContent;
        protected Action<TileCustomDrawEventArgs> defaultDrawBorder;
        protected Action<TileCustomDrawEventArgs> defaultDrawSelection;
        protected Action<TileCustomDrawEventArgs> defaultDrawKeyboardSelection;
        protected Action<TileCustomDrawEventArgs> defaultDrawHoveredOverlay;
        protected Action<TileCustomDrawEventArgs> defaultDrawDisabledOverlay;
        protected Action<TileCustomDrawEventArgs> defaultDrawCheck;
        protected Action<TileCustomDrawEventArgs> defaultDrawDropDownButton;
        protected Action<TileCustomDrawEventArgs> defaultDrawContextButtons;

        /// <summary>
        /// Resolved through ControlInfo on every access, so GetLookAndFeel and GetHtmlImages need
        /// ControlInfo and its ViewInfo to be non-null.
        /// </summary>
        protected ITileControl Owner => ControlInfo.ViewInfo.Owner;
        protected internal Rectangle RegularDrawingClipRect { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
        public TileControlInfoArgs ControlInfo { get; private set; }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
        public TileItemViewInfo ItemViewInfo { get; private set; }
        public bool Handled { get; set; }

        public TileItem Item => ItemViewInfo.Item;
        public GraphicsCache Cache => ControlInfo.Cache;
        public AppearanceObject Appearance => ItemViewInfo.PaintAppearance;
        /// <summary>
        /// The setter writes through to ItemViewInfo, so a changed rectangle is seen by the default
        /// painters, which read the same view info, and by ToHtmlPainterArgs.
        /// </summary>
        public Rectangle Bounds { get { return ItemViewInfo.Bounds; } set { ItemViewInfo.Bounds = value; } }

        public Color DefaultSelectionColor => ItemViewInfo.GetSelectionColor();
        public Rectangle DefaultSelectionBounds => ItemViewInfo.SelectionBounds;
        public int DefaultSelectionWidth => ControlInfo.ViewInfo.SelectionWidth;
        public bool IsSelected => ItemViewInfo.IsSelected;
        public bool IsHovered => ItemViewInfo.IsHovered;
        public bool IsDisabled => ItemViewInfo.IsDisabled;

        /// <summary>
        /// Each Should property is false when its painter was not supplied; the background is also
        /// skipped when only text is drawn, when the item has an HTML element, or when background
        /// image drawing is off.
        /// </summary>
        public virtual bool ShouldDrawBackground => defaultDrawBackground != null && !ItemViewInfo.DrawOnlyText && ItemViewInfo.HtmlElement == null && ItemViewInfo.DrawBackgroundImage;
        public virtual bool ShouldDrawContent => defaultDrawContent != null && !ItemViewInfo.DrawOnlyBackgroundImage;
        public virtual bool ShouldDrawBorder => defaultDrawBorder != null && ItemViewInfo.DrawBackgroundImage && ItemViewInfo.ShouldDrawBorder;
        public virtual bool ShouldDrawHoveredOverlay => defaultDrawHoveredOverlay != null && !ItemViewInfo.DrawOnlyText && ItemViewInfo.CanDrawHoverOverlay;
        public virtual bool ShouldDrawDisabledOverlay => defaultDrawDisabledOverlay != null && ItemViewInfo.IsDisabled && ItemViewInfo.UseTransparentDisabledMask;
        /// <summary>
        /// Needs the item to be checked and checking to be allowed, and is suppressed in both
        /// text-only and background-image-only modes.
        /// </summary>
        public virtual bool ShouldDrawCheckMark => defaultDrawCheck != null && !ItemViewInfo.DrawOnlyText && !ItemViewInfo.DrawOnlyBackgroundImage && ItemViewInfo.Item.Checked && ItemViewInfo.AllowItemCheck;

        public TileCustomDrawEventArgs(TileControlInfoArgs controlInfoArgs, TileItemViewInfo itemInfo) {
            ControlInfo = controlInfoArgs;
            ItemViewInfo = itemInfo;
        }

        protected internal void SetDefaultDraw(Action<TileControlInfoArgs, TileItemViewInfo> defaultDraw) {
            defaultDrawing = defaultDraw;
        }
        /// <summary>
        /// Every parameter defaults to null, so one call replaces all ten painters and any part
        /// left out is cleared rather than kept from an earlier call.
        /// </summary>
        protected internal void SetDrawTilePartsMethods(Action<TileCustomDrawEventArgs> defaultDrawBackground = null, Action<TileCustomDrawEventArgs> defaultDrawContent = null, Action<TileCustomDrawEventArgs> defaultDrawBorder = null, Action<TileCustomDrawEventArgs> defaultDrawSelection = null, Action<TileCustomDrawEventArgs> defaultDrawKeyboardSelection = null, Action<TileCustomDrawEventArgs> defaultDrawHoveredOverlay = null, Action<TileCustomDrawEventArgs> defaultDrawDisabledOverlay = null, Action<TileCustomDrawEventArgs> defaultDrawCheck = null, Action<TileCustomDrawEventArgs> defaultDrawDropDownButton = null, Action<TileCustomDrawEventArgs> defaultDrawContextButtons = null) {
            this.defaultDrawBackground = defaultDrawBackground;
            this.defaultDrawContent = defaultDrawContent;
            this.defaultDrawBorder = defaultDrawBorder;
            this.defaultDrawSelection = defaultDrawSelection;
            this.defaultDrawKeyboardSelection = defaultDrawKeyboardSelection;
            this.defaultDrawHoveredOverlay = defaultDrawHoveredOverlay;
            this.defaultDrawDisabledOverlay = defaultDrawDisabledOverlay;
            this.defaultDrawCheck = defaultDrawCheck;
            this.defaultDrawDropDownButton = defaultDrawDropDownButton;
            this.defaultDrawContextButtons = defaultDrawContextButtons;
        }
        /// <summary>
        /// Handled is set only when a whole-tile painter exists, so with none the event stays
        /// unhandled; the part methods below never change Handled.
        /// </summary>
        public virtual void DefaultDraw() {
            if(defaultDrawing != null) {
                defaultDrawing(ControlInfo, ItemViewInfo);
                Handled = true;
            }
        }
        public virtual void DrawBackground() {
            defaultDrawBackground?.Invoke(this);
        }
        public virtual void DrawContent() {
            defaultDrawContent?.Invoke(this);
        }
        public virtual void DrawBorder() {
            defaultDrawBorder?.Invoke(this);
        }
        public virtual void DrawHoveredOverlay() {
            defaultDrawHoveredOverlay?.Invoke(this);
        }
        public virtual void DrawDisabledOverlay() {
            defaultDrawDisabledOverlay?.Invoke(this);
        }
        public virtual void DrawCheckMark() {
            defaultDrawCheck?.Invoke(this);
        }

        public void DrawHtml(HtmlTemplate template, Action<DxHtmlPainterArgs> setupArgs = null) {
            DrawHtml(template, null, setupArgs);
        }
        /// <summary>
        /// The args are built fresh from this tile, then setupArgs may overwrite any of them, such
        /// as Bounds, before the shared default painter draws.
        /// </summary>
        public void DrawHtml(HtmlTemplate template, DxHtmlPainterContext context, Action<DxHtmlPainterArgs> setupArgs = null) {
            DxHtmlPainterArgs args = ToHtmlPainterArgs();
            if(setupArgs != null)
                setupArgs(args);
            DxHtmlPainter.Default.Draw(template, args, context);
        }
        protected virtual DxHtmlPainterArgs ToHtmlPainterArgs() {
            return new DxHtmlPainterArgs() {
                Cache = Cache,
                Bounds = Bounds,
                Appearance = Appearance,
                HtmlImages = GetHtmlImages(),
                LookAndFeel = GetLookAndFeel(),
                State = GetHtmlRootState(),
                FieldValueProvider = this,
            };
        }
        /// <summary>
        /// Both interface members forward to protected virtual getters, so derived classes supply
        /// template field values by overriding GetHtmlValue and GetHtmlDisplayValue.
        /// </summary>
        object IDxHtmlFieldValueProvider.GetValue(string fieldName) {
            return GetHtmlValue(fieldName);
        }
        string IDxHtmlFieldValueProvider.GetDisplayValue(string fieldName) {
            return GetHtmlDisplayValue(fieldName);
        }

        protected virtual UserLookAndFeel GetLookAndFeel() {
            return Owner.LookAndFeel;
        }
        protected virtual object GetHtmlImages() {
            return Owner.HtmlImages;
        }
        /// <summary>
        /// With the base implementation every bound field resolves to null and its display text to
        /// an empty string.
        /// </summary>
        protected virtual object GetHtmlValue(string fieldName) {
            return null;
        }
        protected virtual string GetHtmlDisplayValue(string fieldName) {
            return string.Empty;
        }
        /// <summary>
        /// Flags are OR-ed together: a hovered, selected tile yields Hover | Selected, and Checked
        /// is added only when the item is checked and checking is allowed.
        /// </summary>
        protected virtual DxHtmlRootElementState GetHtmlRootState() {
            DxHtmlRootElementState state = DxHtmlRootElementState.None;
            if(ItemViewInfo.IsHovered)
                state |= DxHtmlRootElementState.Hover;
            if(ItemViewInfo.IsSelected)
                state |= DxHtmlRootElementState.Selected;
            if(ItemViewInfo.IsDisabled)
                state |= DxHtmlRootElementState.Disabled;
            if(ItemViewInfo.AllowItemCheck && Item.Checked)
                state |= DxHtmlRootElementState.Checked;
            return state;
        }
    }
}
