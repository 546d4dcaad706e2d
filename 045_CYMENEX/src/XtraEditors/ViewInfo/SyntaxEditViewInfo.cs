/*
 * Lays out a syntax-editing memo box by reserving a left gutter for line numbers and folding
 * buttons and narrowing the text box to its right. It also records character metrics and builds
 * error tooltips. CalcMaskBoxRect drives the gutter math by calling CalculatePanelRectangle, which
 * measures the line-count text and the skin button size inside a borrowed graphics cache.
 * CalcTextSizeCore refreshes LineHeight and CharWidth from the appearance font each time text is
 * measured. GetToolTipInfo hit-tests the point, looks up the highlighter's per-line errors through
 * GetError, and returns an immediate tooltip placed under the hovered block.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.SyntaxEditor;
using CYMENEX.XtraEditors.TextEdit;
using CYMENEX.XtraEditors.TextEditController;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class SyntaxEditViewInfo : MemoEditViewInfo {
        /// <summary>
        /// Set by CalcTextSizeCore from the measured size of "W", rounded to the nearest pixel;
        /// CharWidth is set the same way.
        /// </summary>
        public int LineHeight { get; set; }
        public int CharWidth { get; set; }
        public Rectangle PanelRectangle { get; private set; }
        public Rectangle PanelButtonsRectangle { get; private set; }
        public Size PanelButtonSize { get; private set; }
        public SkinPaddingEdges PanelButtonContentMargins { get; private set; }
        public Rectangle PanelTextRectangle { get; private set; }
        public SyntaxEditViewInfo(RepositoryItem item) : base(item) { }
        /// <summary>
        /// The dedicated syntax-edit skin element is used only when advanced mode and background
        /// skinning both apply and the skin defines it; otherwise the base lookup decides.
        /// </summary>
        protected override SkinElement GetBackgroundSkinElement(bool returnDefault = true) {
            if(RequestUseAdvancedMode() && UseBackgroundSkinElement) {
                var element = EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinSyntaxEdit];
                if(element != null) return element;
            }
            return base.GetBackgroundSkinElement(returnDefault);
        }
        protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds) {
            // The gutter is sized from the unshifted box, then the box is moved right and narrowed
            // by the gutter width so text starts after it; with an empty panel both adjustments
            // are zero.
            var box = base.CalcMaskBoxRect(content, ref contextImageBounds);
            CalculatePanelRectangle(box);
            box.Offset(PanelRectangle.Width, 0);
            box.Width = box.Width - PanelRectangle.Width;
            return box;
        }
        void CalculatePanelRectangle(Rectangle client) {
            var controller = OwnerEdit.EditController;
            var edit = OwnerEdit as SyntaxEdit;
            // If the owner is not a SyntaxEdit, PanelRectangle keeps its previous value.
            if(edit == null) return;
            var showLines = edit.ShowLineNumbers == DefaultBoolean.True;
            var showFolding = edit.FoldingManager.Enabled;
            // With neither numbers nor folding shown, PanelRectangle is cleared to empty.
            if(!showLines && !showFolding) {
                PanelRectangle = Rectangle.Empty;
                return;
            }
            // A graphics cache is borrowed for measuring, and the finally block releases it even
            // if measuring throws.
            GInfo.AddGraphicsCache(GInfo.Graphics, OwnerEdit.ScaleDPI);
            EnsureDirectXEnabled(controller.DirectXProvider);
            try {
                // Worked example before scaling: a 5 px lead, a line count measured 20 px wide and
                // a 10 px button give width 5 + 20 + 10 + 14 = 49; the 3 px gap after the numbers
                // moves the button rectangle but is not added to width.
                var x = ScaleInteger(5);
                var width = x;
                var totalWidth = client.X + x;
                if(showLines) CalculatePanelTextRect(client, controller, ref totalWidth, ref width);
                if(showFolding) CalculatePanelButtonsRect(client, ref totalWidth, ref width);
                PanelRectangle = new Rectangle(client.X, client.Y, width, client.Height);
            } finally {
                GInfo.ReleaseGraphics();
            }
        }
        void EnsureDirectXEnabled(DirectXProvider provider) {
            // Nothing happens when there is no provider or DirectX is off; otherwise the cache is
            // switched to the provider's DirectX paint before measuring.
            if(provider == null || !provider.Enabled) return;
            provider.CheckDirectXPaint();
            GInfo.Cache.EnableDirectXPaint(provider.DirectXPaint);
        }
        void CalculatePanelButtonsRect(Rectangle client, ref int x, ref int width) {
            var controller = OwnerEdit.EditController as SyntaxEditController;
            if(controller == null) return;
            var elem = controller.ElementsLookAndFeel.GetButtonElement();
            PanelButtonContentMargins = elem.ContentMargins;
            var args = new SkinElementInfo(elem);
            // PanelButtonSize is the skin button's minimum bounds, but only its width is used
            // here, because the button rectangle spans the full client height.
            PanelButtonSize = ObjectPainter.CalcObjectMinBounds(GInfo.Cache, SkinElementPainter.Default, args).Size;
            PanelButtonsRectangle = new Rectangle(x, client.Y, PanelButtonSize.Width, client.Height);
            int spaceForLines = ScaleInteger(14);
            width = width + (PanelButtonSize.Width + spaceForLines);
            x = PanelTextRectangle.Right;
        }
        void CalculatePanelTextRect(Rectangle client, TextEditController.TextEditController controller, ref int x, ref int width) {
            // Sizing uses the digits of the line count, so the gutter widens when the count gains
            // a digit, for example going from 99 to 100 lines.
            var text = controller.Document.LinesCount.ToString();
            var font = GetIndicatorFont();
            using(var sf = new StringFormat()) {
                sf.Alignment = StringAlignment.Far;
                var size = GInfo.Cache.CalcTextSize(text, font, sf, int.MaxValue, int.MaxValue);
                PanelTextRectangle = new Rectangle(x, client.Y, (int)size.Width, client.Height);
                var spaceForBtn = ScaleInteger(3);
                x = PanelTextRectangle.Right + spaceForBtn;
                width = width + (int)size.Width;
            }
        }
        protected internal Font GetIndicatorFont() {
            return OwnerEdit.Font;
        }
        protected override Size CalcTextSizeCore(GraphicsCache cache, string text, int maxWidth) {
            var sz = cache.CalcTextSize("W", PaintAppearance.Font);
            // Adding 0.5 before the int cast rounds to the nearest pixel, so 14.6 becomes 15 and
            // 14.4 becomes 14.
            LineHeight = (int)(sz.Height + 0.5f);
            CharWidth = (int)(sz.Width + 0.5f);
            return base.CalcTextSizeCore(cache, text, maxWidth);
        }
        public override CYMENEX.Utils.ToolTipControlInfo GetToolTipInfo(Point point) {
            SyntaxEdit edit = (SyntaxEdit)OwnerEdit;
            // Errors is a per-line map; when it is null, no error tooltip is built and the base
            // tooltip is returned.
            if(edit.Highlighter.Errors != null) {
                int lineIndex, charIndex;
                bool isNearestHitTest;
                Block block = edit.EditController.CalcBlockHitTest(point, out lineIndex, out charIndex, out isNearestHitTest);
                string errorText;
                if(block != null && GetError(lineIndex, charIndex, out errorText)) {
                    var info = new CustomTooltipInfo() {
                        ImmediateToolTip = true,
                        Object = "ErrorInfo",
                        Text = errorText,
                        IconType = ToolTipIconType.None,
                        ToolTipImage = ErrorIcon,
                        AllowCursorOffset = false,
                    };
                    var firstSegment = block.Segments.FirstOrDefault();
                    // The tooltip top is the screen Y of the first segment's bottom edge, which
                    // places it just below the hovered text; with no segments it falls back to the
                    // cursor's Y.
                    var topBound = firstSegment == null ? Control.MousePosition.Y : OwnerEdit.PointToScreen(new Point(0, firstSegment.Bounds.Bottom)).Y;
                    info.ToolTipPosition = new Point(Control.MousePosition.X, topBound);
                    return info;
                }
            }
            return base.GetToolTipInfo(point);
        }
        bool GetError(int lineIndex, int charIndex, out string errorText) {
            System.Collections.Generic.List<SyntaxErrorInfo> lineErrors;
            if(((SyntaxEdit)OwnerEdit).Highlighter.Errors.TryGetValue(lineIndex, out lineErrors)) {
                for(int i = 0; i < lineErrors.Count; i++) {
                    var error = lineErrors[i];
                    // Both ends are inclusive, so an error at CharIndex 4 with Length 3 matches
                    // character indexes 4 through 7.
                    if(error.CharIndex <= charIndex && error.CharIndex + error.Length >= charIndex) {
                        errorText = error.Message;
                        return true;
                    }
                }
            }
            // A miss returns false with an empty message, including lines that have no entry in
            // the map.
            errorText = string.Empty;
            return false;
        }
        protected override AppearanceDefault CreateDefaultAppearance() {
            var retval = base.CreateDefaultAppearance();
            // Only the font of the base defaults is replaced.
            retval.Font = RepositoryItemSyntaxEdit.defaultFont;
            return retval;
        }
        /// <summary>
        /// Exposes the base ApplyCursorOffset flag so the object initializer in GetToolTipInfo can
        /// assign it.
        /// </summary>
        class CustomTooltipInfo : ToolTipControlInfo {
            public bool AllowCursorOffset {
                get { return ApplyCursorOffset; }
                set { ApplyCursorOffset = false; }
            }
        }
    }
}
