/*
 * Paints scheduler headers (background, image, caption, underline, separator and borders) in three
 * styles: a base painter with fixed pixel metrics, a skin painter that reads sizes, paddings,
 * colors and borders from the current look-and-feel skin, and an ultra-flat painter that draws
 * one-pixel borders with the caption border brush. DrawHeaders keeps headers that overlap the clip
 * area and passes each one to Draw. Draw lets a custom-draw handler take over before it falls back
 * to DrawCore, which paints the parts in a fixed order, or sends HTML headers down a separate
 * path. The HideSelection flag is read whenever the caption appearance or skin element name is
 * resolved. Caption layouts are stored back on the header and reused while their bounds stay the
 * same.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CYMENEX.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Control;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Text;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerHeaderPainter
	public abstract class SchedulerHeaderPainter : BorderObjectPainter {
		/// <summary>
		/// Read through HideSelection when the caption appearance is resolved in the base painter,
		/// and when the skin element name is resolved in the skin painter.
		/// </summary>
		bool hideSelection;
		protected SchedulerHeaderPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		/// <summary>
		/// Fixed pixel metrics of the base painter. The skin painter reports a separator width of 0
		/// and the ultra-flat painter reports 1.
		/// </summary>
		public virtual int HeaderSeparatorWidth { get { return 2; } }
		public virtual int HeaderSeparatorPadding { get { return 1; } }
		public virtual int CaptionLineWidth { get { return 1; } }
		public virtual int ImageTextGapSize { get { return 2; } }
		public virtual int HorizontalOverlap { get { return 0; } }
		public virtual int VerticalOverlap { get { return 0; } }
		public virtual int CornerHorizontalOverlap { get { return 0; } }
		public virtual bool ShouldCacheSkinElementInfo { get { return false; } }
		public bool HideSelection { get { return hideSelection; } set { hideSelection = value; } }
		protected internal virtual bool DrawFullCellSelection { get { return false; } }
		#region GetPadding
		/// <summary>
		/// The base painter uses 2 pixels on every side whatever the header. The skin painter takes
		/// these values from the skin margins of the header's element.
		/// </summary>
		public virtual int GetContentLeftPadding(SchedulerHeader header) {
			return 2;
		}
		public virtual int GetContentRightPadding(SchedulerHeader header) {
			return 2;
		}
		public virtual int GetContentTopPadding(SchedulerHeader header) {
			return 2;
		}
		public virtual int GetContentBottomPadding(SchedulerHeader header) {
			return 2;
		}
		#endregion
		/// <summary>
		/// The base painter returns a fixed 10 and ignores the cache. The skin painter measures the
		/// minimum size of the separator skin element.
		/// </summary>
		public virtual int GetHorizontalGroupSeparatorHeight(GraphicsCache cache) {
			return 10;
		}
		public virtual int GetVerticalGroupSeparatorWidth(GraphicsCache cache) {
			return 10;
		}
		/// <summary>
		/// Headers are tested by ScrollBounds, not Bounds, against the largest clip rectangle. Any
		/// header whose rectangle overlaps the clip area or contains it is drawn, and the rest are
		/// skipped.
		/// </summary>
		public virtual void DrawHeaders(CYMENEX.Utils.Drawing.GraphicsCache cache, SchedulerHeaderCollection headers, ISupportCustomDraw control) {
			int count = headers.Count;
			Rectangle clipBonds = cache.ClipInfo.MaximumBounds;
			for (int i = 0; i < count; i++) {
				Rectangle bounds = headers[i].ScrollBounds;
				if (clipBonds.Contains(bounds) || clipBonds.IntersectsWith(bounds) || bounds.Contains(clipBonds))
					Draw(cache, headers[i], control);
			}
		}
		/// <summary>
		/// The view info is cast to DayViewInfo, so any other view type throws
		/// InvalidCastException. Each day header then gets the highlight-today adorner border.
		/// </summary>
		protected internal virtual void DrawHighlightTodayBorderHeaders(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			DayViewInfo dayViewInfo = (DayViewInfo)viewInfo;
			BorderObjectViewInfoCollection headers = dayViewInfo.DayHeaders;
			foreach (BorderObjectViewInfo headerInfo in headers) {
				DrawHighlightTodayAdornerBorderCore(cache, dayViewInfo, headerInfo);
			}
		}
		/// <summary>
		/// DrawCore is wrapped in a delegate so a custom-draw handler can call the default painting
		/// itself. A true result from RaiseCustomDrawEvent means the event handled the header, and
		/// the default is not drawn a second time.
		/// </summary>
		public virtual void Draw(GraphicsCache cache, SchedulerHeader header, ISupportCustomDraw customDrawProvider) {
			DefaultDrawDelegate defaultDrawHeader = delegate {
				this.DrawCore(cache, header);
			};
			if (header.RaiseCustomDrawEvent(cache, customDrawProvider, defaultDrawHeader))
				return;
			defaultDrawHeader();
		}
		/// <summary>
		/// The base painter has no colored element cache and returns null. The skin painter looks
		/// up the element by its resolved name and color.
		/// </summary>
		internal virtual SkinElement PrepareCachedSkinElement(ColoredSkinElementCache coloredSkinElementCache, SchedulerHeader header, Color color) {
			return null;
		}
		/// <summary>
		/// The base painter returns true. The skin painter returns true only when the all-day area
		/// image has a zero bottom sizing margin, and false when that element has no image.
		/// </summary>
		protected internal virtual bool ShouldCorrectBottomLine() {
			return true;
		}
		/// <summary>
		/// No-op here; the skin painter recolors the caption against the cached skin element.
		/// </summary>
		protected internal virtual void AdjustForeColor(SchedulerHeader header) {
		}
		/// <summary>
		/// Fills the scrolled header rectangle with the background of the caption appearance, which
		/// depends on HideSelection.
		/// </summary>
		protected internal virtual void DrawBackground(GraphicsCache cache, SchedulerHeader header) {
			header.CalcActualCaptionAppearance(HideSelection).DrawBackground(cache, header.ScrollBounds);
		}
		protected internal virtual AppearanceObject GetActualCaptionAppearance(SchedulerHeader header) {
			return header.CalcActualCaptionAppearance(HideSelection);
		}
		/// <summary>
		/// With DirectX painting, a caption whose rotated text is longer than the header height is
		/// drawn with Near alignment, so it starts at the edge instead of being centered. A copy of
		/// the format is changed, which leaves the appearance's format untouched, and the copy is
		/// disposed after drawing.
		/// </summary>
		protected internal virtual void DrawVerticalCaption(GraphicsCache cache, SchedulerHeader header, AppearanceObject captionAppearance) {
			Brush foreBrush = captionAppearance.GetForeBrush(cache);
			StringFormat captionFormat = captionAppearance.GetStringFormat(CYMENEX.Utils.TextOptions.DefaultOptionsCenteredWithEllipsis);
			if (cache.UseDirectXPaint && cache.CalcVTextSize(header.Caption, captionAppearance.Font).Width > header.ScrollBounds.Height) {
				using (StringFormat vCaptionFormat = new StringFormat(captionFormat)) {
					vCaptionFormat.Alignment = StringAlignment.Near;
					cache.DrawVString(header.Caption, captionAppearance.Font, foreBrush, header.ScrollTextBounds, vCaptionFormat, VerticalHeaderCaptionRotatedAngle);
				}
			}
			else {
				cache.DrawVString(header.Caption, captionAppearance.Font, foreBrush, header.ScrollTextBounds, captionFormat, VerticalHeaderCaptionRotatedAngle);
			}
		}
		/// <summary>
		/// When an additional caption exists, the text width is split at the integer half. For a
		/// width of 101, half is 50: the additional caption gets the CutFromLeft rectangle and the
		/// main caption the CutFromRight rectangle, both mapped through CoordConverter. Both layout
		/// results are written back to the header for reuse on the next paint.
		/// </summary>
		protected internal virtual void DrawHorizontalCaption(GraphicsCache cache, SchedulerHeader header, AppearanceObject captionAppearance) {
			Rectangle captionBounds = header.ScrollTextBounds;
			if (!string.IsNullOrEmpty(header.AdditionalCaption)) {
				SchedulerCoordConverter converter = CoordConverter;
				int half = captionBounds.Width / 2;
				Rectangle first = converter.Transform(captionBounds, RectUtils.CutFromLeft(captionBounds, half));
				header.AdditionalStringInfo = DrawHorizontalCaptionCore(cache, header.AdditionalStringInfo,
					header.CalcActualAdditionalCaptionAppearance(HideSelection), header.AdditionalCaption, first);
				captionBounds = converter.Transform(captionBounds, RectUtils.CutFromRight(captionBounds, half));
			}
			header.StringInfo = DrawHorizontalCaptionCore(cache, header.StringInfo, captionAppearance, header.Caption, captionBounds);
		}
		/// <summary>
		/// Fills the underline strip with its own appearance. The skin painter overrides this with
		/// an empty body.
		/// </summary>
		protected internal virtual void DrawUnderline(GraphicsCache cache, SchedulerHeader header) {
			header.UnderlineAppearance.FillRectangle(cache, header.ScrollUnderlineBounds);
		}
		/// <summary>
		/// Base hooks return their defaults unchanged; the skin painter consults the named skin
		/// element instead.
		/// </summary>
		protected internal virtual Color GetHeaderForeColor(string skinElementName, Color defaultColor) {
			return defaultColor;
		}
		protected internal virtual int GetFontSizeDelta(string skinElementName, int defaultFontSizeDelta) {
			return defaultFontSizeDelta;
		}
		protected internal virtual bool GetHeaderFontBold(string skinElementName, bool defaultFontBold) {
			return defaultFontBold;
		}
		protected internal virtual Color GetCellHeaderForeColor(string skinElementName, Color defaultColor) {
			return defaultColor;
		}
		/// <summary>
		/// In the base painter, alternate headers never use the skin element cache. The skin
		/// painter skips it only when the skin does not opt into alternate colorization.
		/// </summary>
		protected internal virtual bool ShouldSkipHeaderElementCache(SchedulerHeader header) {
			return header.Alternate;
		}
		/// <summary>
		/// Passed to the HTML graphics wrapper; null in the base painter.
		/// </summary>
		protected virtual UserLookAndFeel GetUserLookAndFeel() {
			return null;
		}
		/// <summary>
		/// The order matters: the background comes first so the image and caption paint over it,
		/// and the borders come last so they sit on top. HTML headers return early and skip the
		/// image, caption, underline, separator and borders. The underline needs a positive height,
		/// and the separator needs HasSeparator plus a positive width.
		/// </summary>
		protected virtual void DrawCore(CYMENEX.Utils.Drawing.GraphicsCache cache, SchedulerHeader header) {
			if (header.HasHtml) {
				DrawHtml(cache, header);
				return;
			}
			DrawBackground(cache, header);
			DrawCellAdornerBackgroundCore(cache, header);
			if (header.ShouldClipContent) {
				// The clipper limits the image and caption to the content rectangle and restores
				// the clip when the block ends.
				using (new IntersectClipper(cache, header.ScrollContentBounds)) {
					DrawImage(cache, header);
					DrawCaption(cache, header);
				}
			}
			else {
				DrawImage(cache, header);
				DrawCaption(cache, header);
			}
			if (header.Bounds.Height > 0)
				DrawUnderline(cache, header);
			if (header.HasSeparator) {
				if (header.SeparatorBounds.Width > 0)
					DrawSeparator(cache, header);
			}
			DrawBorders(cache, header);
		}
		/// <summary>
		/// The lock on the HTML client serializes drawing of the same HTML element. Only vertical
		/// resource headers get the transform and clip handling; every other header draws the
		/// element directly.
		/// </summary>
		protected virtual void DrawHtml(CYMENEX.Utils.Drawing.GraphicsCache cache, SchedulerHeader header) {
			DrawBackground(cache, header);
			lock (header.HtmlElement.Client) {
				if (header is VerticalResourceHeader) {
					// The current transform is saved so it can be restored after the rotated or
					// clipped drawing. Changes go to a clone, which leaves the saved matrix as it
					// was.
					IDxMatrix tmpCurrentTransform = cache.GetTransform();
					using (GraphicsClipState state = cache.ClipInfo.SaveAndSetClip(header.Bounds)) {
						using (IDxMatrix m = tmpCurrentTransform.Clone()) {
							if (header.RotateCaption) {
								// Rotated captions turn the coordinate system by -90 degrees, and
								// the HTML layout bounds are left as they are.
								m.Rotate(-90f);
								cache.SetTransform(m);
							}
							else {
								cache.SetTransform(m);
								// Unrotated captions lay out inside Bounds minus the preliminary
								// paddings. For example, Bounds (0,0,100,40) with padding 2 on
								// every side gives (2,2,96,36).
								Rectangle bounds = new Rectangle(
									header.Bounds.X + header.PreliminaryResult.ContentLeftPadding,
									header.Bounds.Y + header.PreliminaryResult.ContentTopPadding,
									header.Bounds.Width - header.PreliminaryResult.ContentLeftPadding - header.PreliminaryResult.ContentRightPadding,
									header.Bounds.Height - header.PreliminaryResult.ContentTopPadding - header.PreliminaryResult.ContentBottomPadding);
								header.HtmlElement.ViewInfo.Bounds = bounds;
							}
							DrawHtmlElement(cache, header.HtmlElement);
						}
						// The transform and then the clip are restored before leaving, so later
						// painting on this cache is not rotated or clipped.
						cache.SetTransform(tmpCurrentTransform);
						cache.ClipInfo.RestoreClipRelease(state);
					}
				}
				else {
					DrawHtmlElement(cache, header.HtmlElement);
				}
			}
		}
		/// <summary>
		/// The wrapper adapts the graphics cache to the HTML renderer with the painter's look and
		/// feel, and it is disposed after the draw.
		/// </summary>
		protected virtual void DrawHtmlElement(GraphicsCache cache, DxHtmlRootElement htmlElement) {
			using (GraphicsCacheDxHtmlWrapper svgCache = new GraphicsCacheDxHtmlWrapper(cache, GetUserLookAndFeel()))
				htmlElement.Draw(svgCache);
		}
		/// <summary>
		/// Headers without an image draw nothing. The header's interpolation mode is set only for
		/// this draw and restored in finally, so an exception cannot leave the cache with the wrong
		/// mode.
		/// </summary>
		protected virtual void DrawImage(GraphicsCache cache, SchedulerHeader header) {
			Image image = header.Image;
			if (image == null)
				return;
			InterpolationMode originalInterpolationMode = cache.InterpolationMode;
			try {
				cache.InterpolationMode = header.ImageInterpolationMode;
				cache.DrawImage(image, header.ScrollImageBounds);
			}
			finally {
				cache.InterpolationMode = originalInterpolationMode;
			}
		}
		/// <summary>
		/// RotateCaption alone decides between vertical and horizontal caption drawing.
		/// </summary>
		protected virtual void DrawCaption(GraphicsCache cache, SchedulerHeader header) {
			AppearanceObject captionAppearance = header.CalcActualCaptionAppearance(HideSelection);
			if (header.RotateCaption)
				DrawVerticalCaption(cache, header, captionAppearance);
			else
				DrawHorizontalCaption(cache, header, captionAppearance);
		}
		/// <summary>
		/// A cached layout is reused when its original bounds equal the requested bounds; only its
		/// colors are refreshed from the appearance, and the text and font are not re-measured.
		/// Otherwise the layout is calculated with ellipsis-character trimming forced on the
		/// appearance, and the appearance's own trimming is put back in finally.
		/// </summary>
		protected StringInfo CheckUpdateStringBounds(StringInfo info, GraphicsCache cache, CYMENEX.Utils.AppearanceObject obj, string text, Rectangle bounds) {
			if (info != null && info.OriginalBounds == bounds) {
				info.UpdateAppearanceColors(obj);
				return info;
			}
			CYMENEX.Utils.Trimming originalTrimming = obj.TextOptions.Trimming;
			obj.TextOptions.Trimming = CYMENEX.Utils.Trimming.EllipsisCharacter;
			try {
				return StringPainter.Default.Calculate(cache, obj, text, bounds);
			}
			finally {
				obj.TextOptions.Trimming = originalTrimming;
			}
		}
		/// <summary>
		/// The layout is computed even for empty bounds, but it is drawn only when both width and
		/// height are positive. It is returned so the caller can store it on the header.
		/// </summary>
		protected StringInfo DrawHorizontalCaptionCore(GraphicsCache cache, StringInfo stringInfo, AppearanceObject appearance, string caption, Rectangle bounds) {
			stringInfo = CheckUpdateStringBounds(stringInfo, cache, appearance, caption, bounds);
			if (bounds.Width > 0 && bounds.Height > 0)
				StringPainter.Default.DrawString(cache, stringInfo);
			return stringInfo;
		}
		/// <summary>
		/// No separator in the base painter; the ultra-flat painter fills the separator rectangle.
		/// </summary>
		protected virtual void DrawSeparator(GraphicsCache cache, SchedulerHeader header) {
		}
	}
	#endregion
	#region SchedulerHeaderSkinPainter
	/// <summary>
	/// Header painter whose metrics, borders, paddings and colors come from the LookAndFeel skin
	/// and its scheduler options.
	/// </summary>
	public class SchedulerHeaderSkinPainter : SchedulerHeaderPainter {
		public SchedulerHeaderSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft) {
			LookAndFeel = lookAndFeel;
		}
		public override int HeaderSeparatorWidth { get { return 0; } }
		/// <summary>
		/// One DPI-scaled line of overlap when the skin asks for a horizontal offset, otherwise 0.
		/// VerticalOverlap follows the same rule.
		/// </summary>
		public override int HorizontalOverlap {
			get {
				if (SkinPainterHelper.GetSkinBooleanProperty(LookAndFeel, SchedulerSkins.OptHeaderRequireHorzOffset))
					return ScaleDPI.ScaleHLine(1);
				return 0;
			}
		}
		public override int VerticalOverlap {
			get {
				if (SkinPainterHelper.GetSkinBooleanProperty(LookAndFeel, SchedulerSkins.OptHeaderRequireVertOffset))
					return ScaleDPI.ScaleVLine(1);
				return 0;
			}
		}
		/// <summary>
		/// Element caching follows the skin option for painting resource headers with the resource
		/// color.
		/// </summary>
		public override bool ShouldCacheSkinElementInfo { get { return SkinPainterHelper.GetSkinBooleanProperty(LookAndFeel, SchedulerSkins.OptPaintResourceHeaderWithResourceColor); } }
		protected internal override bool DrawFullCellSelection { get { return SkinPainterHelper.GetSkinBooleanProperty(LookAndFeel, SchedulerSkins.OptDrawFullCellSelection); } }
		public UserLookAndFeel LookAndFeel { get; set; }
		#region Adjust forecolor
		/// <summary>
		/// Loaded once per skin and key. It is Color.Empty when the skin has no value, and
		/// AdjustForeColor treats that as no adjustment.
		/// </summary>
		internal Color HeaderAlternateForeColor {
			get {
				return SchedulerSkinManager.GetOrLoadSkinValue<Color>(LookAndFeel, SchedulerSkins.HeaderAlternateForeColor,
					skin => skin.Properties.GetColor(SchedulerSkins.HeaderAlternateForeColor, Color.Empty));
			}
		}
		/// <summary>
		/// The skin value, or 200 when the skin does not define one.
		/// </summary>
		internal int AlternateForeColorThreshold {
			get { return SkinPainterHelper.GetSkinIntegerProperty(LookAndFeel, SchedulerSkins.HeaderAlternateForeColorThreshold, 200); }
		}
		#endregion
		#region GetBorderSize
		/// <summary>
		/// Zero when the header has no left border or when the skin element or its thin border is
		/// missing; otherwise the thin border's left width. The right side follows the same rule.
		/// </summary>
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			if (!viewInfo.HasLeftBorder) return 0;
			return GetHeaderBorder(viewInfo)?.Thin?.Left ?? 0;
		}
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) {
			if (!viewInfo.HasRightBorder) return 0;
			return GetHeaderBorder(viewInfo)?.Thin?.Right ?? 0;
		}
		/// <summary>
		/// Only day headers flagged ShouldHaveTopBorder get a top border, sized by a DPI-scaled
		/// skin integer that defaults to 0. Skinned headers have no bottom border.
		/// </summary>
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			DayHeader dayHeader = viewInfo as DayHeader;
			if ((dayHeader != null) && dayHeader.ShouldHaveTopBorder)
				return SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptHeaderTopBorderSize, 0, ScaleDPI);
			return 0;
		}
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		#endregion
		#region GroupSeparator sizes
		/// <summary>
		/// The separator element is measured at its minimum bounds with an empty rectangle: the
		/// height for horizontal separators, the width for vertical ones.
		/// </summary>
		public override int GetHorizontalGroupSeparatorHeight(GraphicsCache cache) {
			SkinElementInfo skinElementInfo = GetSkinElementInfo(SchedulerSkins.SkinGroupSeparatorHorizontal, Rectangle.Empty);
			return ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, skinElementInfo).Height;
		}
		public override int GetVerticalGroupSeparatorWidth(GraphicsCache cache) {
			SkinElementInfo skinElementInfo = GetSkinElementInfo(SchedulerSkins.SkinGroupSeparatorVertical, Rectangle.Empty);
			return ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, skinElementInfo).Width;
		}
		#endregion
		#region GetPadding
		/// <summary>
		/// The skin content padding of the header's element; 0 when the skin defines none.
		/// </summary>
		public override int GetContentLeftPadding(SchedulerHeader header) {
			SkinPaddingEdges paddings = GetHeaderMargins(header);
			return paddings != null ? paddings.Left : 0;
		}
		public override int GetContentRightPadding(SchedulerHeader header) {
			SkinPaddingEdges paddings = GetHeaderMargins(header);
			return paddings != null ? paddings.Right : 0;
		}
		public override int GetContentTopPadding(SchedulerHeader header) {
			SkinPaddingEdges paddings = GetHeaderMargins(header);
			return paddings != null ? paddings.Top : 0;
		}
		public override int GetContentBottomPadding(SchedulerHeader header) {
			SkinPaddingEdges paddings = GetHeaderMargins(header);
			return paddings != null ? paddings.Bottom : 0;
		}
		#endregion
		internal override SkinElement PrepareCachedSkinElement(ColoredSkinElementCache coloredSkinElementCache, SchedulerHeader header, Color color) {
			// The name is resolved with true, so the selection state of the header does not change
			// which element is cached.
			string elementName = header.CalcActualSkinElementName(true);
			return coloredSkinElementCache.GetSkinElement(elementName, color, LookAndFeel);
		}
		protected internal override void AdjustForeColor(SchedulerHeader header) {
			// The whole adjustment runs under the global skin lock. Nothing changes when the skin
			// has no alternate fore color.
			lock (SchedulerSkinManager.GlobalLock) {
				if (HeaderAlternateForeColor.IsEmpty)
					return;
				Color adjustedColor = SkinPainterHelper.CalculateForeColor(header.CachedSkinElement,
					header.Appearance.HeaderCaption.GetForeColor(),
					HeaderAlternateForeColor, AlternateForeColorThreshold);
				// An empty result leaves the colors alone. Otherwise the same color goes to both
				// the normal and the alternate caption appearance, so the two stay consistent.
				if (!adjustedColor.IsEmpty) {
					header.Appearance.HeaderCaption.ForeColor = adjustedColor;
					header.Appearance.AlternateHeaderCaption.ForeColor = adjustedColor;
				}
			}
		}
		protected internal override void DrawBackground(GraphicsCache cache, SchedulerHeader header) {
			// Headers that can highlight today skip the background unless drawing below the
			// highlight is allowed.
			if (header.CanHighlightToday && !header.AllowDrawBackgroundBelowHighlightToday)
				return;
			SkinElementInfo el;
			// An unselected header with a cached skin element draws it at Bounds. Selected headers
			// and headers without a cached element resolve the element by name.
			if (!header.Selected && header.CachedSkinElement != null)
				el = GetSkinElementInfo(header.CachedSkinElement, header.Bounds);
			else {
				string elementName = header.CalcActualSkinElementName(HideSelection);
				SkinBorder border = GetHeaderBorder(header);
				Rectangle bounds = header.ScrollBounds;
				// Each side where the header has no border of its own gets the skin's thin border
				// width as an inset, and sides with their own border get 0. For a thin border of 1
				// on each side and a header with only a right border, the insets are left 1, right
				// 0, top 1, bottom 1.
				if (border != null && border.HasThin) {
					Padding skinInsets = new Padding() {
						Left = header.HasLeftBorder ? 0 : border.Thin.Left,
						Right = header.HasRightBorder ? 0 : border.Thin.Right,
						Top = header.HasTopBorder ? 0 : border.Thin.Top,
						Bottom = header.HasBottomBorder ? 0 : border.Thin.Bottom
					};
					bounds = RectangleHelper.Inflate(bounds, skinInsets);
				}
				el = GetSkinElementInfo(elementName, bounds);
				// The element uses its left and right borders only where the header has them.
				el.UseBorderLeft = header.HasLeftBorder;
				el.UseBorderRight = header.HasRightBorder;
			}
			// The border state is set on whichever element was chosen before it is painted.
			UpdateElementState(el, header);
			DrawBackgroundCore(cache, el);
		}
		protected virtual void DrawBackgroundCore(GraphicsCache cache, CYMENEX.Skins.SkinElementInfo el) {
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, el);
		}
		protected virtual void UpdateElementState(CYMENEX.Skins.SkinElementInfo el, SchedulerHeader header) {
			SkinPainterHelper.UpdateBorderState(el, header);
		}
		/// <summary>
		/// The skin painter resolves the caption appearance with true, ignoring HideSelection.
		/// </summary>
		protected internal override AppearanceObject GetActualCaptionAppearance(SchedulerHeader header) {
			return header.CalcActualCaptionAppearance(true);
		}
		protected SkinElementInfo GetSkinElementInfo(string skinElementName, Rectangle bounds) {
			return GetSkinElementInfo(LookAndFeel, skinElementName, bounds);
		}
		/// <summary>
		/// Skinned headers draw no underline.
		/// </summary>
		protected internal override void DrawUnderline(GraphicsCache cache, SchedulerHeader header) {
		}
		/// <summary>
		/// Left, top and right borders use the matching color of the skin border over the header's
		/// border rectangles. The bottom border is not drawn, and a missing skin border draws
		/// nothing.
		/// </summary>
		protected override void DrawLeftBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			SkinBorder border = GetHeaderBorder(viewInfo);
			if (border != null)
				DrawBorderCore(cache, border.Left, viewInfo.LeftBorderBounds);
		}
		protected override void DrawTopBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			SkinBorder border = GetHeaderBorder(viewInfo);
			if (border != null)
				DrawBorderCore(cache, border.Top, viewInfo.TopBorderBounds);
		}
		protected override void DrawRightBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			SkinBorder border = GetHeaderBorder(viewInfo);
			if (border != null)
				DrawBorderCore(cache, border.Right, viewInfo.RightBorderBounds);
		}
		protected override void DrawBottomBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected virtual void DrawBorderCore(CYMENEX.Utils.Drawing.GraphicsCache cache, Color color, Rectangle bounds) {
			// Sides with an empty skin color are not filled.
			if (color == Color.Empty) return;
			cache.FillRectangle(color, bounds);
		}
		/// <summary>
		/// An explicit color wins. Without one, the skin element's fore color is used, or the empty
		/// default when the element is missing.
		/// </summary>
		protected internal override Color GetHeaderForeColor(string skinElementName, Color defaultColor) {
			if (defaultColor != Color.Empty)
				return defaultColor;
			SkinElement el = SkinPainterHelper.GetSkinElement(LookAndFeel, skinElementName);
			if (el == null)
				return defaultColor;
			return el.Color.GetForeColor();
		}
		/// <summary>
		/// Once the element exists its font size replaces the default, truncated to an integer.
		/// </summary>
		protected internal override int GetFontSizeDelta(string skinElementName, int defaultFontSizeDelta) {
			SkinElement el = SkinPainterHelper.GetSkinElement(LookAndFeel, skinElementName);
			if (el == null)
				return defaultFontSizeDelta;
			return (int)el.Color.FontSize;
		}
		protected internal override bool GetHeaderFontBold(string skinElementName, bool defaultFontBold) {
			SkinElement el = SkinPainterHelper.GetSkinElement(LookAndFeel, skinElementName);
			if (el == null) return defaultFontBold;
			return el.Color.FontBold;
		}
		protected internal override Color GetCellHeaderForeColor(string skinElementName, Color defaultColor) {
			// The cache key is the element name plus "_Color". The value is read from the skin
			// properties under the plain element name, falling back to the given default.
			return SchedulerSkinManager.GetOrLoadSkinValue<Color>(LookAndFeel, skinElementName + "_Color", skin => skin.Properties.GetColor(skinElementName, defaultColor));
		}
		/// <summary>
		/// Returns null for view infos that are not scheduler headers and for headers whose element
		/// is not in the skin; callers treat null as no border.
		/// </summary>
		protected internal virtual SkinBorder GetHeaderBorder(BorderObjectViewInfo borderInfo) {
			SchedulerHeader header = borderInfo as SchedulerHeader;
			if (header == null) return null;
			SkinElement el = SkinPainterHelper.GetSkinElement(LookAndFeel, header.SkinElementName);
			if (el == null) return null;
			return el.Border;
		}
		protected internal override bool ShouldSkipHeaderElementCache(SchedulerHeader header) {
			if (!header.Alternate)
				return false;
			return !SkinPainterHelper.GetSkinBooleanProperty(LookAndFeel, SchedulerSkins.OptUseHeaderAlternateColorization);
		}
		protected internal override bool ShouldCorrectBottomLine() {
			// Looks up the all-day area element and checks the bottom sizing margin of its image.
			SkinImage image = SkinPainterHelper.GetSkinElement(LookAndFeel, SchedulerSkins.SkinAllDayArea).Image;
			if (image == null)
				return false;
			return image.GetSizingMargins(false).Bottom == 0;
		}
		/// <summary>
		/// Content paddings of the header's skin element, scaled for DPI.
		/// </summary>
		SkinPaddingEdges GetHeaderMargins(SchedulerHeader header) {
			return CYMENEX.XtraScheduler.Drawing.SchedulerHeaderSkinPainter.GetSkinContentPaddings(LookAndFeel, header.SkinElementName, ScaleDPI);
		}
		protected override void DrawCore(GraphicsCache cache, SchedulerHeader header) {
			base.DrawCore(cache, header);
		}
		/// <summary>
		/// Hands the skin look and feel to the HTML wrapper.
		/// </summary>
		protected override UserLookAndFeel GetUserLookAndFeel() {
			return LookAndFeel;
		}
		/// <summary>
		/// The skin painter draws no bottom highlight-today border.
		/// </summary>
		protected override bool SupportBottomHighlightTodayBorder { get { return false; } }
	}
	#endregion
	#region SchedulerHeaderUltraFlatPainter
	/// <summary>
	/// Ultra-flat style: each border is 1 pixel and the separator is 1 pixel, all filled with the
	/// caption appearance's border brush. The border methods cast the view info to SchedulerHeader,
	/// so any other view info type throws InvalidCastException.
	/// </summary>
	public class SchedulerHeaderUltraFlatPainter : SchedulerHeaderPainter {
		public override int HeaderSeparatorWidth { get { return 1; } }
		public SchedulerHeaderUltraFlatPainter(bool isRightToLeft) : base(isRightToLeft) { }
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		protected override void DrawSeparator(GraphicsCache cache, SchedulerHeader header) {
			// The separator is filled at its scrolled rectangle with the same brush as the
			// borders.
			cache.FillRectangle(header.Appearance.HeaderCaption.GetBorderBrush(cache), header.ScrollSeparatorBounds);
		}
		protected override void DrawTopBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			SchedulerHeader header = (SchedulerHeader)viewInfo;
			cache.FillRectangle(header.Appearance.HeaderCaption.GetBorderBrush(cache), header.TopBorderBounds);
		}
		protected override void DrawBottomBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			SchedulerHeader header = (SchedulerHeader)viewInfo;
			cache.FillRectangle(header.Appearance.HeaderCaption.GetBorderBrush(cache), header.BottomBorderBounds);
		}
		protected override void DrawLeftBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			SchedulerHeader header = (SchedulerHeader)viewInfo;
			cache.FillRectangle(header.Appearance.HeaderCaption.GetBorderBrush(cache), header.LeftBorderBounds);
		}
		protected override void DrawRightBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			SchedulerHeader header = (SchedulerHeader)viewInfo;
			cache.FillRectangle(header.Appearance.HeaderCaption.GetBorderBrush(cache), header.RightBorderBounds);
		}
	}
	#endregion
}
