/*
 * Works out the text, link colors and link layout for a label whose text is drawn as a hyperlink.
 * DisplayText turns the label's text into link markup. UpdatePaintAppearance settles the hotkey
 * prefix and then rebuilds StringInfo through UpdateStringInfoAppearance and
 * CalculateHyperlinkString. That calculation lays the text out with one base link color and an
 * underline flag, then recolors the link under the mouse through GetHyperLinkColor. Colors come
 * from the owner control's appearance objects when their options enable them; otherwise they come
 * from the active skin, or from fixed Blue, Purple, Red or GrayText when no skin is active.
 */
namespace CYMENEX.XtraEditors.ViewInfo {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Text;
    using CYMENEX.Utils.Text.Internal;
    using CYMENEX.XtraEditors.Drawing;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class HyperlinkLabelControlViewInfo : LabelControlViewInfo {
        public HyperlinkLabelControlViewInfo(BaseStyleControl control) : base(control) {
        }
        /// <summary>
        /// Caches the markup that DisplayText returns; while it is null, the next DisplayText read
        /// builds it from base.DisplayText and the current PaintAppearance.
        /// </summary>
        internal string HyperLinkText { get; set; }
        public override string DisplayText {
            get {
                if (OwnerControl == null) {
                    return null;
                }
                // If the parsed text already has a link block it is kept as is; otherwise the
                // whole text is wrapped, so "Home" becomes "<href>Home</href>" and the entire
                // label acts as one link.
                if (HyperLinkText == null) {
                    if (StringPainter.Default.Parse(PaintAppearance, base.DisplayText).Find(block => block.Type == StringBlockType.Link) != null) {
                        HyperLinkText = base.DisplayText;
                    }
                    else {
                        HyperLinkText = "<href>" + base.DisplayText + "</href>";
                    }
                }
                return HyperLinkText;
            }
        }
        protected override LabelControlAppearanceObject CreateAppearance() {
            return new HyperlinkLabelControlAppearanceObject();
        }
        public override void UpdatePaintAppearance() {
            base.UpdatePaintAppearance();
            // Only the Default setting is resolved here; an explicit Show or None set on the
            // appearance is left alone, and a missing owner counts as UseMnemonic.
            if (PaintAppearance.TextOptions.HotkeyPrefix == HKeyPrefix.Default) {
                if (OwnerControl == null || OwnerControl.UseMnemonic) {
                    PaintAppearance.TextOptions.HotkeyPrefix = HKeyPrefix.Show;
                }
                else {
                    PaintAppearance.TextOptions.HotkeyPrefix = HKeyPrefix.None;
                }
            }
            // Runs after the base update so the recalculated link layout uses the hotkey prefix
            // that was just settled.
            UpdateStringInfoAppearance();
        }
        /// <summary>
        /// Holds the system link behavior, read once on the first SystemDefault request and reused
        /// by later calls.
        /// </summary>
        LinkBehavior? SystemLinkBehavior { get; set; }
        protected override bool UnderlineLinks {
            get {
                if (HyperLinkOwner == null) {
                    return false;
                }
                LinkBehavior linkBehavior = HyperLinkOwner.LinkBehavior;
                if (linkBehavior == LinkBehavior.SystemDefault) {
                    if (!SystemLinkBehavior.HasValue) {
                        SystemLinkBehavior = Data.Utils.Registry.DXSystemSettings.GetIELinkBehavior();
                    }
                    linkBehavior = SystemLinkBehavior.Value;
                }
                switch (linkBehavior) {
                    case LinkBehavior.AlwaysUnderline:
                        return true;
                    case LinkBehavior.NeverUnderline:
                        return false;
                    case LinkBehavior.HoverUnderline:
                        // Hover underlining needs a laid-out string, a window handle and a
                        // non-Normal state; any of these missing means no underline.
                        if (StringInfo != null && HyperLinkOwner.IsHandleCreated && State != ObjectState.Normal) {
                            Point pt = HyperLinkOwner.PointToClient(Control.MousePosition);
                            // Moves the mouse point from client coordinates into StringInfo's
                            // original layout space: with TextRect.X 10, OriginalBounds.X 0 and
                            // mouse X 25, the hit test uses X 15.
                            pt.X -= TextRect.X - StringInfo.OriginalBounds.X;
                            pt.Y -= TextRect.Y - StringInfo.OriginalBounds.Y;
                            return StringInfo.GetLinkByPoint(pt) != null;
                        }
                        return false;
                }
                // Reached only for behaviors not matched by the three cases above.
                return base.UnderlineLinks;
            }
        }
        public override bool AllowHtmlString {
            get { return true; }
        }
        /// <summary>
        /// Checked in order: disabled, pressed, hovered, then visited or normal. While hovered, a
        /// non-empty AppearanceHovered link color wins, then Appearance.LinkColor when its option
        /// is on, else LinkColor.
        /// </summary>
        protected override Color GetHyperLinkColor() {
            if (!HyperLinkOwner.Enabled) return DisabledColor;
            // Pressed needs the left button held with the cursor inside ClientRect; holding it
            // outside falls through to the visited or normal color.
            if (Control.MouseButtons == MouseButtons.Left && IsMouseHere())
                return PressedColor;
            if (IsMouseHere()) {
                if (HyperLinkOwner.AppearanceHovered.Options.UseLinkColor) {
                    if (!HyperLinkOwner.AppearanceHovered.LinkColor.IsEmpty) return HyperLinkOwner.AppearanceHovered.LinkColor;
                }
                if (!HyperLinkOwner.Appearance.Options.UseLinkColor) return LinkColor;
                return HyperLinkOwner.Appearance.LinkColor;
            }
            return HyperLinkOwner.LinkVisited ? VisitedColor : LinkColor;
        }
        bool IsMouseHere() {
            return HyperLinkOwner.IsHandleCreated && ClientRect.Contains(HyperLinkOwner.PointToClient(Control.MousePosition));
        }
        /// <summary>
        /// Needs an existing StringInfo, whose Bounds become the layout area. If no Graphics is
        /// attached, one is borrowed and released in finally, so it is released even when the
        /// calculation throws.
        /// </summary>
        protected override void UpdateStringInfoAppearance() {
            if (StringInfo == null) return;
            bool releaseGi = GInfo.Graphics == null;
            if (releaseGi) GInfo.AddGraphics(null, OwnerControl?.ScaleDPI);
            try {
                // Vertical auto-size grows the label downward, so default wrapping becomes Wrap to
                // let the text break at the available width.
                if(this.OwnerControl != null && this.OwnerControl.RealAutoSizeMode == LabelAutoSizeMode.Vertical 
                    && this.PaintAppearance.TextOptions.WordWrap == WordWrap.Default) {

                    this.PaintAppearance.TextOptions.WordWrap = WordWrap.Wrap;
                }
                if (StringInfo != null && GInfo.Graphics != null) {
                    // The layout is calculated top-aligned with baseline alignment off, and the
                    // saved vertical alignment is then put back on the paint appearance.
                    VertAlignment saved = PaintAppearance.TextOptions.VAlignment;
                    PaintAppearance.TextOptions.VAlignment = VertAlignment.Top;
                    var args = new StringCalculateArgs(GInfo.Cache, PaintAppearance, DisplayText, StringInfo.Bounds, GetHtmlDrawContext()) {
                        AllowBaselineAlignment = false
                    };
                    StringInfo = CalculateHyperlinkString(args);
                    IsCropped = StringInfo.IsCropped;
                    PaintAppearance.TextOptions.VAlignment = saved;
                }
            }
            finally {
                if (releaseGi) GInfo.ReleaseGraphics();
            }
        }
        protected override StringInfo CalculateHyperlinkString(StringCalculateArgs e) {
            // The base link color is LinkColor when there is no owner or it is enabled, and
            // DisabledColor otherwise; the state-dependent color is applied afterwards.
            Color linkColor = OwnerControl == null || OwnerControl.Enabled ? LinkColor : DisabledColor;
            e.HyperlinkSettings = new HyperlinkSettings() { Color = linkColor, Underline = UnderlineLinks };
            StringInfo info = StringPainter.Default.Calculate(e);
            UpdateActiveHyperlinkColor(info);
            return info;
        }
        /// <summary>
        /// Skipped without a window handle; otherwise the link at the current mouse position gets
        /// the color GetHyperLinkColor chooses.
        /// </summary>
        void UpdateActiveHyperlinkColor(StringInfo stringInfo) {
            if (stringInfo == null || OwnerControl == null || !OwnerControl.IsHandleCreated) return;
            Point pt = OwnerControl.PointToClient(Control.MousePosition);
            stringInfo.SetLinkColor(pt, GetHyperLinkColor());
        }
        protected HyperlinkLabelControl HyperLinkOwner { get { return (HyperlinkLabelControl)OwnerControl; } }
        /// <summary>
        /// Skinned looks read the skin's hyperlink color with Blue as fallback, and an empty result
        /// is also replaced by Blue.
        /// </summary>
        protected virtual Color DefaultLinkColor {
            get {
                if (LookAndFeel.ActiveStyle != CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return Color.Blue;
                Color color = Skins.EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).Colors.GetColor(CYMENEX.Skins.EditorsSkins.SkinHyperlinkTextColor, Color.Blue);
                if (color.IsEmpty) color = Color.Blue;
                return color;
            }
        }
        protected virtual Color DefaultLinkVisitedColor {
            get {
                if (LookAndFeel.ActiveStyle != CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return Color.Purple;
                Color color = Skins.EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).Colors.GetColor(Skins.EditorsSkins.SkinHyperlinkTextColorVisited, Color.Purple);
                if (color.IsEmpty) color = Color.Purple;
                return color;
            }
        }
        protected virtual Color DefaultLinkPressedColor {
            get {
                if (LookAndFeel.ActiveStyle != CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return Color.Red;
                Color color = Skins.EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).Colors.GetColor(Skins.EditorsSkins.SkinHyperlinkTextColorPressed, Color.Red);
                if (color.IsEmpty) color = Color.Red;
                return color;
            }
        }
        /// <summary>
        /// Skinned looks map GrayText through the skin's system colors.
        /// </summary>
        protected virtual Color DefaultLinkDisabledColor {
            get {
                if (LookAndFeel.ActiveStyle != CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return SystemColors.GrayText;
                return Skins.EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).GetSystemColor(SystemColors.GrayText);
            }
        }
        /// <summary>
        /// The owner's LinkColor is used only when UseLinkColor is on and the color is not empty;
        /// otherwise the skin or fixed default applies.
        /// </summary>
        protected internal override Color LinkColor {
            get {
                if (HyperLinkOwner != null && HyperLinkOwner.Appearance.Options.UseLinkColor) {
                    if (!HyperLinkOwner.Appearance.LinkColor.IsEmpty)
                        return HyperLinkOwner.Appearance.LinkColor;
                }
                return DefaultLinkColor;
            }
        }
        /// <summary>
        /// Order: Appearance.PressedColor (not checked for empty), then AppearancePressed link
        /// color, then AppearancePressed fore color, then the default.
        /// </summary>
        protected virtual Color PressedColor {
            get {
                if (HyperLinkOwner.Appearance.Options.UsePressedColor) return HyperLinkOwner.Appearance.PressedColor;
                if (HyperLinkOwner.AppearancePressed.Options.UseLinkColor) return HyperLinkOwner.AppearancePressed.LinkColor;
                if (HyperLinkOwner.AppearancePressed.Options.UseForeColor) return HyperLinkOwner.AppearancePressed.ForeColor;
                return DefaultLinkPressedColor;
            }
        }
        /// <summary>
        /// As with LinkColor, the owner's value needs both its option on and a non-empty color.
        /// </summary>
        protected virtual Color VisitedColor {
            get {
                if (HyperLinkOwner.Appearance.Options.UseVisitedColor) {
                    if (!HyperLinkOwner.Appearance.VisitedColor.IsEmpty)
                        return HyperLinkOwner.Appearance.VisitedColor;
                }
                return DefaultLinkVisitedColor;
            }
        }
        protected virtual Color DisabledColor {
            get {
                if (HyperLinkOwner.Appearance.Options.UseDisabledColor) {
                    if (!HyperLinkOwner.Appearance.DisabledColor.IsEmpty)
                        return HyperLinkOwner.Appearance.DisabledColor;
                }
                return DefaultLinkDisabledColor;
            }
        }
    }
}
