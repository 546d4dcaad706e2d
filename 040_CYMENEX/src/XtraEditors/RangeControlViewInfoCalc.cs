/*
 * Computes the layout, colours and drawing of a range control with a ruler, a scroll area and two
 * flags marking the selected minimum and maximum, on top of RangeControlViewInfoCalcBase. Colours,
 * opacity and sizes come from the range control's border skin element when the active skin has
 * one, otherwise from the editors skin's own properties; printing mode swaps most of them for the
 * base class values. Layout follows a fixed order: the ruler bounds are needed before the scroll
 * bounds, and the flag bounds before their text bounds can be drawn. Positions map from normalized
 * values to pixels through the visible start, the visible scale factor and the scroll bounds, and
 * label sizes are cached per string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using CYMENEX;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel.Helpers;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Controls;
using CYMENEX.Skins.XtraForm;

namespace CYMENEX.XtraEditors
{
    #region RangeControlViewInfoCalc
    public class RangeControlViewInfoCalc : RangeControlViewInfoCalcBase
    {
        /// <summary>
        /// Starts as Color.Empty; LabelColor returns it only once it holds a real colour.
        /// </summary>
        private Color labelColor = Color.Empty;
        /// <summary>
        /// Main constructor; the other three chain into it. The text size cache gets an initial
        /// capacity of 500 entries and lives as long as this object.
        /// </summary>
        public RangeControlViewInfoCalc(Rectangle bounds, Rectangle clientRect, Padding contentPadding, Orientation orientation,
            double visibleScaleFactor, bool isItPrinting, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel) : base(bounds, clientRect, visibleScaleFactor)
        {
            ContentPadding = contentPadding;
            Orientation = orientation;
            IsPrinting = isItPrinting;
            LookAndFeel = lookAndFeel;
            TextSizeCache = new Dictionary<string, Size>(500);
        }
        /// <summary>
        /// Same as the main constructor with no content padding.
        /// </summary>
        public RangeControlViewInfoCalc(Rectangle bounds, Rectangle clientRect, Orientation orientation,
            double visibleScaleFactor, bool isItPrinting, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel) : this(bounds, clientRect, Padding.Empty, orientation, visibleScaleFactor, isItPrinting, lookAndFeel)
        {
        }
        /// <summary>
        /// Also stores a paint appearance, whose ForeColor LabelColor may prefer under flat styles.
        /// </summary>
        public RangeControlViewInfoCalc(Rectangle bounds, Rectangle clientRect, Padding contentPadding, Orientation orientation,
            double visibleScaleFactor, bool isItPrinting, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel, AppearanceObject app) : this(bounds, clientRect, contentPadding, orientation, visibleScaleFactor, isItPrinting, lookAndFeel)
        {
            PaintAppearance = app;
        }
        public RangeControlViewInfoCalc(Rectangle bounds, Rectangle clientRect, Orientation orientation,
            double visibleScaleFactor, bool isItPrinting, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel, AppearanceObject app) : this(bounds, clientRect, Padding.Empty, orientation, visibleScaleFactor, isItPrinting, lookAndFeel, app)
        {
        }
        /// <summary>
        /// Must be assigned before Graphics, ruler height or any drawing is used, since those read
        /// it directly.
        /// </summary>
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; set; }
        /// <summary>
        /// Resolution order: an explicit appearance ForeColor wins only under the Flat or UltraFlat
        /// style, then the labelColor field, then the base colour when printing, and finally the
        /// skin's label colour.
        /// </summary>
        public override Color LabelColor
        {
            get
            {
                if (PaintAppearance != null && PaintAppearance.ForeColor != Color.Empty)
                    if (LookAndFeel.Style == CYMENEX.LookAndFeel.LookAndFeelStyle.Flat || LookAndFeel.Style == CYMENEX.LookAndFeel.LookAndFeelStyle.UltraFlat)
                        return PaintAppearance.ForeColor;
                if (labelColor != Color.Empty) return labelColor;
                if (IsPrinting) return base.LabelColor;
                return GetColorProperty(EditorsSkins.OptRangeControlLabelColor);
            }
        }

        /// <summary>
        /// Printing always uses a fixed light grey; on screen the skin colour is used, with the
        /// same grey when the skin defines none.
        /// </summary>
        public Color RulerTopLineColor
        {
            get
            {
                if (IsPrinting) return Color.FromArgb(255, 185, 185, 185);
                var color = GetColorProperty(EditorsSkins.OptRulerTopLineColor);
                if (!color.IsEmpty) return color;
                return Color.FromArgb(255, 185, 185, 185);
            }
        }
        /// <summary>
        /// Same rule as RulerTopLineColor, read from the bottom line skin option.
        /// </summary>
        public Color RulerBottomLineColor
        {
            get
            {
                if (IsPrinting) return Color.FromArgb(255, 185, 185, 185);
                var color = GetColorProperty(EditorsSkins.OptRulerBottomLineColor);
                if (!color.IsEmpty) return color;
                return Color.FromArgb(255, 185, 185, 185);
            }
        }
        
        /// <summary>
        /// Unlike the ruler line colours there is no fallback here, so an empty skin colour is
        /// returned as is.
        /// </summary>
        public override Color BorderColor
        {
            get
            {
                if (IsPrinting) return base.BorderColor;
                var color = GetColorProperty(EditorsSkins.OptRangeControlBorderColor);
                return color;
            }
        }
        /// <summary>
        /// A RulerOpacity of 0 leaves the skin colour untouched; any other value replaces its
        /// alpha, so 128 gives the skin colour at about half transparency.
        /// </summary>
        public override Color RulerColor
        {
            get
            {
                if (IsPrinting) return base.RulerColor;
                var color = GetColorProperty(EditorsSkins.OptRangeControlRuleColor);
                int opacity = RulerOpacity;
                if (opacity == 0) return color;
                return Color.FromArgb(opacity, color);
            }
        }
        public override int RulerOpacity
        {
            get
            {
                if (IsPrinting) return base.RulerOpacity;
                return GetIntProperty(EditorsSkins.OptRangeControlRuleOpacity);
            }
        }
        public override Color BackColor
        {
            get
            {
                if (IsPrinting) return base.BackColor;
                return GetColorProperty(EditorsSkins.OptRangeControlBackColor);
            }
        }
        /// <summary>
        /// Falls back to the base colour only when the active skin has no flag element; an empty
        /// ForeColor from the element is returned unchanged, unlike GetFlagTextColor.
        /// </summary>
        public override Color FlagTextColor
        {
            get
            {
                var element = GetFlagElement();
                if (element == null) return base.FlagTextColor;
                return element.GetForeColor(ObjectState.Normal, true);
            }
        }
        /// <summary>
        /// Can yield null when the active skin has no label element; every caller below checks for
        /// that.
        /// </summary>
        public SkinElement GetFlagElement()
        {
            return EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinRangeControlLabel];
        }
        /// <summary>
        /// Both flags share one skin element and differ only in the bounds passed along.
        /// </summary>
        public SkinElementInfo GetMinRangeFlagInfo()
        {
            var element = GetFlagElement();
            if (element == null) return null;
            return new SkinElementInfo(element, MinRangeFlagBounds);
        }
        public SkinElementInfo GetMaxRangeFlagInfo()
        {
            var element = GetFlagElement();
            if (element == null) return null;
            return new SkinElementInfo(element, MaxRangeFlagBounds);
        }
        /// <summary>
        /// Prefers the owning control's own DPI scaling once its handle exists; before that, or for
        /// a look-and-feel not tied to a ControlBase, it scales by the skin's DpiScaleFactor.
        /// </summary>
        public virtual int ScaleInteger(int defaultValue)
        {
            var c = LookAndFeel as ControlUserLookAndFeel;
            if (c != null)
            {
                var cb = c.OwnerControl as ControlBase;
                if (cb != null && cb.IsHandleCreated)
                    return cb.ScaleDPI.ScaleHorizontal(defaultValue);
            }
            return ScaleUtils.ScaleHorizontal(defaultValue, CommonSkins.GetSkin(LookAndFeel).DpiScaleFactor);
        }
        /// <summary>
        /// Null means no control-specific factor is known, so callers fall back to the skin's
        /// factor.
        /// </summary>
        float? GetControlForcedScaleFactor()
        {
            var c = LookAndFeel as ControlUserLookAndFeel;
            if (c != null)
            {
                var cb = c.OwnerControl as ControlBase;
                if (cb != null && cb.IsHandleCreated)
                    return cb.ScaleDPI.ScaleFactorHorz;
            }
            return null;
        }
        /// <summary>
        /// These three indents are scaled on each read, so they follow DPI changes without being
        /// stored.
        /// </summary>
        public override int RuleTextBottomIndent { get { return ScaleInteger(base.RuleTextBottomIndent); } }
        public override int RuleTextTopIndent { get { return ScaleInteger(base.RuleTextTopIndent); } }
        public override int MinIndentBetweenTicks { get { return ScaleInteger(base.MinIndentBetweenTicks); } }

        public Orientation Orientation { get; set; }

        /// <summary>
        /// Hidden from the property grid and from code completion.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool IsPrinting { get; set; }

        /// <summary>
        /// Stays null unless one of the constructors taking an AppearanceObject was used.
        /// </summary>
        AppearanceObject PaintAppearance { get; set; }

        public bool AllowScrollBar { get; set; }

        public override int ScrollBarHeight
        {
            get
            {
                return GetRoundScaledInteger(EditorsSkins.OptRangeControlScrollAreaHeight);
            }
        }
        /// <summary>
        /// With a border element, the integer is read inside a scope that temporarily forces the
        /// element's DPI to the control's factor and restores it on dispose; without one, the
        /// skin-level property is scaled by the control factor or, failing that, the skin factor.
        /// </summary>
        public int GetRoundScaledInteger(string propertyName)
        {
            var info = GetBorderInfo();
            int val = 0;
            if(info.Element != null)
            {
                using (var chng = CYMENEX.Skins.SafeForcedSkinElementDpiChange.Create(info.Element, GetControlForcedScaleFactor(), false))
                {
                    val = info.Element.Properties.GetInteger(propertyName);
                }
            }
            else
            {
                var props = EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).Properties;
                return props.GetRoundScaledInteger(propertyName, GetControlForcedScaleFactor()??CommonSkins.GetSkin(LookAndFeel).DpiScaleFactor);
            }
            return val;
        }
        /// <summary>
        /// Reads the border element's properties when the skin has that element, otherwise the
        /// skin-level ones; a property missing from the element does not fall through to the skin.
        /// </summary>
        public int GetIntProperty(string propertyName)
        {
            var info = GetBorderInfo();
            if (info.Element != null) return info.Element.Properties.GetInteger(propertyName);
            return EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).Properties.GetInteger(propertyName);
        }
        /// <summary>
        /// The bounds start at the origin with this view's size, so they describe the whole control
        /// in local coordinates.
        /// </summary>
        public SkinElementInfo GetBorderInfo()
        {
            return new SkinElementInfo(EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinRangeControlBorder], new Rectangle(new Point(0, 0), Bounds.Size));
        }

        public SkinElementInfo GetRulerInfo()
        {
            return new SkinElementInfo(EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinRangeControlRulerHeader], RulerBounds);
        }

        /// <summary>
        /// Same lookup order as GetIntProperty, returning a colour.
        /// </summary>
        public Color GetColorProperty(string propertyName)
        {
            var info = GetBorderInfo();
            if (info.Element != null) return info.Element.Properties.GetColor(propertyName);
            return EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).Properties.GetColor(propertyName);
        }
        /// <summary>
        /// Like GetColorProperty, but looks first in the ruler header element.
        /// </summary>
        public Color GetRulerColorProperty(string propertyName)
        {
            var info = GetRulerInfo();
            if (info.Element != null) return info.Element.Properties.GetColor(propertyName);
            return EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel).Properties.GetColor(propertyName);
        }
        /// <summary>
        /// Converts every part's horizontal layout into a vertical one, one part at a time through
        /// GetRect and SetRect.
        /// </summary>
        public void RotateRects()
        {
            foreach (RangeControlParts part in Enum.GetValues(typeof(RangeControlParts)))
            {
                SetRect(part, Horizontal2VerticalCore(GetRect(part)));
            }
        }

        /// <summary>
        /// Flips every part left to right across Bounds, for right-to-left layout.
        /// </summary>
        public void MirrorRectsHorizontal()
        {
            foreach (RangeControlParts part in Enum.GetValues(typeof(RangeControlParts)))
            {
                SetRect(part, HorizontalRotateCore(GetRect(part)));
            }
        }
        /// <summary>
        /// Reflects X about Bounds.Right: with Bounds.Right 200, a rectangle at X 10 and width 30
        /// moves to X 160.
        /// </summary>
        public Rectangle HorizontalRotateCore(Rectangle rect)
        {
            return new Rectangle(Bounds.Right - rect.X - rect.Width, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Swaps the axes and reflects: with Bounds.Right 200, (10, 20, 30, 40) becomes (140, 10,
        /// 40, 30), so top-to-bottom becomes right-to-left.
        /// </summary>
        public Rectangle Horizontal2VerticalCore(Rectangle rect)
        {
            return new Rectangle(Bounds.Right - rect.Y - rect.Height, rect.X, rect.Height, rect.Width);
        }

        /// <summary>
        /// With a scroll bar the ruler sits directly above ScrollBarAreaBounds, so that area must
        /// already be computed; otherwise it sits at the bottom of bounds.
        /// </summary>
        public Rectangle GetRulerBounds(Rectangle bounds, AppearanceObject PaintAppearance, bool isCustomRuler, bool allowScrollBar)
        {
            int h = CalcRulerHeight(PaintAppearance, isCustomRuler);
            if (allowScrollBar)
                return new Rectangle(bounds.X, ScrollBarAreaBounds.Y - h, bounds.Width, h);
            else return new Rectangle(bounds.X, bounds.Bottom - h, bounds.Width, h);
        }
        /// <summary>
        /// A default ruler is one line of text plus the top and bottom indents, measured through
        /// Cache, which must therefore be set; a custom ruler uses CustomRulerHeight.
        /// </summary>
        protected virtual int CalcRulerHeight(AppearanceObject PaintAppearance, bool isCustomRuler)
        {
            if (!isCustomRuler)
                return PaintAppearance.CalcDefaultTextSize(Cache).Height + RuleTextBottomIndent + RuleTextTopIndent;
            else return CustomRulerHeight;
        }
        public Padding ContentPadding { get; set; }
        /// <summary>
        /// Takes the area from the top of bounds down to the ruler, so RulerBounds must be computed
        /// first, then removes the content padding: bounds (0, 0, 300, 100), ruler at Y 80 and
        /// padding 5 on every side give (5, 5, 290, 70).
        /// </summary>
        public override Rectangle CalcScrollBounds(Rectangle bounds)
        {
            Rectangle r = new Rectangle(bounds.X, bounds.Y, bounds.Width, RulerBounds.Y - bounds.Y);
            r.X += ContentPadding.Left;
            r.Y += ContentPadding.Top;
            r.Width -= ContentPadding.Horizontal;
            r.Height -= ContentPadding.Vertical;
            return r;
        }
        /// <summary>
        /// The overloads without a touch scale use a scale of 1 and widen the flag by 10 pixels;
        /// those with a touch scale add nothing.
        /// </summary>
        public Rectangle CalcMinRangeFlagBounds(GraphicsCache g, string text, AppearanceObject paintAppearance)
        {
            return CalcMinRangeFlagBounds(g, text, paintAppearance, 1f, 10);
        }
        public Rectangle CalcMinRangeFlagBounds(GraphicsCache g, string text, AppearanceObject paintAppearance, float touchScale)
        {
            return CalcMinRangeFlagBounds(g, text, paintAppearance, touchScale, 0);
        }

        public Rectangle CalcMaxRangeFlagBounds(GraphicsCache g, string text, AppearanceObject paintAppearance)
        {
            return CalcMaxRangeFlagBounds(g, text, paintAppearance, 1f, 10);
        }
        public Rectangle CalcMaxRangeFlagBounds(GraphicsCache g, string text, AppearanceObject paintAppearance, float touchScale)
        {
            return CalcMaxRangeFlagBounds(g, text, paintAppearance, touchScale, 0);
        }
        public AppearanceObject FlagAppearance { get; set; }

        /// <summary>
        /// Reads the previous MinFlagTextBounds width before overwriting it, so the flag never
        /// narrows while those bounds persist. The flag is placed to the left of its area's right
        /// edge when it stays past Bounds.X, otherwise it flips to start at that edge.
        /// </summary>
        protected internal Rectangle CalcMinRangeFlagBounds(GraphicsCache g, string text, AppearanceObject paintAppearance, float touchScale, int offset)
        {
            Size textSize = CalcTextSize(g, text, paintAppearance);
            textSize.Width = Math.Max(MinFlagTextBounds.Width, textSize.Width);
            Size flagSize = CalcFlagSize(g, textSize, touchScale, offset);
            Rectangle flagRect = Rectangle.Empty;
            Rectangle flagArea = CalcMinRangeFlagArea(flagSize);
            if (flagArea.Right - flagSize.Width > Bounds.X)
                flagRect = new Rectangle(flagArea.Right - flagSize.Width, flagArea.Y, flagSize.Width, flagSize.Height);
            else
                flagRect = new Rectangle(flagArea.Right, flagArea.Y, flagSize.Width, flagSize.Height);
            MinFlagTextBounds = CalcFlagTextBounds(textSize, flagRect);
            return flagRect;
        }

        /// <summary>
        /// Mirror of the minimum case: the flag extends right from its area's X unless its right
        /// edge would reach Bounds.Width, then it extends left from there.
        /// </summary>
        protected Rectangle CalcMaxRangeFlagBounds(GraphicsCache g, string text, AppearanceObject paintAppearance, float touchScale, int offset)
        {
            Size textSize = CalcTextSize(g, text, paintAppearance);
            textSize.Width = Math.Max(MaxFlagTextBounds.Width, textSize.Width);
            Size flagSize = CalcFlagSize(g, textSize, touchScale, offset);
            Rectangle flagRect = Rectangle.Empty;
            Rectangle flagArea = CalcMaxRangeFlagArea(flagSize);
            if (flagArea.X + flagSize.Width < Bounds.Width)
                flagRect = new Rectangle(flagArea.X, flagArea.Y, flagSize.Width, flagSize.Height);
            else
                flagRect = new Rectangle(flagArea.X - flagSize.Width, flagArea.Y, flagSize.Width, flagSize.Height);
            MaxFlagTextBounds = CalcFlagTextBounds(textSize, flagRect);
            return flagRect;
        }
        /// <summary>
        /// Scales the text size by the touch factor through Convert.ToInt16, which rounds to the
        /// nearest value and throws for results beyond the 16-bit range. When a flag skin element
        /// exists the size grows by that element's margins, then the extra offset is added to the
        /// width.
        /// </summary>
        Size CalcFlagSize(GraphicsCache g, Size textSize, float touchScale, int offset)
        {
            Size flagSize = new Size((int)Convert.ToInt16(textSize.Width * touchScale), (int)Convert.ToInt16(textSize.Height * touchScale));
            SkinElementInfo flagInfo = GetMinRangeFlagInfo();
            if (flagInfo != null)
                flagSize = ObjectPainter.CalcBoundsByClientRectangle(g, SkinElementPainter.Default, flagInfo, new Rectangle(Point.Empty, flagSize)).Size;
            flagSize.Width += offset;
            return flagSize;
        }
        /// <summary>
        /// Sizes are cached by text alone, so once a string is measured later calls get that size
        /// whatever appearance they pass; a null text throws from the dictionary lookup.
        /// </summary>
        public virtual Size CalcTextSize(GraphicsCache cache, string text, AppearanceObject PaintAppearance)
        {
            if (TextSizeCache.ContainsKey(text)) return TextSizeCache[text];
            Size size = PaintAppearance.CalcTextSize(cache, text, 0).ToSize();
            TextSizeCache.Add(text, size);
            return size;
        }
        /// <summary>
        /// Converts a span of the normalized range into pixels along the active axis, truncating:
        /// 0.25 across a 400 pixel width at scale factor 2 gives 200.
        /// </summary>
        public override int Delta2Pixel(double value)
        {
            if (Orientation == Orientation.Horizontal)
                return (int)(value * ScrollBounds.Width * VisibleRangeScaleFactor);
            return (int)(value * ScrollBounds.Height * VisibleRangeScaleFactor);
        }

        /// <summary>
        /// Inverse of Delta2Pixel, so 200 pixels at width 400 and factor 2 gives 0.25.
        /// </summary>
        public override double Pixel2Delta(int pixel)
        {
            if (Orientation == Orientation.Horizontal)
                return pixel / VisibleRangeScaleFactor / ScrollBounds.Width;
            return pixel / VisibleRangeScaleFactor / ScrollBounds.Height;
        }
        /// <summary>
        /// Measures from the visible start and rounds by adding 0.5 before truncating. With start
        /// 0.2, value 0.45, width 400 and factor 2 the offset is 200.5, giving X plus 200;
        /// right-to-left subtracts 199 from Right instead. The vertical axis ignores right-to-left.
        /// </summary>
        public override int Value2Pixel(double value)
        {
            if (Orientation == Orientation.Horizontal)
            {
                if (IsRightToLeft)
                    return ScrollBounds.Right - (int)((value - VisibleRangeStartPosition) * ScrollBounds.Width * VisibleRangeScaleFactor - 0.5);
                return ScrollBounds.X + (int)((value - VisibleRangeStartPosition) * ScrollBounds.Width * VisibleRangeScaleFactor + 0.5);
            }
            return ScrollBounds.Y + (int)((value - VisibleRangeStartPosition) * ScrollBounds.Height * VisibleRangeScaleFactor + 0.5);
        }

        protected override int LineWidth { get { return ScaleInteger(base.LineWidth); } }

        /// <summary>
        /// Uses the flag element's normal-state fore colour and falls back to the base colour when
        /// there is no element or it has no colour.
        /// </summary>
        protected override Color GetFlagTextColor()
        {
            Color result = Color.Empty;
            var element = GetFlagElement();
            if (element != null)
                result = element.GetForeColor(ObjectState.Normal, true);
            if (result.IsEmpty)
                result = base.GetFlagTextColor();
            return result;
        }

        /// <summary>
        /// Without a skin element the flag is drawn by hand: a line across the range at position
        /// and a filled rectangle in BorderColor.
        /// </summary>
        protected virtual void DrawFlag(GraphicsInfoArgs info, SkinElementInfo elementInfo, Rectangle bounds, string text, int position, AppearanceObject paintAppearance, Rectangle textBounds)
        {
            if (elementInfo != null)
                ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, elementInfo);
            else
            {
                info.Cache.DrawLine(new Point(position, RangeBounds.Y), new Point(position, RangeBounds.Bottom), BorderColor, LineWidth);
                info.Cache.FillRectangle(BorderColor, bounds);
            }
            Brush flagTextColor = info.Cache.GetSolidBrush(GetFlagTextColor());
            // Printing writes plain text at the text bounds' location without the appearance's
            // formatting.
            if (IsPrinting)
                info.Graphics.DrawString(text, paintAppearance.Font, flagTextColor, textBounds.Location);
            else
            {
                Rectangle clipRect = bounds;
                if (Orientation == Orientation.Horizontal)
                {
                    clipRect.X += 2;
                    paintAppearance.DrawString(info.Cache, text, textBounds, flagTextColor);
                }
                else
                {
                    clipRect.Y += 2;
                    // Vertical text is rotated 90 degrees, or 270 in right-to-left layout, so it
                    // reads along the axis.
                    int angle = IsRightToLeft ? 270 : 90;
                    paintAppearance.DrawVString(info.Cache, text, paintAppearance.Font, flagTextColor, textBounds, paintAppearance.GetStringFormat(), angle);
                }
            }
        }
        /// <summary>
        /// Relies on MinRangeFlagBounds, MaxRangeFlagBounds and their text bounds from the Calc
        /// methods above, so those run first. A value that is not convertible skips its flag, and
        /// discrete clients format the two ends separately.
        /// </summary>
        public virtual void DrawFlags(GraphicsInfoArgs info, IRangeControlClient client, AppearanceObject paintAppearance, object minValue, object maxValue)
        {
            if (IsConvertibleValue(minValue))
            {
                double valueMin = Convert.ToDouble(minValue);
                var discreteClient = client as IRangeControlDiscreteClient;
                string flag_min = discreteClient != null ? discreteClient.MinValueToString(valueMin) : client.ValueToString(valueMin);
                DrawFlag(info, GetMinRangeFlagInfo(), MinRangeFlagBounds, flag_min, LeftOutOfRangeBounds.Right, paintAppearance, MinFlagTextBounds);
            }
            if (IsConvertibleValue(maxValue))
            {
                double valueMax = Convert.ToDouble(maxValue);
                var discreteClient = client as IRangeControlDiscreteClient;
                string flag_max = discreteClient != null ? discreteClient.MaxValueToString(valueMax) : client.ValueToString(valueMax);
                DrawFlag(info, GetMaxRangeFlagInfo(), MaxRangeFlagBounds, flag_max, RightOutOfRangeBounds.X, paintAppearance, MaxFlagTextBounds);
            }
        }
        public virtual void DrawSelection(IRangeControlClient client, RangeControlPaintEventArgs args)
        {
            client.DrawSelection(args);
        }
        /// <summary>
        /// When printing the ruler background is filled first, because screen painting does not
        /// supply it here. A null client, or one that draws its own ruler and returns true, ends
        /// the method after that.
        /// </summary>
        public virtual void DrawRuler(GraphicsInfoArgs info, AppearanceObject paintAppearance, IRangeControlClient client, RangeControlPaintEventArgs args, List<object> ruler)
        {
            if (IsPrinting) info.Cache.FillRectangle(BackColor, RulerBounds);
            if (client == null || client.DrawRuler(args)) return;
            if (!IsPrinting)
            {
                // In vertical layout the separator goes on the ruler's scroll-facing side: the
                // left edge with the top colour in right-to-left, otherwise the right edge with
                // the bottom colour.
                if (Orientation == Orientation.Vertical)
                {
                    if (IsRightToLeft)
                        info.Cache.DrawLine(new Point(RulerBounds.X, ClientRect.Y), new Point(RulerBounds.X, ClientRect.Bottom),
                            RulerTopLineColor, LineWidth);
                    else info.Cache.DrawLine(new Point(RulerBounds.Right, ClientRect.Y), new Point(RulerBounds.Right, ClientRect.Bottom),
                        RulerBottomLineColor, LineWidth);
                }
                else
                    info.Cache.DrawLine(new Point(ClientRect.X, RulerBounds.Y), new Point(ClientRect.Right, RulerBounds.Y),
                        RulerTopLineColor, LineWidth);
            }
            // The visible index range is widened by two ticks on each side so labels crossing the
            // edges are still drawn, then clamped to zero and the rule count.
            int firstVisibleIndex = Math.Max(0, GetRulerFirstVisibleValueIndex(info, client, ruler) - 2);
            int lastVisibleIndex = Math.Min(GetRulesCount(client, ruler), GetRulerLastVisibleValueIndex(info, client, ruler) + 2);
            Rectangle PrevTextRect = new Rectangle();
            double delta = client.NormalizedRulerDelta;
            int step = 1;
            // When neighbouring ticks would be closer than MinIndentBetweenTicks, whole ticks are
            // skipped: delta 0.01 on 400 pixels at factor 1 is 4 pixels, so with a minimum of 20
            // the step becomes 5.
            if (Delta2Pixel(delta) < MinIndentBetweenTicks)
            {
                step = (int)(Pixel2Delta(MinIndentBetweenTicks) / delta);
                if (step < 1) step = 1;
            }
            // An explicit ruler list also caps the loop at its length.
            if (ruler != null) lastVisibleIndex = Math.Min(ruler.Count, lastVisibleIndex);
            for (int i = firstVisibleIndex; i < lastVisibleIndex; i += step)
            {
                double normalizedPos = 0;
                // Without a list, tick i sits at i times the normalized delta; with one, the
                // client normalizes the stored value.
                if (ruler == null)
                    normalizedPos = client.NormalizedRulerDelta * i;
                else normalizedPos = client.GetNormalizedValue(ruler[i]);
                int xCoor = Value2Pixel(normalizedPos);
                if (Orientation == Orientation.Horizontal)
                    info.Cache.DrawLine(new Point(xCoor, ScrollBounds.Y), new Point(xCoor, ScrollBounds.Bottom - 1), RulerColor, LineWidth);
                else info.Cache.DrawLine(new Point(ScrollBounds.X, xCoor), new Point(ScrollBounds.Right - 1, xCoor), RulerColor, LineWidth);
                string label = client.RulerToString(i);
                Rectangle TextRect = CalcLabelRect(info, i, label, xCoor, normalizedPos, paintAppearance, client, ruler);
                // A label is drawn only if, grown by 10 pixels on every side, it misses the last
                // drawn label; skipped labels leave PrevTextRect unchanged, so spacing is checked
                // against what was actually painted.
                Rectangle TestTextRect = TextRect;
                TestTextRect.Inflate(10, 10);
                if (!PrevTextRect.IntersectsWith(TestTextRect))
                {
                    if (!IsPrinting)
                    {
                        if (Orientation == Orientation.Horizontal)
                            paintAppearance.DrawString(info.Cache, label, TextRect, LabelColor, paintAppearance.GetStringFormatInfo());
                        else paintAppearance.DrawVString(info.Cache, label, paintAppearance.Font,
                            info.Cache.GetSolidBrush(LabelColor), TextRect, paintAppearance.GetStringFormat(),
                            IsRightToLeft ? 270 : 90);
                    }
                    else paintAppearance.DrawString(info.Cache, label, TextRect, info.Cache.GetSolidBrush(LabelColor));
                    PrevTextRect = TextRect;
                }
            }
        }

        /// <summary>
        /// Horizontal labels are centred under their tick and then pushed inward when half their
        /// width exceeds the distance to either end of the full range: width 60 and a tick 10
        /// pixels from the start shift it by 22 pixels.
        /// </summary>
        protected virtual Rectangle CalcLabelRect(GraphicsInfoArgs info, int ruleIndex, string labelText, int xCoor, double pos, AppearanceObject paintAppearance, IRangeControlClient client, List<object> ruler)
        {
            Rectangle TextRect = Rectangle.Empty;
            if (Orientation == Orientation.Horizontal)
            {
                TextRect = new Rectangle(new Point(xCoor, RulerBounds.Y + RuleTextTopIndent), CalcTextSize(info.Cache, labelText, paintAppearance));

                TextRect.X -= TextRect.Width / 2;
                int pixelRange = Delta2Pixel(pos);
                int wwd2 = TextRect.Width / 2;
                int sign = IsRightToLeft ? -1 : 1;
                if (wwd2 > pixelRange)
                    TextRect.Offset(sign * (wwd2 - pixelRange + 2), 0);

                // Reuses pixelRange as the distance from the tick to the end of the range.
                pixelRange = Delta2Pixel(1) - pixelRange;
                if (wwd2 > pixelRange)
                    TextRect.Offset(sign * (pixelRange - wwd2 - 2), 0);
            }
            else
            {
                    Size size = CalcTextSize(info.Cache, labelText, paintAppearance);
                    // Width and height are swapped because vertical labels are drawn rotated.
                    TextRect = new Rectangle(new Point(RulerBounds.X + RuleTextTopIndent, xCoor), new Size(size.Height, size.Width));

                // Inner labels are centred on their tick, the last one sits fully above it with 3
                // pixels of space, and the first starts 3 pixels below it.
                if (ruleIndex > 0 && ruleIndex < GetRulesCount(client, ruler) - 1)
                    TextRect.Y -= TextRect.Height / 2;
                else if(ruleIndex == GetRulesCount(client, ruler) - 1)
                    TextRect.Y -= TextRect.Height + 3;
                else TextRect.Y +=3;
            }
            return TextRect;
        }
        /// <summary>
        /// Both visible-index helpers use the index just before the given value, one for the
        /// visible start and one for the visible end.
        /// </summary>
        protected int GetRulerFirstVisibleValueIndex(GraphicsInfoArgs info, IRangeControlClient client, List<object> ruler)
        {
            return GetRulerIndexBeforeValue(VisibleRangeStartPosition, client, ruler);
        }
        protected int GetRulerLastVisibleValueIndex(GraphicsInfoArgs info, IRangeControlClient client, List<object> ruler)
        {
            return GetRulerIndexBeforeValue(VisibleRangeStartPosition + VisibleRangeWidth, client, ruler);
        }
    }
    #endregion //RangeControlViewInfoCalc

}
