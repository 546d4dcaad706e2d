/*
 * Supplies layout and state for an editor that shows hypertext. The text it displays has its
 * markup removed, while HTMLText keeps the raw text for measuring, animation and height. Links
 * found in StringInfo decide the hand cursor and the link lookup. When the editor sits in a grid
 * cell, extra rules recalculate the text box, color links with the item's fore color and decide
 * whether the background is drawn.
 */
namespace CYMENEX.XtraEditors.ViewInfo {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using CYMENEX.Utils;
    using CYMENEX.Utils.Controls;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Text;
    using CYMENEX.Utils.Text.Internal;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.Data.Helpers;

    public class HypertextLabelViewInfo : ButtonEditViewInfo, IHeightAdaptable {
        /// <summary>
        /// Built once for all instances: multi-line horizontal alignment, wrapping and trimming,
        /// with VAlignment left at Default; DefaultTextOptions returns it.
        /// </summary>
        static TextOptions hyperTextOptions;
        static HypertextLabelViewInfo() {
            hyperTextOptions = new TextOptions(TextOptions.DefaultOptionsMultiLine.HAlignment, VertAlignment.Default,
                TextOptions.DefaultOptionsMultiLine.WordWrap, TextOptions.DefaultOptionsMultiLine.Trimming);
        }
        public HypertextLabelViewInfo(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        /// <summary>
        /// Lays out borders and the text box in a 100-pixel-high probe rectangle. The space below
        /// the text box is 100 - rect.Bottom, which is added to the text height. Example: text 13,
        /// Padding.Vertical 4, rect.Bottom 98 gives 13 + 4 + 1 + 2 + 1 = 21.
        /// </summary>
        int IHeightAdaptable.CalcHeight(GraphicsCache cache, int width) {
            BorderObjectInfoArgs info = new BorderObjectInfoArgs(cache);
            info.Bounds = new Rectangle(0, 0, width, 100);
            Rectangle rect = BorderPainter.GetObjectClientRectangle(info);
            // The client area shrinks by one more pixel per side unless the border painter is
            // EmptyBorderPainter or InplaceBorderPainter.
            if(!(BorderPainter is EmptyBorderPainter) && !(BorderPainter is Drawing.InplaceBorderPainter))
                rect.Inflate(-1, -1);
            Rectangle mask = Rectangle.Empty;
            rect = CalcMaskBoxRect(rect, ref mask);
            int height = CalcTextSizeCore(cache, this.HTMLText, rect.Width).Height + Padding.Vertical + 1 + 100 - rect.Bottom + 1;
            return height;
        }
        protected internal virtual bool HasHyperlink {
            // Counts only when HTML strings are allowed and the last layout found a link.
            get { return AllowHtmlString && StringInfo != null && StringInfo.HasHyperlink; }
        }
        protected override System.Drawing.Size CalcTextSizeCore(GraphicsCache cache, string text, int maxWidth) {
            // The text argument is ignored; size always comes from HTMLText, so markup is measured
            // the way it is drawn.
            return base.CalcTextSizeCore(cache, this.HTMLText, maxWidth);
        }
        protected override string GetDisplayText() {
            return StringPainter.Default.RemoveFormat(base.GetDisplayText());
        }
        /// <summary>
        /// True only for this exact class, so subclasses don't get the thread-safe text function.
        /// </summary>
        protected override bool IsTryGetThreadSafeFuncValid => this.GetType() == typeof(HypertextLabelViewInfo);
        public override bool TryGetThreadSafeGetDisplayTextFunc(out Func<object, string> threadSafeDisplayTexter) {
            Func<object, string> baseDisplayTexter;
            if(!base.TryGetThreadSafeGetDisplayTextFunc(out baseDisplayTexter))
            {
                threadSafeDisplayTexter = null;
                return false;
            }
            // Fails whenever the base has no function; otherwise wraps it so every value's text
            // also loses its markup.
            threadSafeDisplayTexter = val => StringPainter.Default.RemoveFormat(baseDisplayTexter(val));
            return true;
        }
        protected override string GetAnimateDisplayString() {
            return HTMLText;
        }
        protected override System.Drawing.Size CalcHtmlTextSize(GraphicsCache cache, string text, int maxWidth) {
            Size val = base.CalcHtmlTextSize(cache, text, maxWidth);
            // Bounds follow the appearance only during text-size calculation with a real width; a
            // measurement of the literal "Wg" skips the update.
            if(StringInfo != null && maxWidth != 0 && this.CalculatingTextSize && text != "Wg")
                StringPainter.Default.UpdateBoundsByAppearance(StringInfo);
            return val;
        }                                                                   
         /// <summary>
         /// Null when HTML strings are off or no layout exists yet.
         /// </summary>
         public virtual StringBlock GetLinkByPoint(Point point) {
            if(AllowHtmlString)
                return StringInfo?.GetLinkByPoint(point);
            return null;
        }
        /// <summary>
        /// Set by the bulk display-text scope below and cleared when that scope is disposed.
        /// </summary>
        internal bool EditValueRequired;
        public override Cursor GetMouseCursor(Point point) {
            if(this.GetLinkByPoint(point) != null)
                return DXCursors.GetCursor(Cursors.Hand, null, null);
            return base.GetMouseCursor(point);
        }
        /// <summary>
        /// Grid cells only: the text size is recalculated, and the text box is rebuilt from
        /// ContentRect when the text is taller than it.
        /// </summary>
        protected internal virtual void UpdateMaskBoxRectBeforeDraw(GraphicsCache cache) {
            if(!AllowHtmlString || this.InplaceType != InplaceType.Grid) return;
            CalcTextSize(cache);
            if(TextSize.Height > MaskBoxRect.Height)
                fMaskBoxRect = CalcMaskBoxRect(ContentRect);
        }
        public override bool AllowMaskBox { get { return false; } }
        public override TextOptions DefaultTextOptions { get { return hyperTextOptions; } }
        protected internal override TextOptions GetDefaultTextOptionsForHtmlText() {
            return TextOptions.DefaultOptionsMultiLine;
        }
        public virtual string HTMLText { get { return base.GetDisplayText(); } }
        public override Func<object[], IDisposable> GetBeginGetDisplayTextsBulkScope() {
            return values => {
                // A null value array with HTML allowed marks the edit value as required; disposing
                // the scope clears the flag in every case.
                if (values is null && AllowHtmlString)
                    EditValueRequired = true;
                return CYMENEX.Data.Helpers.DisposableHelper.Wrap(() => EditValueRequired = false);
            };
        }
        protected internal override Color LinkColor {
            get {
                // In a grid cell whose item enables its fore color, links take that fore color
                // instead of the link color.
                if (UseForeColorForLink) return Item.Appearance.ForeColor;
                return base.LinkColor;
            }
        }
        protected internal bool UseForeColorForLink {
            get {
                return this.InplaceType == InplaceType.Grid &&
                    Item != null && Item.Appearance.Options.UseForeColor;
            }
        }
        /// <summary>
        /// Inside a borderless grid cell with skin in-place states and a grid that can be focused,
        /// the background is drawn for the focused cell or when State has its Focused bit. Every
        /// other case returns false.
        /// </summary>
        protected internal override bool AllowDrawInplaceBackground() {
            if (!RequestUseAdvancedMode())
                return false;
            if (this.InplaceType == InplaceType.Grid && BorderStyle == BorderStyles.NoBorder) {
                bool hasFocus = IsGridFocused && IsCellFocused;
                // The flag comes from the Focused bit of State, whatever its name says.
                bool IsMouseOver = (this.State & ObjectState.Focused) != 0;
                return UseSkinInplaceState && IsGridAllowsFocus && (hasFocus || IsMouseOver);
            }
            return false;
        }
    }

}
