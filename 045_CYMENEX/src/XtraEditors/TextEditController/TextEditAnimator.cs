/*
 * Animates a text editor's floating label, caret and selection highlight. Each running animation
 * is kept in the shared XtraAnimator.Current and is found by the pair of this instance and one of
 * the static id objects below. To restart an animation, the code removes the old info and adds a
 * new one seeded from the old one's current value, so the motion continues without a jump. The
 * label is drawn from two cached bitmaps, a large one and a small one, blended by the animation
 * progress. These bitmaps are rebuilt when the content width or background changes and are
 * released on Dispose. Focus and key-press timestamps decide whether a caret move is animated and
 * how long it lasts.
 */
using CYMENEX.DXResources;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.DPI;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Tokenization;
using CYMENEX.XtraEditors.Utils;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.LookAndFeel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.XtraEditors.Ifaces;
using CYMENEX.Data.Utils;
using CYMENEX.XtraEditors.TextEditController.Drawing;
using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;
using System.Windows.Forms;

using SL = CYMENEX.Skins.SkinElementState;
using XP = CYMENEX.Skins.SkinElementInfo;
using CYMENEX.XtraEditors.TextEditController.Caret;
using CYMENEX.XtraEditors.TextEditController.Rendering;
using System.Linq;
using CYMENEX.XtraEditors.TextEditCore.Animations;

namespace CYMENEX.XtraEditors.TextEditController {
	class TextEditAnimator : ISupportXtraAnimation, IDisposable {
		/// <summary>
		/// The id objects are compared only by reference; each one, paired with this instance,
		/// names one kind of animation in XtraAnimator.Current.
		/// </summary>
		static readonly object BlinkAnimationId = new object();

		static readonly object TextBoundsAnimationId = new object();
		static readonly object SelectionAnimationId = new object();
		internal static readonly int SelectionAnimationLength = 70;
		static readonly object CaretMoveAnimationId = new object();
		/// <summary>
		/// For this long after focus is gained, measured in SmoothAnimationInfo.GetTime units,
		/// caret moves jump instead of sliding (see IsAnimationOnGotFocus).
		/// </summary>
		static readonly int FocusDelay = 300;
		/// <summary>
		/// If the last key press was longer ago than this, a caret move lasts 50; otherwise it
		/// lasts 10, so caret moves stay short while typing.
		/// </summary>
		static readonly int TextTypeAnimationDelay = 200;
		public TextEditAnimator(TextEditController owner) {
			Owner = owner;
		}
		public TextEditController Owner { get; set; }
		/// <summary>
		/// Moves the label either to the focused spot (top of the focus rect plus its thin border,
		/// progress 0) or to the unfocused spot (text bottom, progress 1). When the editor has text
		/// or the label is held, any running label animation is dropped and no new one starts. A
		/// running animation hands over its current location and progress, so reversing focus
		/// mid-way continues from where the label is.
		/// </summary>
		public void RunLabelAnimation(bool gotFocus) {
			if(!Owner.HasLabel)
				return;
			TextBoundsAnimationInfo info = XtraAnimator.Current.Get(this, TextBoundsAnimationId) as TextBoundsAnimationInfo;
			if(Owner.Document.HasText || Owner.HoldLabel) {
				if(info != null) XtraAnimator.Current.Animations.Remove(info);
				return;
			}
			var val = gotFocus ? 0f : 1f;
			var yPosGotFocus = Owner.Owner.Instance.ViewInfo.FocusRect.Y + Owner.Owner.FocusRectThin;
			var yPosLostFocus = Owner.ViewInfo.TextBounds.Bottom;
			// Lifts the unfocused spot by the large bitmap's height so that the bitmap's bottom
			// edge sits on the text bottom.
			if(NullValueLargeBitmap != null)
				yPosLostFocus -= NullValueLargeBitmap.Height;
			var location = gotFocus ? new PointF(GetLabelPosition(), yPosGotFocus) : new PointF(GetLabelPosition(), yPosLostFocus);
			float initialProgress; PointF initialLocation;
			if(info != null) {
				info.GetValue(out initialLocation, out initialProgress);
				XtraAnimator.Current.Animations.Remove(info);
			}
			else {
				// With no running animation, the move starts from the opposite end: the unfocused
				// spot when gaining focus, and the focused spot when losing it.
				initialProgress = gotFocus ? 1f : 0f;
				initialLocation = gotFocus ? new PointF(GetLabelPosition(), yPosLostFocus) : new PointF(GetLabelPosition(), yPosGotFocus);
			}
			TextBoundsAnimationInfo animationInfo = new TextBoundsAnimationInfo(this, TextBoundsAnimationId, 70, initialLocation, location, initialProgress, val);
			XtraAnimator.Current.AddAnimation(animationInfo);
		}
		/// <summary>
		/// A running label animation takes priority. Otherwise a labelled editor that is focused,
		/// has text or holds its label yields the raised spot with progress 0. Every other case,
		/// including an editor with no label, yields the lowered spot with progress 1.
		/// </summary>
		public void GetLabelParams(bool editorContainsText, out PointF location, out float progress) {
			TextBoundsAnimationInfo textBoundsAnimationInfo = XtraAnimator.Current.Get(this, TextBoundsAnimationId) as TextBoundsAnimationInfo;
			if(textBoundsAnimationInfo != null) {
				textBoundsAnimationInfo.GetValue(out location, out progress);
				return;
			}
			// Focus on the related control counts as focus, so moving there keeps the label
			// raised.
			bool isFocused = Owner.Owner.Instance.Focused || Owner.Owner.RelativeControlFocused;
			int yPosGotFocus;
			if(Owner.HasLabel) {
				if(isFocused || editorContainsText || Owner.HoldLabel) {
					yPosGotFocus = Owner.Owner.Instance.ViewInfo.FocusRect.Y + Owner.Owner.FocusRectThin;
					location = new PointF(GetLabelPosition(), yPosGotFocus);
					progress = 0;
					return;
				}
			}
			int offset = NullValueLargeBitmap == null ? 0 : NullValueLargeBitmap.Height;
			float x = GetLabelPosition();
			int y = Owner.ViewInfo.TextBounds.Bottom - offset;
			location = new PointF(x, y);
			progress = 1;
		}
		/// <summary>
		/// Returns the label's x anchor. For bounds with X 10 and Width 100, Center gives 60, Far
		/// gives 110 and Near gives 10. DrawLabelBitmap then shifts the image left by half its
		/// width or by its full width.
		/// </summary>
		int GetLabelPosition() {
			StringAlignment alignment = Owner.ActualTextPosition;
			Rectangle bounds = GetContentAreaBounds();
			if(alignment == StringAlignment.Center)
				return bounds.X + bounds.Width / 2;
			if(alignment == StringAlignment.Far)
				return bounds.Right;
			return bounds.X;
		}
		Bitmap NullValueLargeBitmap { get; set; }
		Bitmap NullValueSmallBitmap { get; set; }
		Color BitmapBackColor { get; set; }
		Rectangle GetContentAreaBounds() {
			Rectangle res = Owner.ViewInfo.TextAreaBounds;
			BaseEditViewInfo info = Owner.Owner.Instance.ViewInfo as BaseEditViewInfo;
			if(info == null)
				return res;
			return info.CheckAdvancedLabelBounds(res);
		}
		/// <summary>
		/// Crossfades between the large and small label bitmaps at the position and progress from
		/// GetLabelParams. The bitmaps are built on first use or after a size or colour change.
		/// </summary>
		public void DrawLabelBitmap(GraphicsCache cache, bool editorContainsText) {
			if(!Owner.LabelDocument.HasText)
				return;
			Rectangle labelBounds = GetContentAreaBounds();
			if(labelBounds.Width <= 0 || labelBounds.Height <= 0) return;
			ITextEditControllerOwner owner = Owner.Owner;
			Color color = owner.Instance.ViewInfo.PaintAppearance.GetBackColor();
			byte backgroundAlpha = color.A;
			// Flattens a translucent background onto the parent's colour so the bitmaps get an
			// opaque fill. For example, with alpha 128, R 255 over a parent R of 0: (255*128 +
			// 0*127)/255 = 128.
			if(backgroundAlpha != 255) {
				Color paretBackColor = LookAndFeelHelper.GetTransparentBackColor(owner.Instance.LookAndFeel, owner.Instance);
				int r = Math.Min(255, (color.R * backgroundAlpha + paretBackColor.R * (255 - backgroundAlpha)) / 255);
				int g = Math.Min(255, (color.G * backgroundAlpha + paretBackColor.G * (255 - backgroundAlpha)) / 255);
				int b = Math.Min(255, (color.B * backgroundAlpha + paretBackColor.B * (255 - backgroundAlpha)) / 255);
				color = Color.FromArgb(r, g, b);
			}
			// Cached bitmaps are discarded when the content width or the flattened background
			// colour no longer matches what they were rendered with.
			if(NullValueLargeBitmap != null) {
				if(NullValueLargeBitmap.Width != labelBounds.Width || color != BitmapBackColor)
					ReleaseAnimationBitmaps();
			}
			// Only the large bitmap is checked here, so ReleaseAnimationBitmaps must clear both
			// bitmaps together.
			if(NullValueLargeBitmap == null)
				CreateLabelBitmaps(cache, owner, color, labelBounds);
			PointF location; float progress;
			GetLabelParams(editorContainsText, out location, out progress);
			// Interpolates the drawn size between the two bitmaps. With a small width of 60, a
			// large width of 100 and progress 0.5, the width is 60 + 40*0.5 = 80.
			float imageWidth = NullValueSmallBitmap.Width + (NullValueLargeBitmap.Width - NullValueSmallBitmap.Width) * progress;
			float imageHeight = NullValueSmallBitmap.Height + (NullValueLargeBitmap.Height - NullValueSmallBitmap.Height) * progress;
			if(Owner.ActualTextPosition == StringAlignment.Far)
				location.X -= imageWidth;
			if(Owner.ActualTextPosition == StringAlignment.Center)
				location.X -= (int)(imageWidth / 2);
			ColorMatrix colorMatrix = new ColorMatrix() { Matrix33 = progress };
			// At progress 0 the label is fully raised, so the small bitmap is drawn alone at its
			// natural size without blending.
			if(progress == 0) {
				SizeF size = NullValueSmallBitmap.Size;
				cache.DrawImage(NullValueSmallBitmap, new RectangleF(location, size), new RectangleF(PointF.Empty, size), GraphicsUnit.Pixel);
				return;
			}
			// The three points give the upper-left, upper-right and lower-left corners of the
			// destination. Both bitmaps are scaled into the same interpolated rectangle: the large
			// one at alpha progress and the small one at 1 - progress.
			var points = new PointF[] { location, new PointF(location.X + imageWidth, location.Y), new PointF(location.X, location.Y + imageHeight) };
			cache.DrawImage(NullValueLargeBitmap, points, new RectangleF(Point.Empty, NullValueLargeBitmap.Size), colorMatrix);
			colorMatrix.Matrix33 = 1 - progress;
			cache.DrawImage(NullValueSmallBitmap, points, new RectangleF(Point.Empty, NullValueSmallBitmap.Size), colorMatrix);
		}
		/// <summary>
		/// Renders the label document lines into bitmap space. Y is the scrolled position relative
		/// to the label bounds, clamped at 0, and X is the full width for far-positioned text,
		/// otherwise 0.
		/// </summary>
		void DrawLabelCore(GraphicsCache cache, UniscribeTextProvider provider, Color color, Rectangle labelBounds) {
			Point scrolledPosition = provider.GetScrolledTextPosition();
			scrolledPosition.Y = Math.Max(scrolledPosition.Y - labelBounds.Y, 0);
			scrolledPosition.X = provider.IsFarTextPosition ? (labelBounds.Width) : 0;
			provider.DrawDocument(cache, Owner.ViewInfo.EditController.LabelDocument.Lines, color, labelBounds.Width, scrolledPosition, false);
		}
		/// <summary>
		/// Renders the label twice at the content width. The large bitmap uses LabelAppearance,
		/// falling back to NullValuePromptForeColor and the editor font. The small bitmap then
		/// applies any ShiftedLabelAppearance overrides on top of those settings.
		/// </summary>
		void CreateLabelBitmaps(GraphicsCache cache, ITextEditControllerOwner owner, Color backColor, Rectangle labelBounds) {
			Color foreColor = owner.NullValuePromptForeColor;
			var options = owner.Options;
			AppearanceObject info = options.LabelAppearance;
			if(info.Options.UseForeColor)
				foreColor = info.ForeColor;
			// The lambda captures the foreColor variable, not its value, so a colour assigned from
			// ShiftedLabelAppearance below is used when the small bitmap is drawn.
			var action = new Action<GraphicsCache>((gCache) => DrawLabelCore(gCache, NullDocumentTextProvider, foreColor, labelBounds));
			var font = Owner.TextProvider.FontMetrics.Font;

			// mframeBold is passed as SetFontCore's second argument. It comes from
			// MakeLabelUseRegularStyleFont only when the label appearance does not supply a font.
			bool mframeBold = false;
			if(info.Options.UseFont)
				font = info.GetFont();
			else 
				mframeBold = Owner.Owner.MakeLabelUseRegularStyleFont;
			
			NullDocumentTextProvider.SetFontCore(font, mframeBold); 

			HorzAlignment alignment = info.Options.UseTextOptions ? info.TextOptions.HAlignment : HorzAlignment.Default;
			NullDocumentTextProvider.SetHAlignment(alignment);
			// Requires the label document to have at least one line.
			Owner.LabelDocument.Lines[0].IsPromptText = true;
			// The label lines must be laid out again after the font and alignment change, or they
			// would be drawn with stale layout.
			UpdateLabelDocument(cache);
			// Stored so DrawLabelBitmap can detect a background change and rebuild the bitmaps.
			BitmapBackColor = backColor;
			int width = labelBounds.Width;
			int height = cache.CalcDefaultTextSize(font).Height;
			NullValueLargeBitmap = ElementBitmapPainter.Draw(action, new Size(width, height), Point.Empty, null, backColor, false, null);
			info = options.ShiftedLabelAppearance;
			if(info.Options.UseForeColor)
				foreColor = info.ForeColor;
			// Without a shifted font, the small bitmap keeps the large font and height and differs
			// only in colour or alignment.
			if(info.Options.UseFont) {
				font = info.GetFont();
				NullDocumentTextProvider.SetFontCore(font, false);
				height = cache.CalcDefaultTextSize(font).Height;
			}
			if(info.Options.UseTextOptions) {
				NullDocumentTextProvider.SetHAlignment(info.TextOptions.HAlignment);
			}
			UpdateLabelDocument(cache);
			NullValueSmallBitmap = ElementBitmapPainter.Draw(action, new Size(width, height), Point.Empty, null, backColor, false, null);
			// When the skin draws its own background element, the fill colour is keyed out so the
			// skin shows through both bitmaps.
			if(Owner.ElementsLookAndFeel.ContainsBackgroundElement(Owner.ViewInfo.LookAndFeel.ActiveLookAndFeel)) {
				NullValueLargeBitmap.MakeTransparent(backColor);
				NullValueSmallBitmap.MakeTransparent(backColor);
			}
		}
		/// <summary>
		/// Drops cached layout and marks the label document dirty, so RecalcLines measures it again
		/// with the label's own text provider.
		/// </summary>
		void UpdateLabelDocument(GraphicsCache cache) {
			Owner.LabelDocument.ResetCache();
			Owner.LabelDocument.IsDirty = true;
			Owner.InputHandler.RecalcLines(cache, Owner.LabelDocument, NullDocumentTextProvider);
		}
		public void CheckSelectionAnimation() {
			TextSelectionAnimationInfo info = XtraAnimator.Current.Get(this, SelectionAnimationId) as TextSelectionAnimationInfo;
			if(info == null) return;
			info.CheckUpdate();
		}
		/// <summary>
		/// Draws the selection and returns the rectangles it treats as selected. A finished
		/// animation is removed first. Without an animation, each non-empty stored rectangle is
		/// drawn at full opacity. During an animation, each animated rectangle is drawn at its
		/// opacity, and only those above 0.5 opacity are returned.
		/// </summary>
		internal List<RectangleF> DrawSelection(GraphicsCache cache, SkinElement element) {
			TextSelectionAnimationInfo info = XtraAnimator.Current.Get(this, SelectionAnimationId) as TextSelectionAnimationInfo;
			if(info != null && info.ShouldRemoveSelectionAnimation()) {
				XtraAnimator.Current.Animations.Remove(info);
				info = null;
			}
			List<RectangleF> selectedBounds = new List<RectangleF>();
			if(SelectedRects == null)
				return selectedBounds;
			if(!AllowSelectionAnimation || info == null) {
				for(int i = 0; i < SelectedRects.Count; i++) {
					RectangleF bounds = SelectedRects[i];
					if(bounds.Width <= 0 || bounds.Height <= 0)
						continue;
					DrawSelectionCore(cache, element, bounds, 1f);
					selectedBounds.Add(bounds);
				}
				return selectedBounds;
			}
			for(int i = 0; i < info.Animations.Count; i++) {
				TextSelectionAnimation animation = info.Animations[i];
				List<RectangleF> bounds = info.GetBounds(animation);
				float opacity = info.GetOpacity(animation);
				for(int j = 0; j < bounds.Count; j++) {
					RectangleF currentBounds = bounds[j];
					if(currentBounds.Width <= 0 || currentBounds.Height <= 0)
						continue;
					DrawSelectionCore(cache, element, currentBounds, opacity);
					if(opacity > 0.5)
						selectedBounds.Add(currentBounds);
				}
			}
			return selectedBounds;
		}
		/// <summary>
		/// Has three paths. With no skin element and an explicit selection colour, it fills with
		/// that colour. With no element and no colour, it fills with the skin's selection back
		/// colour. With an element, it paints the skin element, faded through a colour matrix when
		/// opacity is below 1.
		/// </summary>
		void DrawSelectionCore(GraphicsCache cache, SkinElement element, RectangleF bounds, float opacity) {
			if(bounds.Width <= 0 || bounds.Height <= 0)
				return;
			Color selectionColor = Owner.ViewInfo.GetOptionsSelectionColor();
			UserLookAndFeel lookAndFeel = Owner.ViewInfo.LookAndFeel.ActiveLookAndFeel;
			if(element == null) {
				if(selectionColor != Color.Empty) {
					FillSelectionRectangle(cache, bounds, opacity, selectionColor);
					return;
				}
				element = CommonSkins.GetSkin(lookAndFeel)[CommonSkins.SkinSelection];
				if(element == null)
					return;
				// The -1 default marks the property as absent; only a positive value scales
				// opacity. For example, 128 scales it by 128/255, about 0.5, and forces the
				// colour's alpha to 255.
				int addition = element.Properties.GetInteger(CommonSkins.SkinSelectionOpacity, -1);
				Color addColor = element.Color.GetBackColor();
				if(addition > 0) {
					opacity *= (addition / 255f);
					addColor = Color.FromArgb(255, addColor);
				}
				FillSelectionRectangle(cache, bounds, opacity, addColor);
				return;
			}
			XP info = new XP(element, Rectangle.Round(bounds));
			info.ImageIndex = Owner.ViewInfo.ElementsLookAndFeel.ImageIndex;
			info.State = Owner.ViewInfo.ElementsLookAndFeel.State;
			if(opacity < 1) {
				info.ColorMatrix = new ColorMatrix() { Matrix33 = opacity };
			}
			// The colorizer is created from the selection colour mapped to the current skin and is
			// disposed right after painting.
			Color dxSkinColor = DXSkinColorHelper.GetDXSkinColor(selectionColor, lookAndFeel.SkinName, "");
			SkinElementCustomColorizer colorizer = null;
			if(!dxSkinColor.IsEmpty)
				colorizer = SkinElementCustomColorizer.CreateSkinElementColorizer(dxSkinColor, false);
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
			if(colorizer != null)
				colorizer.Dispose();
		}
		void FillSelectionRectangle(GraphicsCache cache, RectangleF bounds, float opacity, Color color) {
			// Scales the colour's own alpha; A 200 at opacity 0.5 becomes 100.
			Color newColor = Color.FromArgb((int)(color.A * opacity), color);
			cache.FillRectangle(newColor, bounds);
		}
		List<RectangleF> SelectedRects { get; set; }
		/// <summary>
		/// Default defers to the global WindowsFormsSettings.AnimationMode; EnableAll or Default
		/// turn animation on.
		/// </summary>
		bool AllowSelectionAnimation {
			get {
				var val = Owner.Owner.Options.AllowSelectionAnimation;
				if(val == DefaultBoolean.Default)
					return WindowsFormsSettings.AnimationMode == AnimationMode.EnableAll || WindowsFormsSettings.AnimationMode == AnimationMode.Default;
				return val == DefaultBoolean.True;
			}
		}
		internal bool AllowCaretAnimation {
			get {
				var val = Owner.Owner.Options.AllowCaretAnimation;
				if(val == DefaultBoolean.Default)
					return WindowsFormsSettings.AnimationMode == AnimationMode.EnableAll || WindowsFormsSettings.AnimationMode == AnimationMode.Default;
				return val == DefaultBoolean.True;
			}
		}
		/// <summary>
		/// Stores new selection rectangles and, when animation is allowed, starts a transition from
		/// the previous set. A null list or disabled animation just replaces the rectangles. A list
		/// equal element by element to the current one returns early, so the animation is not
		/// restarted.
		/// </summary>
		public void SetSelectedRects(List<RectangleF> value, bool shouldAnimate) {
			if(!AllowSelectionAnimation || value == null) {
				SelectedRects = value;
				return;
			}
			if(SelectedRects != null && SelectedRects.Count == value.Count) {
				bool isEqual = true;
				for(int i = 0; i < SelectedRects.Count; i++) {
					if(SelectedRects[i] != value[i]) {
						isEqual = false;
						break;
					}
				}
				if(isEqual) return;
			}
			var prevValue = SelectedRects;
			SelectedRects = value;
			// An empty selection becomes one zero-width rectangle at the caret, so the highlight
			// collapses into the caret. The same list is stored in SelectedRects, which
			// DrawSelection skips because its width is 0.
			if(value.Count == 0) {
				RectangleF caretBounds = GetCaretBounds();
				caretBounds.Width = 0;
				value.Add(caretBounds);
			}
			// With shouldAnimate false, forceUpdate is true.
			AddSelectionAnimation(prevValue, value, !shouldAnimate);
		}
		/// <summary>
		/// A new animation info is first seeded with the previous rectangles through
		/// ForceUpdateAnimation, then updated towards the new ones, so the transition starts from
		/// the old selection.
		/// </summary>
		void AddSelectionAnimation(List<RectangleF> prevValue, List<RectangleF> newValue, bool forceUpdate) {
			TextSelectionAnimationInfo info = XtraAnimator.Current.Get(this, SelectionAnimationId) as TextSelectionAnimationInfo;
			if(info == null) {
				info = new TextSelectionAnimationInfo(this, SelectionAnimationId, SelectionAnimationLength);
				XtraAnimator.Current.AddAnimation(info);
				var boundsList = info.CreateListBoundsList(prevValue);
				info.ForceUpdateAnimation(boundsList);
			}
			info.UpdateAnimation(newValue, forceUpdate);
		}
		/// <summary>
		/// While a caret move animation runs, the caret is reported at the animated point instead
		/// of its real position.
		/// </summary>
		internal RectangleF GetCaretBounds() {
			var caret = Owner.Caret;
			CaretMoveAnimationInfo info = XtraAnimator.Current.Get(this, CaretMoveAnimationId) as CaretMoveAnimationInfo;
			return new RectangleF(
				info == null ? caret.Position : info.GetValue(),
				caret.Size
			);
		}
		/// <summary>
		/// Starts the blink animation when none exists and returns 0 for this frame. The blink
		/// starts only if the caret is created and visible.
		/// </summary>
		public float GetCaretOpacity() {
			TextEditCaretFadeAnimationInfo info = XtraAnimator.Current.Get(this, BlinkAnimationId) as TextEditCaretFadeAnimationInfo;
			if(info != null) return info.GetValue();
			AddBlinkAnimation();
			return 0.0f;
		}
		public void AddBlinkAnimation() {
			var isAnimatorRunned = XtraAnimator.Current.Get(this, BlinkAnimationId) != null;
			if(Owner.Caret.Created && Owner.Caret.Visible && !isAnimatorRunned) {
				TextEditCaretFadeAnimationInfo textEditCaretFadeAnimationInfo = new TextEditCaretFadeAnimationInfo(this, BlinkAnimationId, 500);
				XtraAnimator.Current.AddAnimation(textEditCaretFadeAnimationInfo);
			}
		}
		/// <summary>
		/// The move is skipped when caret animation is off, when prevValue.X equals int.MaxValue,
		/// or shortly after focus. A running move is replaced by one that starts from its current
		/// animated point, so quick successive moves chain smoothly.
		/// </summary>
		public void RunCaretMoveAnimation(PointF prevValue, PointF newValue) {
			if(!AllowCaretAnimation || prevValue.X == int.MaxValue || IsAnimationOnGotFocus)
				return;
			int length = SmoothAnimationInfo.GetTime() - LastTextTypeTime > TextTypeAnimationDelay ? 50 : 10;
			CaretMoveAnimationInfo animationInfo = XtraAnimator.Current.Get(this, CaretMoveAnimationId) as CaretMoveAnimationInfo;
			if(animationInfo == null) {
				animationInfo = new CaretMoveAnimationInfo(this, CaretMoveAnimationId, length, prevValue, newValue);
				XtraAnimator.Current.AddAnimation(animationInfo);
			}
			else {
				CaretMoveAnimationInfo newAnimationInfo = new CaretMoveAnimationInfo(this, CaretMoveAnimationId, length, animationInfo.GetValue(), newValue);
				XtraAnimator.Current.Animations.Remove(animationInfo);
				XtraAnimator.Current.AddAnimation(newAnimationInfo);
			}
		}
		/// <summary>
		/// Also true when no focus time has been recorded. For example, with focus at 1000 and the
		/// time now 1200, 200 &lt; 300, so the move is not animated.
		/// </summary>
		bool IsAnimationOnGotFocus {
			get {
				return ControlGotFocusTime.HasValue ? ((SmoothAnimationInfo.GetTime() - ControlGotFocusTime.Value) < FocusDelay) : true;
			}
		}
		internal long? ControlGotFocusTime { get; set; }
		long LastTextTypeTime { get; set; }
		public void OnControlGotFocus() {
			RunLabelAnimation(true);
			ResetCaretAndSelectionAnimation();
		}
		/// <summary>
		/// Losing focus to the related control leaves the label raised.
		/// </summary>
		public void OnControlLostFocus() {
			if(Owner.Owner.RelativeControlFocused)
				return;
			RunLabelAnimation(false);
		}
		/// <summary>
		/// Recording the focus time suppresses caret-move animation for FocusDelay, and it also
		/// forces the caret visible.
		/// </summary>
		public void ResetCaretAndSelectionAnimation() {
			ControlGotFocusTime = SmoothAnimationInfo.GetTime();
			RunCaretForceShowAnimation();
		}
		public void RemoveSelectionAnimation() {
			TextSelectionAnimationInfo info = XtraAnimator.Current.Get(this, SelectionAnimationId) as TextSelectionAnimationInfo;
			if(info != null) XtraAnimator.Current.Animations.Remove(info);
		}
		public void RemoveLabelAnimation() {
			TextBoundsAnimationInfo info = XtraAnimator.Current.Get(this, TextBoundsAnimationId) as TextBoundsAnimationInfo;
			if(info != null) XtraAnimator.Current.Animations.Remove(info);
		}
		public void RemoveCaretMoveAnimation() {
			CaretMoveAnimationInfo info = XtraAnimator.Current.Get(this, CaretMoveAnimationId) as CaretMoveAnimationInfo;
			if(info != null) XtraAnimator.Current.Animations.Remove(info);
		}
		/// <summary>
		/// Has an effect only while a blink animation is registered.
		/// </summary>
		protected internal void RunCaretForceShowAnimation() {
			TextEditCaretFadeAnimationInfo info = XtraAnimator.Current.Get(this, BlinkAnimationId) as TextEditCaretFadeAnimationInfo;
			if(info == null) return;
			info.ForceShow();
		}
		/// <summary>
		/// Each key press shows the caret and stamps the time that RunCaretMoveAnimation uses to
		/// pick the short duration.
		/// </summary>
		public void ProcessKeyDown() {
			RunCaretForceShowAnimation();
			LastTextTypeTime = SmoothAnimationInfo.GetTime();
		}
		internal void RemoveBlinkAnimation() {
			if(XtraAnimator.Current.Get(this, BlinkAnimationId) != null) {
				XtraAnimator.Current.Animations.Remove(this, BlinkAnimationId);
			}
		}
		/// <summary>
		/// Created lazily with the editor's font. CreateLabelBitmaps later sets the label's own
		/// font and alignment on it.
		/// </summary>
		UniscribeTextProvider nullDocumentTextProvider;
		protected internal UniscribeTextProvider NullDocumentTextProvider {
			get {
				if(nullDocumentTextProvider == null) {
					nullDocumentTextProvider = new UniscribeTextProvider(Owner);
					var font = Owner.TextProvider.FontMetrics.Font;
					nullDocumentTextProvider.SetFontCore(font, false);
				}
				return nullDocumentTextProvider;
			}
		}
		Control ISupportXtraAnimation.OwnerControl { get { return null; } }
		bool ISupportXtraAnimation.CanAnimate { get { return true; } }
		/// <summary>
		/// Releases only the cached label bitmaps.
		/// </summary>
		public void Dispose() {
			ReleaseAnimationBitmaps();
		}
		/// <summary>
		/// Clearing both bitmaps makes the next DrawLabelBitmap rebuild them.
		/// </summary>
		protected internal void ReleaseAnimationBitmaps() {
			if(NullValueSmallBitmap != null) {
				NullValueSmallBitmap.Dispose();
				NullValueSmallBitmap = null;
			}
			if(NullValueLargeBitmap != null) {
				NullValueLargeBitmap.Dispose();
				NullValueLargeBitmap = null;
			}
		}
	}
}
