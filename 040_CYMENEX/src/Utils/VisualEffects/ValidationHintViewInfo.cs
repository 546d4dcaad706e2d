/*
 * Lays out, hit-tests and colors a validation hint drawn beside a target control by the adorner
 * system. CalcBounds first records the target rectangle and whether text width must be capped. It
 * then asks for the minimum hint size and grows the control rectangle by that size on the chosen
 * side. CalcMinSizeCore measures icon and text plus padding, and beforehand derives the capped
 * text width from TargetBounds and ClipBounds, so it depends on the values CalcBounds has just
 * stored. CalcContent then places the hint box inside the final bounds, with the icon at one end
 * and the text at the other. The Invalid tri-state selects the property set, the appearance name
 * and the skin color used throughout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.VisualEffects
{
    public class ValidationHintViewInfo : AdornerElementViewInfo
    {
        /// <summary>
        /// Alpha out of 255 applied to the state color to get the translucent default background.
        /// </summary>
        private const int backGroundOpacity = 40;
        /// <summary>
        /// Set on every CalcBounds call from the text options and hint location; while true,
        /// AvailableTextWidth reports availableTextWidthCore instead of the base value.
        /// </summary>
        private bool useAvailableWidthForText;
        /// <summary>
        /// Pixels left for text once padding, icon and gap are taken out; clamped so it is never
        /// negative, and zero means there is no room at all.
        /// </summary>
        private int availableTextWidthCore;

        public ValidationHintViewInfo(ValidationHint validation) : base(validation)
        {
        }

        /// <summary>
        /// Clears all four rectangles so stale geometry does not survive; CalcContent can return
        /// early and leave them empty.
        /// </summary>
        protected override void ResetCore()
        {
            base.ResetCore();
            TargetBounds = Rectangle.Empty;
            HintBounds = Rectangle.Empty;
            IconBounds = Rectangle.Empty;
            TextBounds = Rectangle.Empty;
        }

        public Rectangle HintBounds { get; protected set; }
        
        public Rectangle TargetBounds { get; protected set; }
        
        public Rectangle TextBounds { get; protected set; }
        
        public Rectangle IconBounds { get; protected set; }
        
        public DefaultBoolean Invalid { get { return ValidationHint.Invalid; } }
        
        protected internal ValidationHint ValidationHint { get { return Element as ValidationHint; } }

        protected override int AvailableTextWidth
        {
            get
            {
                if (!useAvailableWidthForText)
                    return base.AvailableTextWidth;

                return availableTextWidthCore;
            }
        }

        /// <summary>
        /// True only when the width cap is active and it left zero pixels; CalcTextBounds then
        /// drops the text rectangle entirely.
        /// </summary>
        protected bool TextIsClipped
        {
            get
            {
                return useAvailableWidthForText && availableTextWidthCore == 0;
            }
        }

        /// <summary>
        /// Maps the tri-state: True gives InvalidState, False gives ValidState, and any other value
        /// falls through to IndeterminateState. Expects Element.Properties to be
        /// ValidationHintDefaultProperties.
        /// </summary>
        public virtual ValidationHintBaseDefaultProperties GetProperties()
        {
            var properties = Element.Properties as ValidationHintDefaultProperties;
            switch (Invalid)
            {
                case DefaultBoolean.True:
                    return properties.InvalidState;
                case DefaultBoolean.False:
                    return properties.ValidState;
            }

            return properties.IndeterminateState;
        }

        /// <summary>
        /// Returns an Image or an Icon as object, trying sources in a fixed order: configured image
        /// options, a set IconType, the parent's SVG, an image URI, an explicit icon, a non-None
        /// icon type, and finally the default, which is null. The first source present wins, so a
        /// configured image hides every later setting.
        /// </summary>
        public virtual object GetIcon(ValidationHintBaseDefaultProperties properties)
        {
            if (!properties.CanShowIcon)
                return null;

            if(properties.ImageOptions.HasImage)
            {
                // The image is forced to the manager's horizontal DPI scale before it is fetched,
                // so it matches the adorner's scaling.
                properties.ImageOptions.ForcedScaleFactor = ((AdornerUIManager)Element.managerCore).ScaleDpi.ScaleFactorHorz;
                return properties.ImageOptions.GetImage(GetSvgPalette());
            }

            if(properties.IconType != null)
                return GetSystemIcon(properties.ActualIconType);

            var properties2 = properties.ParentHintProperties;
            if(properties2?.SvgImage != null)
            {
                var size = properties2.SvgImageSize;
                // Without an explicit size the SVG's own size is used, truncated to whole pixels,
                // for example 16.7 becomes 16, before ScaleSize applies DPI.
                if(size.IsEmpty)
                {
                    size.Width = (int)properties2.SvgImage.Width;
                    size.Height = (int)properties2.SvgImage.Height;
                }

                return properties2.SvgImage.Render(ScaleSize(size), GetSvgPalette(), DefaultBoolean.Default, DefaultBoolean.Default);
            }

            if (!string.IsNullOrEmpty(properties.ActualImageUri))
                return GetImageUri(properties.ActualImageUri);

            if (properties.ActualIcon != null)
                return properties.ActualIcon;

            if (properties.ActualIconType != ValidationHintIconType.None)
                return GetSystemIcon(properties.ActualIconType);

            return GetDefaultIcon();
        }

        private ISvgPaletteProvider GetSvgPalette()
        {
            return SvgPaletteHelper.GetSvgPalette((ISkinProvider)WindowsFormsSettings.DefaultLookAndFeel, ObjectState.Normal);
        }

        /// <summary>
        /// Yields null, so GetIconSize returns Size.Empty and no icon space is reserved.
        /// </summary>
        protected Image GetDefaultIcon()
        {
            return null;
        }

        /// <summary>
        /// Works only when the element implements IDxImageUriProvider. It writes the URI into the
        /// provider's ImageUri object before loading, so that object keeps the last URI requested.
        /// </summary>
        protected Image GetImageUri(string uri)
        {
            var service = Element as IDxImageUriProvider;
            if (service == null)
                return null;
            service.ImageUri.Uri = uri;
            return service.ImageUri.GetImage();
        }

        protected Icon GetSystemIcon(ValidationHintIconType type)
        {
            return SystemIconsHelper.GetSmallIcon(GetIconId(type));
        }

        /// <summary>
        /// Placement needs HintBounds first, because the icon and text rectangles are both arranged
        /// inside it. When the hint is hidden or has no size, all three stay as ResetCore left
        /// them.
        /// </summary>
        protected override void CalcContent(GraphicsCache cache, Rectangle bounds)
        {
            var properties = GetProperties();
            if (!properties.CanShowHint)
                return;

            var hintMinSize = CalcMinSize(cache);
            if (hintMinSize.Height <= 0 || hintMinSize.Width <= 0)
                return;

            HintBounds = CalcHintBounds(bounds, hintMinSize, properties);
            IconBounds = CalcIconBounds(cache, properties);
            TextBounds = CalcTextBounds(cache, properties);
        }

        /// <summary>
        /// Converts location and alignment into a ContentAlignment. Near and Far move the hint to
        /// the start or end corner of that side, otherwise it is centered; for example Bottom with
        /// Near gives BottomLeft. Default acts as Right, or as Left under right-to-left, while
        /// explicit Left and Right ignore direction.
        /// </summary>
        protected virtual Rectangle CalcHintBounds(Rectangle bounds, Size minSize, ValidationHintBaseDefaultProperties properties)
        {
            var hintLocation = properties.ActualHintLocation;
            var hintAlignment = properties.ActualHintAlignment;
            var alignment = System.Drawing.ContentAlignment.MiddleRight;
            switch (hintLocation)
            {
                case ValidationHintLocation.Bottom:
                    alignment = System.Drawing.ContentAlignment.BottomCenter;
                    if (hintAlignment == ValidationHintAlignment.Near)
                        alignment = System.Drawing.ContentAlignment.BottomLeft;
                    if (hintAlignment == ValidationHintAlignment.Far)
                        alignment = System.Drawing.ContentAlignment.BottomRight;
                    break;
                case ValidationHintLocation.Left:
                    alignment = System.Drawing.ContentAlignment.MiddleLeft;
                    if (hintAlignment == ValidationHintAlignment.Near)
                        alignment = System.Drawing.ContentAlignment.TopLeft;
                    if (hintAlignment == ValidationHintAlignment.Far)
                        alignment = System.Drawing.ContentAlignment.BottomLeft;
                    break;
                case ValidationHintLocation.Top:
                    alignment = System.Drawing.ContentAlignment.TopCenter;
                    if (hintAlignment == ValidationHintAlignment.Near)
                        alignment = System.Drawing.ContentAlignment.TopLeft;
                    if (hintAlignment == ValidationHintAlignment.Far)
                        alignment = System.Drawing.ContentAlignment.TopRight;
                    break;
                case ValidationHintLocation.Right:
                    alignment = System.Drawing.ContentAlignment.MiddleRight;
                    if (hintAlignment == ValidationHintAlignment.Near)
                        alignment = System.Drawing.ContentAlignment.TopRight;
                    if (hintAlignment == ValidationHintAlignment.Far)
                        alignment = System.Drawing.ContentAlignment.BottomRight;
                    break;
                case ValidationHintLocation.Default:
                    if (IsRightToLeft)
                        alignment = System.Drawing.ContentAlignment.MiddleLeft;
                    if (hintAlignment == ValidationHintAlignment.Near)
                        alignment = IsRightToLeft ? System.Drawing.ContentAlignment.TopLeft : System.Drawing.ContentAlignment.TopRight;
                    if (hintAlignment == ValidationHintAlignment.Far)
                        alignment = IsRightToLeft ? System.Drawing.ContentAlignment.BottomLeft : System.Drawing.ContentAlignment.BottomRight;
                    break;
            }
            return PlacementHelper.Arrange(minSize, bounds, alignment);
        }

        /// <summary>
        /// Puts the icon at the leading edge, left in left-to-right and right in right-to-left,
        /// then moves it inward by the padding on that side; for example an arranged X of 100 with
        /// a left padding of 4 becomes 104.
        /// </summary>
        protected virtual Rectangle CalcIconBounds(GraphicsCache cache, ValidationHintBaseDefaultProperties properties)
        {
            var iconSize = GetIconSize(cache, properties);
            if (iconSize.IsEmpty)
                return Rectangle.Empty;

            var alignment = IsRightToLeft ? System.Drawing.ContentAlignment.MiddleRight : System.Drawing.ContentAlignment.MiddleLeft;
            var result = PlacementHelper.Arrange(iconSize, HintBounds, alignment);
            var hintPadding = properties.ActualHintPadding;
            result.X += IsRightToLeft ? -hintPadding.Right : hintPadding.Left;
            return result;
        }

        /// <summary>
        /// Puts the text at the trailing edge, opposite the icon, moved inward by padding. The gap
        /// between icon and text comes from the icon-to-text distance already counted in the
        /// minimum width.
        /// </summary>
        protected virtual Rectangle CalcTextBounds(GraphicsCache cache, ValidationHintBaseDefaultProperties properties)
        {
            var text = properties.ActualText;
            if (TextIsClipped || string.IsNullOrEmpty(text))
                return Rectangle.Empty;

            var textSize = GetTextSize(cache, text, properties.CanHtmlDrawText);
            var alignment = IsRightToLeft ? System.Drawing.ContentAlignment.MiddleLeft : System.Drawing.ContentAlignment.MiddleRight;
            var result = PlacementHelper.Arrange(textSize, HintBounds, alignment);
            var hintPadding = properties.ActualHintPadding;
            result.X += IsRightToLeft ? hintPadding.Left : -hintPadding.Right;
            return result;
        }

        /// <summary>
        /// Both the target rectangle and the hint rectangle count as regions of this element.
        /// </summary>
        protected override IEnumerable<Rectangle> GetRegions()
        {
            return new[] { TargetBounds, HintBounds };
        }

        /// <summary>
        /// Returns the control rectangle grown to include the hint on its side, or the unchanged
        /// rectangle when the hint has no size. Explicit Right and any unlisted location fall
        /// through to CalcRightBounds.
        /// </summary>
        protected override Rectangle CalcBounds(GraphicsCache cache, Rectangle controlBounds)
        {
            var properties = GetProperties();
            // Has to be set before CalcMinSize, because UpdateAvailableTextWidth checks this flag
            // while measuring.
            useAvailableWidthForText = UseAvailableWidthForText(properties);

            // Stored before measuring, since the available text width is taken from this
            // rectangle's width or edges.
            TargetBounds = controlBounds;
            Size minSize = CalcMinSize(cache);
            if (minSize.Height <= 0 || minSize.Width <= 0)
                return controlBounds;

            switch (properties.ActualHintLocation)
            {
                case ValidationHintLocation.Bottom:
                    return CalcBottomBounds(cache.Graphics, controlBounds, minSize, properties.ActualBorderToHintDistance);
                case ValidationHintLocation.Top:
                    return CalcTopBounds(cache.Graphics, controlBounds, minSize, properties.ActualBorderToHintDistance);
                case ValidationHintLocation.Left:
                    return CalcLeftBounds(cache.Graphics, controlBounds, minSize, properties.ActualBorderToHintDistance);
                case ValidationHintLocation.Default:
                    if (IsRightToLeft)
                        return CalcLeftBounds(cache.Graphics, controlBounds, minSize, properties.ActualBorderToHintDistance);
                    return CalcRightBounds(cache.Graphics, controlBounds, minSize, properties.ActualBorderToHintDistance);
            }
            return CalcRightBounds(cache.Graphics, controlBounds, minSize, properties.ActualBorderToHintDistance);
        }

        /// <summary>
        /// Capping applies only when trimming or NoWrap is on. For Top and Bottom it always
        /// applies; for the sides it applies only when a clip rectangle exists, so
        /// UpdateAvailableTextWidth reads ClipBounds.Value only when a clip is present.
        /// </summary>
        bool UseAvailableWidthForText(ValidationHintBaseDefaultProperties properties)
        {
            var hintLocation = properties.ActualHintLocation;
            if ((CheckTrimmingEnabled() || CheckWordWrapEnabled()))
                return IsVerticalHintLocation(hintLocation) || ClipBounds.HasValue;

            return false;
        }

        /// <summary>
        /// Any trimming mode other than Default and None counts as enabled.
        /// </summary>
        private bool CheckTrimmingEnabled()
        {
            return PaintAppearance.TextOptions.Trimming != Trimming.Default && PaintAppearance.TextOptions.Trimming != Trimming.None;
        }

        private bool CheckWordWrapEnabled()
        {
            return PaintAppearance.TextOptions.WordWrap == WordWrap.NoWrap;
        }

        protected virtual Rectangle CalcBottomBounds(Graphics g, Rectangle minBounds, Size minSize, int borderToContext)
        {
            return CalcVerticalBounds(g, minBounds, minSize, borderToContext);
        }

        /// <summary>
        /// Grows the rectangle downward like Bottom, then shifts it up by the same amount so the
        /// extra space lies above the control. For example Y 50 and height 20, with hint height 16
        /// and distance 4, give height 40 and Y 30.
        /// </summary>
        protected virtual Rectangle CalcTopBounds(Graphics g, Rectangle minBounds, Size minSize, int borderToContext)
        {
            minBounds = CalcVerticalBounds(g, minBounds, minSize, borderToContext);
            if (minSize.Height != 0)
                minBounds.Y -= (minSize.Height + borderToContext);
            return minBounds;
        }

        /// <summary>
        /// Grows the width like Right, then shifts X left by hint width plus distance so the extra
        /// space lies left of the control.
        /// </summary>
        protected virtual Rectangle CalcLeftBounds(Graphics g, Rectangle minBounds, Size minSize, int borderToContext)
        {
            minBounds = CalcHorizontalBounds(g, minBounds, minSize, borderToContext);
            if (minSize.Width != 0)
                minBounds.X -= (minSize.Width + borderToContext);
            return minBounds;
        }

        protected virtual Rectangle CalcRightBounds(Graphics g, Rectangle minBounds, Size minSize, int borderToContext)
        {
            return CalcHorizontalBounds(g, minBounds, minSize, borderToContext);
        }

        /// <summary>
        /// Width is text plus icon plus horizontal padding, and the icon-to-text gap is added only
        /// when both are present; height is the taller of the two plus vertical padding. For
        /// example text 80x14, icon 16x16, padding 4 on every side and gap 3 give 107x24. With no
        /// text and no icon the result is empty.
        /// </summary>
        protected override Size CalcMinSizeCore(GraphicsCache cache, AdornerElementPainter painter)
        {
            var properties = GetProperties();
            if (!properties.CanShowHint)
                return Size.Empty;

            var iconSize = GetIconSize(cache, properties);
            // Runs before the text is measured, so the width cap based on this icon size is
            // current when GetTextSize runs.
            UpdateAvailableTextWidth(properties, iconSize);

            var textSize = GetTextSize(cache, properties.ActualText, properties.CanHtmlDrawText);
            int width = textSize.Width + iconSize.Width;
            int height = Math.Max(textSize.Height, iconSize.Height);
            if (width == 0 || height == 0)
                return Size.Empty;

            width += properties.ActualHintPadding.Horizontal;
            if (!textSize.IsEmpty && !iconSize.IsEmpty)
                width += properties.ActualIconToTextDistance;

            height += properties.ActualHintPadding.Vertical;
            return new Size(width, height);
        }

        /// <summary>
        /// Side locations take the distance from the target edge to the clip edge, minus the border
        /// distance; Top and Bottom take the target width. Padding is then removed, and icon width
        /// plus gap when there is an icon. For example clip right 500, target right 400 and
        /// distance 4 give 96, padding 8 leaves 88, and a 16 pixel icon with gap 3 leaves 69.
        /// </summary>
        private void UpdateAvailableTextWidth(ValidationHintBaseDefaultProperties properties, Size iconSize)
        {
            if (!useAvailableWidthForText)
                return;

            var horizontal = 0;
            var location = properties.ActualHintLocation;
            if (IsVerticalHintLocation(location))
                horizontal = TargetBounds.Width;
            else
            {
                var clipBounds = ClipBounds.Value;
                // Left, or Default under right-to-left, measures the space to the left of the
                // target; every other side location measures the space to its right.
                horizontal = location == ValidationHintLocation.Left || (location == ValidationHintLocation.Default && IsRightToLeft) ? TargetBounds.Left - clipBounds.X : clipBounds.Right - TargetBounds.Right;
                horizontal -= properties.ActualBorderToHintDistance;
            }

            availableTextWidthCore = horizontal - properties.ActualHintPadding.Horizontal;
            if (!iconSize.IsEmpty)
                availableTextWidthCore -= properties.ActualIconToTextDistance + iconSize.Width;

            availableTextWidthCore = Math.Max(0, availableTextWidthCore);
        }

        bool IsVerticalHintLocation(ValidationHintLocation hintLocation)
        {
            return hintLocation == ValidationHintLocation.Top || hintLocation == ValidationHintLocation.Bottom;
        }

        /// <summary>
        /// Uses the resolved icon's own pixel size; a null result or any type other than Image or
        /// Icon reserves no space.
        /// </summary>
        protected virtual Size GetIconSize(GraphicsCache cache, ValidationHintBaseDefaultProperties properties)
        {
            if (!properties.CanShowIcon)
                return Size.Empty;

            var icon = GetIcon(properties);
            if (icon is Image)
                return ((Image)icon).Size;
            if (icon is Icon)
                return ((Icon)icon).Size;

            return Size.Empty;
        }

        protected override string GetApearanceName()
        {
            switch (Invalid)
            {
                case DefaultBoolean.True:
                    return "InvalidState";
                case DefaultBoolean.False:
                    return "ValidState";
            }
            return "IndeterminateState";
        }

        /// <summary>
        /// Colors come from the global default look and feel, not from the element's own. The back
        /// color is the state color at alpha 40 and the border is the full state color.
        /// </summary>
        protected override void UpdateDefaultAppearance(AppearanceDefault defaultAppearance)
        {
            var skinProvider = UserLookAndFeel.Default;
            defaultAppearance.ForeColor = GetDefaultForeColor(skinProvider);
            var color = GetDefaultColor(skinProvider);
            defaultAppearance.BackColor = GetDefaultBackColor(skinProvider);
            defaultAppearance.BorderColor = color;
            defaultAppearance.HAlignment = HorzAlignment.Center;
        }

        /// <summary>
        /// A point in the hint takes priority and marks the hit as a result. A point only in the
        /// target reports Border and keeps the base Result.
        /// </summary>
        protected override AdornerUIHitInfo CalcHitInfoCore(Point hitPoint)
        {
            var hitInfo = base.CalcHitInfoCore(hitPoint);
            if (HintBounds.Contains(hitPoint))
            {
                hitInfo.HitTest = AdornerUIHitTest.Hint;
                hitInfo.Result = true;
            }
            else if (TargetBounds.Contains(hitPoint))
                hitInfo.HitTest = AdornerUIHitTest.Border;
            return hitInfo;
        }

        /// <summary>
        /// The indeterminate state uses the system control text color; valid and invalid reuse
        /// their state color.
        /// </summary>
        private Color GetDefaultForeColor(ISkinProvider provider)
        {
            if (Invalid == DefaultBoolean.Default)
                return LookAndFeelHelper.GetSystemColorEx(provider, SystemColors.ControlText);
            return GetDefaultColor(provider);
        }

        private Color GetDefaultBackColor(ISkinProvider provider)
        {
            return Color.FromArgb(backGroundOpacity, GetDefaultColor(provider));
        }

        /// <summary>
        /// Skin colors are looked up by name per state, with red, green or the system highlight
        /// color used when the skin has none.
        /// </summary>
        private Color GetDefaultColor(ISkinProvider provider)
        {
            var skin = GetSkin(SkinProductId.Common, provider);
            switch (Invalid)
            {
                case DefaultBoolean.True:
                    return skin.Colors.GetColor("Critical", Color.Red);
                case DefaultBoolean.False:
                    return skin.Colors.GetColor("Information", Color.Green);
            }
            return skin.Colors.GetColor("Question", SystemColors.Highlight);
        }

        /// <summary>
        /// Adds hint height plus distance below, and widens to the hint width centered on the
        /// control. For example width 60 and hint width 100 give a shift of 20. Integer division
        /// puts an odd extra pixel on the right: a difference of 41 shifts by 20.
        /// </summary>
        private Rectangle CalcVerticalBounds(Graphics g, Rectangle minBounds, Size minSize, int borderToContext)
        {
            if (minSize.Height != 0)
                minBounds.Height += (minSize.Height + borderToContext);
            if (minSize.Width > minBounds.Width)
            {
                int sub = (minSize.Width - minBounds.Width) / 2;
                minBounds.X -= sub;
                minBounds.Width = minSize.Width;
            }
            return minBounds;
        }

        /// <summary>
        /// Horizontal counterpart: adds hint width plus distance to the right, and grows the height
        /// centered when the hint is taller, for example height 20 and hint height 30 move Y up by
        /// 5.
        /// </summary>
        private Rectangle CalcHorizontalBounds(Graphics g, Rectangle minBounds, Size minSize, int borderToContext)
        {
            if (minSize.Width != 0)
                minBounds.Width += (minSize.Width) + borderToContext;
            if (minSize.Height > minBounds.Height)
            {
                int sub = (minSize.Height - minBounds.Height) / 2;
                minBounds.Y -= sub;
                minBounds.Height = minSize.Height;
            }
            return minBounds;
        }

        /// <summary>
        /// None and any unlisted type give -1.
        /// </summary>
        private int GetIconId(ValidationHintIconType type)
        {
            switch (type)
            {
                case ValidationHintIconType.Application:
                    return SystemIconsHelper.ApplicationIconId;
                case ValidationHintIconType.Error:
                    return SystemIconsHelper.ErrorIconId;
                case ValidationHintIconType.Information:
                    return SystemIconsHelper.InformationIconId;
                case ValidationHintIconType.Warning:
                    return SystemIconsHelper.WarningIconId;
                case ValidationHintIconType.Question:
                    return SystemIconsHelper.QuestionIconId;
            }
            return -1;
        }

        /// <summary>
        /// Scales through the owning manager's DPI helper, the same source GetIcon uses for image
        /// scaling.
        /// </summary>
        private Size ScaleSize(Size size)
        {
            return ((AdornerUIManager)ValidationHint.managerCore).ScaleDpi.ScaleSize(size);
        }
    }
}
