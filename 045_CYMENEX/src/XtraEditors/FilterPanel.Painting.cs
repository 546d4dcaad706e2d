/*
 * Measures and paints the pieces of a filter panel's filter expression: text runs, skin glyphs,
 * images, and composite or group elements that hold child elements. Every painter follows one
 * cycle. CalcObjectMinBounds measures the content and adds the client margins. CalcObjectBounds
 * places the content middle-left inside the client area, stores it in args.Content, and returns
 * bounds that wrap it. DrawObject then paints the skin background and the content. Margins, colors
 * and image state come from the active skin when one is set, otherwise from DPI-scaled defaults.
 * Composite painters lend their cache and right-to-left flag to each child only for the length of
 * one measure or draw.
 */
namespace CYMENEX.XtraEditors
{
    using CYMENEX.Utils.Drawing;
    using System.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.Utils.Text;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils;
    using CYMENEX.LookAndFeel;

    partial class FilterPanel
    {
        #region Painters

        #region TextElementPainter
        protected abstract partial class TextElementPainter : FilterElementPainter
        {
            /// <summary>
            /// Supplies the string that CalcTextSize measures and DrawText paints, so both must
            /// return the same text for the same args.
            /// </summary>
            protected abstract string GetText(FilterElementInfoArgs args);
            /// <summary>
            /// When false, this painter draws no skin background, uses empty client margins, and
            /// leaves the appearance colors untouched.
            /// </summary>
            protected virtual bool ShouldDrawBackground { get { return false; } }
            /// <summary>
            /// Chooses between measuring and drawing through StringPainter (HTML) or through the
            /// plain appearance path; both CalcTextSize and DrawText ask it, so their sizes and
            /// output stay consistent.
            /// </summary>
            protected virtual bool AllowHtmlDraw(FilterElementInfoArgs args)
            {
                return false;
            }

            public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                // The skin's font and color are applied before measuring, because the font sets
                // the text size.
                ApplyForeColorAndFont(args);
                var sz = CalcTextSize(args);
                return CalcBoundsByClientRectangle(args, new Rectangle(Point.Empty, sz));
            }

            public override Rectangle CalcObjectBounds(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                ApplyForeColorAndFont(args);
                // Same measuring as the minimum-bounds pass, but the size is then placed inside
                // the real client area.
                var sz = CalcTextSize(args);
                var client = GetObjectClientRectangle(args);
                // The text sits at the left edge and is centered vertically in the client
                // rectangle, and that spot is kept as args.Content for DrawText.
                args.Content = PlacementHelper.Arrange(sz, client, ContentAlignment.MiddleLeft);
                // Bounds are rebuilt from the placed content plus margins, so the result wraps the
                // text rather than keeping the incoming width.
                return CalcBoundsByClientRectangle(args, args.Content);
            }
            public override void DrawObject(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                if(ShouldDrawBackground)
                    DrawSkinBackground(args, args.Bounds, false);
                DrawText(args);
            }
            protected virtual void DrawText(FilterElementInfoArgs args)
            {
                var text = GetText(args);
                if(AllowHtmlDraw(args))
                {
                    // HTML text is drawn through StringPainter, which reads markup in the string.
                    StringPainter.Default.DrawString(args.Cache, args.Appearance, text, args.Content);
                    return;
                }
                args.Appearance.DrawString(args.Cache, text, args.Content);
            }
            /// <summary>
            /// Text with no background uses no margins; otherwise the skin element's content
            /// margins apply, with no extra fallback padding.
            /// </summary>
            protected override Padding GetClientMargin(FilterElementInfoArgs args)
            {
                if(!ShouldDrawBackground)
                    return Padding.Empty;
                return GetMargin(args, GetBackgroundSkinElementName(), Padding.Empty);
            }
            protected virtual Size CalcTextSize(FilterElementInfoArgs args)
            {
                var text = GetText(args);
                if(!AllowHtmlDraw(args))
                    return args.Appearance.CalcTextSizeInt(args.Cache, text, 1000);
                var calcArgs = new StringCalculateArgs(args.Cache, args.Appearance, text, Rectangle.Empty, args);
                // The hyperlink color is set so that link markup is measured with the same styling
                // it will be drawn with.
                calcArgs.HyperlinkColor = CYMENEX.XtraEditors.ViewInfo.BaseControlViewInfo.GetLinkColorCore(args.Cache);
                return StringPainter.Default.Calculate(calcArgs).Bounds.Size;
            }
            /// <summary>
            /// Does nothing unless the painter draws a background; it then pulls font and color
            /// from the background skin element.
            /// </summary>
            protected void ApplyForeColorAndFont(FilterElementInfoArgs args)
            {
                if(ShouldDrawBackground)
                    ApplyForeColorAndFont(args, GetBackgroundSkinElementName());
            }
            protected void ApplyForeColorAndFont(FilterElementInfoArgs args, Color color)
            {
                ApplyForeColorAndFont(args, GetBackgroundSkinElementName(), color);
            }
            protected void ApplyForeColorAndFont(FilterElementInfoArgs args, Color color, Color colorHot)
            {
                ApplyForeColorAndFont(args, GetBackgroundSkinElementName(), color, colorHot);
            }
            protected void ApplyForeColorAndFont(FilterElementInfoArgs args, string skinElement, Color color, Color colorHot)
            {
                // Picks the hot color only when the Hot flag is set in args.State, for example to
                // switch from NameColor to NameColorHot under the mouse.
                var isHot = (args.State & ObjectState.Hot) == ObjectState.Hot;
                ApplyForeColorAndFont(args, skinElement, isHot ? colorHot : color);
            }
            protected void ApplyForeColorAndFont(FilterElementInfoArgs args, string skinElement, Color color)
            {
                // With no active skin the appearance is left exactly as it is, and even the
                // fallback color is not applied.
                if(string.IsNullOrEmpty(args.Cache.ActiveSkinName))
                    return;
                var element = CommonSkins.GetSkin(args.Cache)[skinElement];
                // The skin has no such element, so only the given color is applied and the font
                // stays unchanged.
                if(element == null)
                {
                    args.Appearance.ForeColor = color;
                    return;
                }
                ApplyForeColorAndFont(args, element);
            }
            /// <summary>
            /// Returns false when nothing was applied, either because no skin is active or because
            /// the element is missing, so callers can pick their own fallback.
            /// </summary>
            protected internal static bool ApplyForeColorAndFont(FilterElementInfoArgs args, string skinElement)
            {
                if(string.IsNullOrEmpty(args.Cache.ActiveSkinName))
                    return false;
                var element = CommonSkins.GetSkin(args.Cache)[skinElement];
                if(element == null)
                    return false;
                return ApplyForeColorAndFont(args, element);
            }
        }
        #endregion

        #region GlyphElementPainter
        /// <summary>
        /// Draws one picture chosen by index from a skin element's glyph strip, with the element's
        /// glyph image part size as the content size.
        /// </summary>
        protected abstract class GlyphElementPainter : FilterElementPainter
        {
            /// <summary>
            /// The number of glyph images the skin element must hold for this painter to count as
            /// having a glyph.
            /// </summary>
            readonly int GlyphCount;
            protected GlyphElementPainter(int glyphCount)
            {
                this.GlyphCount = glyphCount;
            }
            protected abstract int GetGlyphIndex(FilterElementInfoArgs args);
            /// <summary>
            /// True only if the background skin element exists, has a glyph image, and holds at
            /// least GlyphCount images.
            /// </summary>
            protected internal bool HasGlyph(FilterElementInfoArgs args)
            {
                var element = GetSkinBackground(args);
                if(element == null || element.Glyph == null)
                    return false;
                return element.Glyph.HasImage && element.Glyph.ImageCount >= GlyphCount;
            }
            protected internal bool HasGlyph(FilterElementInfoArgs args, int glyphIndex)
            {
                // Indexes start at zero, so with GlyphCount 2 an index of 2 or more is rejected
                // before the skin is looked at.
                if(glyphIndex >= GlyphCount)
                    return false;
                return HasGlyph(args);
            }
            public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
            {
                var element = this.GetSkinBackground(e as FilterElementInfoArgs);
                return CalcBoundsByClientRectangle(e, new Rectangle(Point.Empty, GetImagePartSize(e.Cache, element)));
            }

            public override Rectangle CalcObjectBounds(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                var element = this.GetSkinBackground(args);
                var client = GetObjectClientRectangle(e);
                args.Content = PlacementHelper.Arrange(GetImagePartSize(e.Cache, element), client, ContentAlignment.MiddleLeft);
                return CalcBoundsByClientRectangle(args, args.Content);
            }

            public override void DrawObject(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                // The glyph is drawn through the skin element painter over the whole bounds, with
                // the client margin used as glyph padding.
                DrawGlyphBackground(args, args.Bounds, GetGlyphIndex(args));
            }
            protected override Padding GetClientMargin(FilterElementInfoArgs args)
            {
                // Uses DefaultPadding when the skin element is missing or no skin is active.
                return GetMargin(args, GetBackgroundSkinElementName(), DefaultPadding);
            }
            protected virtual Padding DefaultPadding { get { return Padding.Empty; } }
            /// <summary>
            /// Reads the glyph part size while the element is temporarily scaled to the cache's
            /// scale factor, so the size matches the current DPI.
            /// </summary>
            private Size GetImagePartSize(GraphicsCache cache, SkinElement element)
            {
                using(var scope = SafeForcedSkinElementDpiChange.Create(element, cache?.ScaleFactor, false))
                    return element.Glyph.ImagePartSize;
            }
        }
        #endregion

        #region ImageElementPainter
        /// <summary>
        /// Draws an image supplied through ImageOptions on top of the filter panel glyph skin
        /// background.
        /// </summary>
        protected abstract class ImageElementPainter : FilterElementPainter
        {
            protected abstract ImageOptions GetImageOptions(FilterElementInfoArgs args);
            public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                // The minimum size is the image size plus the client margins from GetClientMargin.
                var sz = GetImageOptions(args).GetImageSize();
                return CalcBoundsByClientRectangle(args, new Rectangle(Point.Empty, sz));
            }

            public override Rectangle CalcObjectBounds(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                var sz = GetImageOptions(args).GetImageSize();
                var client = GetObjectClientRectangle(e);
                args.Content = PlacementHelper.Arrange(sz, client, ContentAlignment.MiddleLeft);
                return CalcBoundsByClientRectangle(args, args.Content);
            }

            public override void DrawObject(ObjectInfoArgs e)
            {
                var args = e as FilterElementInfoArgs;
                DrawSkinBackground(args, args.Bounds, false);
                // The image is always taken in the Normal state, whatever the element's hot or
                // pressed state.
                var image = GetImageOptions(args).GetImage(e.Cache, ObjectState.Normal);
                e.Cache.DrawImage(image, args.Content);
            }
            protected override string GetBackgroundSkinElementName() { return CommonSkins.SkinFilterPanelGlyph; }
            protected override Padding GetClientMargin(FilterElementInfoArgs args)
            {
                return GetMargin(args, GetBackgroundSkinElementName(), DefaultPadding);
            }
            /// <summary>
            /// One pixel on each side horizontally, scaled for DPI in GetMargin, used only when the
            /// skin supplies no margins.
            /// </summary>
            protected virtual Padding DefaultPadding { get { return new Padding(1, 0, 1, 0); } }
        }
        #endregion

        #region FilterElementPainter
        /// <summary>
        /// Shared base for all filter element painters. It converts between outer bounds and client
        /// rectangles using per-painter margins, and it draws skin backgrounds with state-based
        /// image indexes and trimmed edges. It also draws the fade that marks an element cut off on
        /// one side.
        /// </summary>
        protected abstract class FilterElementPainter : StyleObjectPainter
        {
            public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
            {
                // A zero-width or zero-height element has an empty client area, so margins are
                // never subtracted from nothing.
                if(e.Bounds.Width == 0 || e.Bounds.Height == 0)
                    return Rectangle.Empty;
                return GetObjectClientRectangleCore(e as FilterElementInfoArgs);
            }
            public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client)
            {
                // Empty content gives empty bounds, so an element with no text or image takes no
                // space instead of taking only its margins.
                if(client.Width == 0 || client.Height == 0)
                    return Rectangle.Empty;
                return CalcBoundsByClientRectangleCore(client, e as FilterElementInfoArgs);
            }
            protected Rectangle GetObjectClientRectangleCore(FilterElementInfoArgs args)
            {
                var margin = GetClientMargin(args);
                // Shrinks the bounds by the margin; for example bounds (10,5,100,20) with margin
                // (4,2,4,2) give (14,7,92,16).
                return new Rectangle(args.Bounds.Left + margin.Left, args.Bounds.Top + margin.Top, args.Bounds.Width - margin.Horizontal, args.Bounds.Height - margin.Vertical);
            }
            protected Rectangle CalcBoundsByClientRectangleCore(Rectangle client, FilterElementInfoArgs args)
            {
                var margin = GetClientMargin(args);
                // The inverse of GetObjectClientRectangleCore: client (14,7,92,16) with margin
                // (4,2,4,2) gives back (10,5,100,20).
                return new Rectangle(client.Left - margin.Left, client.Top - margin.Top, client.Width + margin.Horizontal, client.Height + margin.Vertical);
            }
            protected virtual Padding GetClientMargin(FilterElementInfoArgs args)
            {
                return Padding.Empty;
            }
            #region Colors
            /// <summary>
            /// Fixed icon-palette colors that derived painters pass to ApplyForeColorAndFont for
            /// property names, values and names, including a separate hot name color.
            /// </summary>
            protected static Color PropertyColor { get { return DXSkinColors.IconColors.Blue; } }
            protected static Color ValueColor { get { return DXSkinColors.IconColors.Red; } }
            protected static Color NameColor { get { return DXSkinColors.IconColors.Green; } }
            protected static Color NameColorHot { get { return DXSkinColors.IconColors.Blue; } }
            #endregion
            #region Margins
            /// <summary>
            /// Returns the skin element's content margins, mirrored for right-to-left, when a skin
            /// is active and has the element. Otherwise it returns the given fallback padding,
            /// mirrored and DPI-scaled.
            /// </summary>
            protected Padding GetMargin(ObjectInfoArgs e, string skinElement, Padding padding)
            {
                var rtl = e is StyleObjectInfoArgs styled && styled.RightToLeft;
                if(!string.IsNullOrEmpty(e.Cache.ActiveSkinName))
                {
                    var element = CommonSkins.GetSkin(e.Cache)[skinElement];
                    if(element != null)
                    {
                        using(var scope = SafeForcedSkinElementDpiChange.Create(element, e.Cache?.ScaleFactor, false))
                        {
                            var result = element.ContentMargins.GetRightToLeft(rtl).ToPadding();
                            var args = e as FilterElementInfoArgs;
                            // Margins are trimmed only for image-based skin elements whose args
                            // ask for it through TrimContentMargins.
                            if(!element.HasImage || !TrimContentMargins(args))
                                return result;
                            return Trim(args.GetTrimmedMargins(), result);
                        }
                    }
                }
                // The fallback padding is mirrored by hand; for example (4,0,2,0) becomes
                // (2,0,4,0) before scaling.
                if(rtl) padding = new Padding(padding.Right, padding.Top, padding.Left, padding.Bottom);
                return e.Cache.ScaleDPI.ScalePadding(padding);
            }
            /// <summary>
            /// Only composite elements that report trimmed margins drop their left or right content
            /// margin.
            /// </summary>
            protected virtual bool TrimContentMargins(FilterElementInfoArgs args)
            {
                return args is CompositeElementInfoArgs && args.HasTrimmedMargins;
            }
            #endregion
            #region MinSize
            /// <summary>
            /// Under a skin, only the element's minimum height counts and the width is 0; without
            /// one, the given size is DPI-scaled.
            /// </summary>
            protected Size GetMinSize(ObjectInfoArgs e, string skinElement, Size minSize)
            {
                if(!string.IsNullOrEmpty(e.Cache.ActiveSkinName))
                {
                    var element = CommonSkins.GetSkin(e.Cache)[skinElement];
                    if(element != null)
                    {
                        using(var scope = SafeForcedSkinElementDpiChange.Create(element, e.Cache?.ScaleFactor, false))
                            return new Size(0, element.Size.MinSize.Height);
                    }
                }
                return e.Cache.ScaleDPI.ScaleSize(minSize);
            }
            #endregion
            #region Skin Background
            protected virtual SkinElement GetSkinBackground(FilterElementInfoArgs args)
            {
                return CommonSkins.GetSkin(args.Cache)[GetBackgroundSkinElementName()];
            }
            protected virtual string GetBackgroundSkinElementName()
            {
                return CommonSkins.SkinFilterPanelElement;
            }
            /// <summary>
            /// Returns false when nothing was drawn, either with no active skin or with no
            /// background element, which lets callers such as DrawBorder paint a fallback.
            /// </summary>
            protected virtual bool DrawSkinBackground(FilterElementInfoArgs args, Rectangle bounds, bool isHot)
            {
                if(string.IsNullOrEmpty(args.Cache.ActiveSkinName))
                    return false;
                var element = GetSkinBackground(args);
                if(element == null)
                    return false;
                return DrawSkinBackground(args, bounds, isHot, element);
            }
            protected virtual bool DrawGlyphBackground(FilterElementInfoArgs args, Rectangle bounds, int glyphIndex)
            {
                if(string.IsNullOrEmpty(args.Cache.ActiveSkinName))
                    return false;
                var element = GetSkinBackground(args);
                if(element == null)
                    return false;
                return DrawGlyphBackground(args, bounds, glyphIndex, element);
            }
            protected virtual bool DrawSkinBackground(FilterElementInfoArgs args, Rectangle bounds, bool isHot, SkinElement element)
            {
                // Builds the skin info for the target bounds, then applies state and trimming
                // before painting.
                var info = new SkinElementInfo(element, bounds);
                SetSkinBackgroundElementInfo(args, isHot, info);
                ObjectPainter.DrawObject(args.Cache, SkinElementPainter.Default, info);
                return true;
            }
            protected virtual bool DrawGlyphBackground(FilterElementInfoArgs args, Rectangle bounds, int glyphIndex, SkinElement element)
            {
                var info = new SkinElementInfo(element, bounds);
                info.GlyphIndex = glyphIndex;
                // The client margin also serves as the glyph padding, so the glyph lines up with
                // the content area that layout computed.
                info.GlyphPadding = new SkinPaddingEdges(GetClientMargin(args));
                SetSkinBackgroundElementInfo(args, false, info);
                ObjectPainter.DrawObject(args.Cache, SkinElementPainter.Default, info);
                return true;
            }
            /// <summary>
            /// Picks the skin image index from state, with later checks winning: hot gives 1,
            /// pressed gives 2, and selected gives 4 over both. Then it removes the edge parts of
            /// the image on any trimmed side.
            /// </summary>
            void SetSkinBackgroundElementInfo(FilterElementInfoArgs args, bool isHot, SkinElementInfo info)
            {
                if(isHot)
                    info.ImageIndex = 1;
                // Hot and pressed images are used only for elements that are stateful and not
                // marked stateless; an explicit isHot request counts regardless.
                if(!args.Stateless && args.Statefull)
                {
                    if((args.State & ObjectState.Hot) == ObjectState.Hot)
                        info.ImageIndex = 1;
                    if((args.State & ObjectState.Pressed) == ObjectState.Pressed)
                        info.ImageIndex = 2;
                }
                if(!args.Stateless && (args.State & ObjectState.Selected) == ObjectState.Selected)
                    info.ImageIndex = 4;
                var margins = args.GetTrimmedMargins();
                if(margins != 0)
                {
                    // A trimmed left side drops the whole left column of the skin image, so the
                    // element looks cut off rather than closed.
                    if((margins & FilterElementInfoArgs.Margins.Left) == FilterElementInfoArgs.Margins.Left)
                        info.AllowedParts &= ~(SkinImagePart.LeftTopCorner | SkinImagePart.Left | SkinImagePart.LeftBottomCorner);
                    if((margins & FilterElementInfoArgs.Margins.Right) == FilterElementInfoArgs.Margins.Right)
                        info.AllowedParts &= ~(SkinImagePart.RightTopCorner | SkinImagePart.Right | SkinImagePart.RightBottomCorner);
                }
            }
            #endregion
            /// <summary>
            /// Lends the parent's cache and right-to-left flag to the element while it is measured,
            /// then clears the cache in finally so the element keeps no cache between passes; the
            /// right-to-left flag stays set.
            /// </summary>
            protected Rectangle CalcElementMinBounds(CompositeElementInfoArgs args, FilterElementInfoArgs element)
            {
                element.Cache = args.Cache;
                element.RightToLeft = args.RightToLeft;
                try
                {
                    return element.CreatePainter().CalcObjectMinBounds(element);
                }
                finally { element.Cache = null; }
            }
            protected void DrawElement(CompositeElementInfoArgs args, FilterElementInfoArgs element)
            {
                element.Cache = args.Cache;
                element.RightToLeft = args.RightToLeft;
                try
                {
                    var p = element.CreatePainter();
                    // Layout has to run with this painter before drawing, so that Bounds and
                    // Content are current.
                    element.Calc(p);
                    p.DrawObject(element);
                }
                finally { element.Cache = null; }
            }
            protected void DrawElementWithTrimming(CompositeElementInfoArgs args, Rectangle bounds, FilterElementInfoArgs element)
            {
                // Drawing is clipped to the parent's content area so an overlong child cannot
                // spill outside it.
                using(var state = args.Cache.ClipInfo.SaveAndSetClip(args.Content))
                {
                    DrawElement(args, element);
                    // The fade is drawn only when the child is wider than the space it was given.
                    if(element.Bounds.Width > bounds.Width)
                        DrawTrimming(args.Cache, bounds, element);
                    args.Cache.ClipInfo.RestoreClip(state);
                }
            }
            /// <summary>
            /// Lets code that only holds an ObjectPainter draw the trimming fade; painters that are
            /// not filter element painters are ignored.
            /// </summary>
            protected internal static void DrawTrimming(ObjectPainter painter, FilterElementInfoArgs args)
            {
                if(painter is FilterElementPainter filterPainter)
                    filterPainter.DrawTrimming(args.Cache, args.Bounds, args);
            }
            protected virtual void DrawTrimming(GraphicsCache cache, Rectangle bounds, FilterElementInfoArgs args)
            {
                // The fade strip is 30 pixels wide before DPI scaling, for example 45 at 150%, and
                // is placed at the right edge of the bounds.
                var width = cache.ScaleDPI.ScaleHorizontal(30);
                var r = new Rectangle(bounds.Right - width, bounds.Top, width, bounds.Height);
                if(args.RightToLeft)
                    r = UpdateRTL(r, bounds);
                var clip = GetClipColor(cache, args);
                Brush b = args.RightToLeft ?
                    cache.GetGradientBrush(r, clip, Color.Transparent, LinearGradientMode.Horizontal) :
                    cache.GetGradientBrush(r, Color.Transparent, clip, LinearGradientMode.Horizontal);
                cache.FillRectangle(b, r);
            }
            /// <summary>
            /// Starts from the Control system color, maps it through the active skin, and lets the
            /// grid filter panel's fade color option override it when that skin element exists.
            /// </summary>
            protected virtual Color GetClipColor(GraphicsCache cache, FilterElementInfoArgs args)
            {
                var result = SystemColors.Control;
                if(!string.IsNullOrEmpty(cache.ActiveSkinName))
                {
                    result = CommonSkins.GetSkin(cache).GetSystemColor(result);
                    var gridFilterPanelSkin = CYMENEX.Skins.GridSkins.GetSkin(cache)[CYMENEX.Skins.GridSkins.SkinGridFilterPanel];
                    if(gridFilterPanelSkin != null)
                        result = gridFilterPanelSkin.Properties.GetColor(CommonSkins.OptGridFilterPanelFadeColor, result);
                }
                return result;
            }
            /// <summary>
            /// Mirrors r inside bounds: with bounds X=10 and width 100, a strip at 80..110 moves to
            /// 10..40.
            /// </summary>
            protected static Rectangle UpdateRTL(Rectangle r, Rectangle bounds)
            {
                return new Rectangle(bounds.X + bounds.Right - r.Right, r.Top, r.Width, r.Height);
            }
            /// <summary>
            /// Zeroes the left or right value of a copy of the margin for each trimmed side;
            /// Padding is a struct, so the caller's value is unchanged.
            /// </summary>
            protected static Padding Trim(FilterElementInfoArgs.Margins margins, Padding margin)
            {
                if((margins & FilterElementInfoArgs.Margins.Left) == FilterElementInfoArgs.Margins.Left)
                    margin.Left = 0;
                if((margins & FilterElementInfoArgs.Margins.Right) == FilterElementInfoArgs.Margins.Right)
                    margin.Right = 0;
                return margin;
            }
        }
        #endregion

        #region CompositeElementPainter
        protected abstract partial class BaseCompositeElementPainter : FilterElementPainter
        {
            /// <summary>
            /// Each child is drawn in collection order with the parent's cache and direction, laid
            /// out, painted, and then has its cache cleared, the same way as DrawElement.
            /// </summary>
            protected void DrawChildren(CompositeElementInfoArgs args)
            {
                foreach(var child in args.Children)
                {
                    child.Cache = args.Cache;
                    child.RightToLeft = args.RightToLeft;
                    try
                    {
                        var p = child.CreatePainter();
                        child.Calc(p);
                        p.DrawObject(child);
                    }
                    finally { child.Cache = null; }

                }
            }
            protected virtual void DrawBorder(CompositeElementInfoArgs args)
            {
                // The border is drawn only for composites that align their children with margins.
                if(args == null || !args.AlignChildrenWithMargins)
                    return;
                var isHot = (args.State & ObjectState.Hot) == ObjectState.Hot;
                // The skin group background is tried first; the plain rectangle is a fallback for
                // when no skin or element is available.
                if(!DrawSkinBackground(args, args.Border, isHot))
                {
                    var cl = GetBorderColor(args, isHot);
                    var th = CalcBorderThickness(args);
                    args.Cache.DrawRectangle(args.Border, cl, th);
                }
            }
            protected virtual Color GetBorderColor(CompositeElementInfoArgs args, bool isHot)
            {
                // A darker gray marks a stateful composite under the mouse; all other cases use
                // light gray.
                return args.Statefull && isHot ? Color.Gray : Color.LightGray;
            }
            protected virtual int CalcBorderThickness(CompositeElementInfoArgs args)
            {
                return args.Cache.ScaleDPI.ScaleHorizontal(1);
            }
            protected override string GetBackgroundSkinElementName()
            {
                return CYMENEX.Skins.CommonSkins.SkinFilterPanelGroup;
            }
        }
        /// <summary>
        /// A composite with no extra behavior, shared through the single Instance because its
        /// constructor is private.
        /// </summary>
        protected class CompositeElementPainter : BaseCompositeElementPainter
        {
            private CompositeElementPainter() { }
            public static readonly CompositeElementPainter Instance = new CompositeElementPainter();
        }
        #endregion

        #region GroupElementPainter
        /// <summary>
        /// Group painter that reserves room for a delete button on the leading side of the group,
        /// shared through Instance.
        /// </summary>
        protected class GroupElementPainter : BaseCompositeElementPainter
        {
            private GroupElementPainter() { }
            protected override Padding GetClientMargin(FilterElementInfoArgs args)
            {
                var result = base.GetClientMargin(args);
                var group = args as GroupElementInfoArgs;
                // The cast assumes args is a GroupElementInfoArgs.
                if(group.AlignChildrenWithMargins)
                {
                    // The delete button's minimum width is added to the leading margin; for
                    // example a base left margin of 4 and a button width of 16 give 20, or the
                    // right side gets it in right-to-left layout.
                    var sz = CalcElementMinBounds(group, DeleteButtonElementInfoArgs.Default).Width;
                    if(!args.RightToLeft)
                        result.Left += sz;
                    else
                        result.Right += sz;
                }
                return result;
            }
            public static readonly GroupElementPainter Instance = new GroupElementPainter();
        }
        #endregion
        #endregion
    }
}
