/*
 * Lays out, hit-tests and drives a track bar context item made of a track, a draggable thumb,
 * optional zoom-in and zoom-out glyphs and an optional middle line. CalcViewInfo computes every
 * part in horizontal coordinates, converting a vertical item's bounds first and rotating the
 * results back. The thumb position comes from mapping the value linearly, or piecewise around
 * Middle, onto the track inset by half a thumb. Mouse and click handlers map positions back to
 * values through CurrentValue, which clamps to Minimum..Maximum, writes the button's Value and
 * marks the layout stale until the next CalcViewInfo.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.Skins;
using CYMENEX.Utils.Svg;

namespace CYMENEX.Utils {
	public class TrackBarContextButtonViewInfo : ContextItemViewInfo {

		static int distanceFromButtonsToTrack = 5;
		Rectangle trackBounds;
		Rectangle thumbBounds;
		Rectangle zoomInBounds;
		Rectangle zoomOutBounds;
		Rectangle middleLineBounds;
		Rectangle pointsRect;
		int currentValue;
		/// <summary>
		/// Set only at the end of CalcViewInfo and cleared whenever CurrentValue changes;
		/// CheckViewInfoCore treats the layout as current only while it is true.
		/// </summary>
		bool isReady;

		public TrackBarContextButtonViewInfo(TrackBarContextButton owner, ContextItemCollectionViewInfo collectionViewInfo)
			: base(owner, collectionViewInfo) {
			currentValue = owner.Value;
			zoomInBounds = zoomOutBounds = Rectangle.Empty;
			thumbBounds = trackBounds = middleLineBounds = Rectangle.Empty;
			isReady = false;
		}
		private TrackBarContextButton TrackBarButton { get { return Item as TrackBarContextButton; } }

		/// <summary>
		/// A value written to the button from outside makes CurrentValue differ from Value, so the
		/// cached layout counts as out of date even while isReady is still true.
		/// </summary>
		protected override bool CheckViewInfoCore(System.Drawing.Rectangle bounds) {
			return isReady && (CurrentValue == TrackBarButton.Value);
		}



		/// <summary>
		/// Gets or sets the current value of the track bar button.
		/// A value less than the button's Minimum is replaced with Minimum; a value greater than the button's Maximum is replaced with Maximum.
		/// </summary>
		public int CurrentValue {
			get {
				return currentValue;
			}
			set {
				// The equality test runs before clamping, so setting an out-of-range value while
				// already at the limit still stores the clamped number and calls
				// OnCurrentValueChanged again. With Minimum 0 and Maximum 100, setting 130 stores
				// 100.
				if(CurrentValue == value)
					return;
				if(value < Button.Minimum) value = Button.Minimum;
				if(value > Button.Maximum) value = Button.Maximum;
				currentValue = value;
				OnCurrentValueChanged();
			}
		}
		void OnCurrentValueChanged() {
			isReady = false;
			Button.Value = CurrentValue;
		}
		public TrackBarContextButton Button { get { return (TrackBarContextButton)Item; } }
		protected override ContextItemPainter CreatePainter() {
			return new TrackBarContextButtonPainter(this);
		}


		protected internal Image GetThumbImage() {
			return GetSkinElementImage(EditorsSkins.SkinContextItemTrackBarThumb, 0, false);
		}
		protected internal SkinElementInfo GetThumbInfo() {
			var skinForPaintInfo = EditorsSkins.GetSkin(DefaultSkinProvider.Default);

			SkinElementInfo thumbInfo = new SkinElementInfo(skinForPaintInfo[EditorsSkins.SkinContextItemTrackBarThumb], ThumbBounds);
			thumbInfo.ImageIndex = 0;
			if(GetAnimationType() == ContextAnimationType.OpacityAnimation)
				thumbInfo.ColorMatrix = GetImageColorMatrix();
			return thumbInfo;
		}

		protected internal Image GetZoomInButtonImage() {
			int imageIndex = 0;
			// Image index 0 is the normal state, 1 when the pointer is over this glyph and 2 when
			// it is pressed; the pressed test runs last, so it wins over hover.
			if(HitInfo != null)
				if(HitInfo.HitTest == ContextItemHitTest.ZoomInButton)
					imageIndex = 1;
			if(PressedInfo != null)
				if(PressedInfo.HitTest == ContextItemHitTest.ZoomInButton)
					imageIndex = 2;
			return GetSkinElementImage(EditorsSkins.SkinContextItemZoomInButton, imageIndex, true);
		}
		protected internal Image GetZoomOutButtonImage() {
			int imageIndex = 0;
			if(HitInfo != null)
				if(HitInfo.HitTest == ContextItemHitTest.ZoomOutButton)
					imageIndex = 1;
			if(PressedInfo != null)
				if(PressedInfo.HitTest == ContextItemHitTest.ZoomOutButton)
					imageIndex = 2;
			return GetSkinElementImage(EditorsSkins.SkinContextItemZoomOutButton, imageIndex, true);
		}
		protected internal Image GetTrackImage() {
			return GetSkinElementImage(EditorsSkins.SkinContextItemTrackBarTrack, 0, false);
		}

		protected internal SkinElementInfo GetTrackInfo() {
			var skinForPaintInfo = EditorsSkins.GetSkin(DefaultSkinProvider.Default);
			SkinElementInfo trackInfo = new SkinElementInfo(skinForPaintInfo[EditorsSkins.SkinContextItemTrackBarTrack], TrackBounds);
			trackInfo.ImageIndex = 0;

			if(GetAnimationType() == ContextAnimationType.OpacityAnimation)
				trackInfo.ColorMatrix = GetImageColorMatrix();
			return trackInfo;
		}


		protected internal Image GetMiddleLineImage() {
			SkinElement middleLineSkin = EditorsSkins.GetSkin(DefaultSkinProvider.Default)[EditorsSkins.SkinContextItemTrackBarMiddleLine];
			// The skin image is resized to the DPI-scaled minimum size before frame 0 is taken, so
			// the returned glyph and every size computed from it follow the current DPI.
			middleLineSkin.Image.ImageSize = ScaleSizeByDpi(middleLineSkin.Size.MinSize);

			return middleLineSkin.Image.GetImages().Images[0];
		}
		protected internal SkinElementInfo GetMiddleLineInfo() {
			var skinForPaintInfo = EditorsSkins.GetSkin(DefaultSkinProvider.Default);

			SkinElementInfo middleLineInfo = new SkinElementInfo(skinForPaintInfo[EditorsSkins.SkinContextItemTrackBarMiddleLine], MiddleLineBounds);
			middleLineInfo.ImageIndex = 0;
			if(GetAnimationType() == ContextAnimationType.OpacityAnimation)
				middleLineInfo.ColorMatrix = GetImageColorMatrix();
			return middleLineInfo;
		}



		protected internal Rectangle TrackBounds { get { return trackBounds; } }
		protected internal Rectangle ThumbBounds { get { return thumbBounds; } }
		protected internal Rectangle ZoomInButtonBounds { get { return zoomInBounds; } }
		protected internal Rectangle ZoomOutButtonBounds { get { return zoomOutBounds; } }
		protected internal Rectangle MiddleLineBounds { get { return middleLineBounds; } }
		protected internal int TrackWidth {
			get {
				// A button TrackWidth of -1 selects the 80-pixel default.
				if(Button.TrackWidth != -1) return Button.TrackWidth;
				return 80;
			}
		}
		protected Rectangle PointsRect { get { return pointsRect; } set { pointsRect = value; } }
		public bool IsThumbPressed { get { return PressedInfo != null && PressedInfo.HitTest == ContextItemHitTest.Thumb; } }
		public override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(PressedInfo.HitTest == ContextItemHitTest.Thumb) {
				Button.Value = CurrentValue;
			}
		}

		public override void OnMouseMove(MouseEventArgs e) {
			// While the thumb is held, each move maps the pointer's horizontal-layout X to a
			// value; the CurrentValue setter clamps it and invalidates the layout, so the thumb
			// follows.
			if(IsThumbPressed) {
				CurrentValue = Pos2Value(PointToClient(e.Location).X);
			}
			base.OnMouseMove(e);
		}

		protected internal override void OnHoverOut() {
			base.OnHoverOut();
			if(HitInfo != null)
				HitInfo.SetHitTest(ContextItemHitTest.None);
		}
		/// <summary>
		/// Fires when an item is clicked.
		/// </summary>
		/// <param name="e"></param>
		public override void OnItemClick(MouseEventArgs e) {
			// A track click jumps straight to the value under the pointer, while the zoom glyphs
			// step by SmallChange; Value 98, SmallChange 5 and Maximum 100 give 100 after
			// clamping.
			if(PressedInfo.HitTest == ContextItemHitTest.TrackLine)
				CurrentValue = Pos2Value(PointToClient(e.Location).X);
			if(PressedInfo.HitTest == ContextItemHitTest.ZoomInButton)
				CurrentValue += this.Button.SmallChange;
			if(PressedInfo.HitTest == ContextItemHitTest.ZoomOutButton)
				CurrentValue -= this.Button.SmallChange;
			base.OnItemClick(e);
		}

		/// <summary>
		/// Calculates hit information for the TrackBarContextButton when it is placed in a ContextButtonPanel.
		/// </summary>
		/// <param name="hitPoint"></param>
		/// <returns></returns>
		protected internal override ContextItemHitInfo CalcHitInfo(Point hitPoint) {
			if(!Bounds.Contains(hitPoint)) return null;
			ContextItemHitInfo hitInfo = new ContextItemHitInfo(hitPoint, this);
			ContextItemHitTest hitTest;
			// The thumb is tested first because it is drawn over the track, so a point on both
			// reports Thumb; a point inside Bounds but on no part gives None.
			if(ThumbBounds.Contains(hitPoint)) hitTest = ContextItemHitTest.Thumb;
			else if(TrackBounds.Contains(hitPoint)) hitTest = ContextItemHitTest.TrackLine;
			else if(ZoomInButtonBounds.Contains(hitPoint)) hitTest = ContextItemHitTest.ZoomInButton;
			else if(ZoomOutButtonBounds.Contains(hitPoint)) hitTest = ContextItemHitTest.ZoomOutButton;
			else hitTest = ContextItemHitTest.None;
			hitInfo.SetHitTest(hitTest);
			return hitInfo;
		}

		/// <summary>
		/// Caluculates the viewInfo for the TrackBarContextButton within thw specified area.
		/// </summary>
		/// <param name="bounds"></param>
		public override void CalcViewInfo(Rectangle bounds) {
			// Syncing CurrentValue first also clamps a button value outside Minimum..Maximum and
			// writes the clamped value back before any position is computed.
			CurrentValue = TrackBarButton.Value;
			base.CalcViewInfo(bounds);
			if(!IsHorizontal)
				bounds = VerticalToHorizontal(bounds);
			// Zoom glyphs come before the track, whose X uses the zoom-in width; the track comes
			// before PointsRect, and PointsRect before the thumb, because Value2Pos reads it.
			// Hidden zoom glyphs keep their earlier rectangles, which start empty.
			if(this.Button.ShowZoomButtons) {
				zoomInBounds = CalcZoomInButtonBounds(bounds);
				zoomOutBounds = CalcZoomOutButtonBounds(bounds);
			}
			trackBounds = CalcTrackBounds(bounds);
			PointsRect = CalcPointsRect();
			if(Button.AllowUseMiddleValue)
				middleLineBounds = CalcMiddleLineBounds();
			thumbBounds = CalcThumbBounds(bounds);


			if(!IsHorizontal) {
				CalcVerticalRects(bounds);
			}
			isReady = true;
		}
		void CalcVerticalRects(Rectangle bounds) {
			zoomInBounds = HorizontalToVertical(zoomInBounds);
			zoomOutBounds = HorizontalToVertical(zoomOutBounds);
			trackBounds = HorizontalToVertical(trackBounds);
			middleLineBounds = HorizontalToVertical(middleLineBounds);
			thumbBounds = HorizontalToVertical(thumbBounds);
		}
		Rectangle VerticalToHorizontal(Rectangle vertRect) {
			return new Rectangle(vertRect.X, vertRect.Y - vertRect.Width, vertRect.Height, vertRect.Width);
		}
		Rectangle HorizontalToVertical(Rectangle horzRect) {
			// Inverse of the mapping in PointToClient: a horizontal offset from Bounds.X becomes a
			// vertical offset from Bounds.Y, and width and height swap.
			return new Rectangle(Bounds.Y - horzRect.Bottom + Bounds.X, horzRect.Left - Bounds.X + Bounds.Y, horzRect.Height, horzRect.Width);
		}


		Rectangle CalcMiddleLineBounds() {
			// The middle line is centred on the track and left empty when its glyph is at least as
			// wide as the track.
			if(GetMiddleLineImage() == null || GetMiddleLineImage().Size.Width >= TrackBounds.Width)
				return Rectangle.Empty;
			Rectangle middleLineRect = Rectangle.Empty;
			middleLineRect.Size = GetMiddleLineImage().Size;
			middleLineRect.X = TrackBounds.X + (TrackBounds.Width - middleLineRect.Width) / 2;
			middleLineRect.Y = TrackBounds.Y + (TrackBounds.Height - middleLineRect.Height) / 2;
			return middleLineRect;
		}

		Rectangle CalcZoomOutButtonBounds(Rectangle bounds) {
			if(GetZoomOutButtonImage() == null) return Rectangle.Empty;
			Rectangle zoomOutImageBounds = Rectangle.Empty;
			zoomOutImageBounds.Size = GetZoomOutButtonImage().Size;
			zoomOutImageBounds.Y = bounds.Y + (bounds.Height - zoomOutImageBounds.Height) / 2;
			if(IsRightToLeft)
				zoomOutImageBounds.X = bounds.Right - zoomOutImageBounds.Width;
			else
				zoomOutImageBounds.X = bounds.X;
			return zoomOutImageBounds;
		}
		Rectangle CalcZoomInButtonBounds(Rectangle bounds) {
			if(GetZoomInButtonImage() == null) return Rectangle.Empty;
			Rectangle zoomInImageBounds = Rectangle.Empty;
			zoomInImageBounds.Size = GetZoomInButtonImage().Size;
			zoomInImageBounds.Y = bounds.Y + (bounds.Height - zoomInImageBounds.Height) / 2;
			if(IsRightToLeft)
				zoomInImageBounds.X = bounds.X;
			else
				zoomInImageBounds.X = bounds.Right - zoomInImageBounds.Width;
			return zoomInImageBounds;
		}
		Rectangle CalcThumbBounds(Rectangle bounds) {
			if(GetThumbImage() == null) return Rectangle.Empty;
			int pos = Value2Pos(CurrentValue);
			Rectangle thumbArea = Rectangle.Empty;
			thumbArea.Size = GetThumbImage().Size;
			thumbArea.X = pos - thumbArea.Width / 2;
			thumbArea.Y = bounds.Y + (bounds.Height - thumbArea.Size.Height) / 2;
			return thumbArea;
		}
		Rectangle CalcTrackBounds(Rectangle bounds) {
			if(GetTrackImage() == null) return Rectangle.Empty;
			Rectangle trackArea = Rectangle.Empty;
			trackArea.Height = GetTrackImage().Size.Height;
			trackArea.Width = this.TrackWidth;
			trackArea.X = bounds.X + distanceFromButtonsToTrack + ZoomInButtonBounds.Width;
			trackArea.Y = bounds.Y + (bounds.Height - trackArea.Size.Height) / 2;
			return trackArea;
		}

		Rectangle CalcPointsRect() {
			// The value range maps onto the track inset by half a thumb width at each end, so the
			// thumb's centre stays within the track; a track at X 30, width 80, with a 10-pixel
			// thumb gives X 35, width 70.
			return new Rectangle(TrackBounds.X + GetThumbImage().Width / 2, TrackBounds.Y, TrackBounds.Width - GetThumbImage().Width, TrackBounds.Height);
		}

		/// <summary>
		/// Calculates the default size (width and height) for the TrackBarContextButton.
		/// </summary>
		protected internal override void CalcBestSize() {
			// Width is the track, plus the gap on both sides, plus both zoom glyphs when shown;
			// height is the tallest of thumb, zoom-out glyph and middle line. An 80-pixel track
			// with two 16-pixel glyphs gives width 122, and a vertical item swaps width and
			// height.
			int width = this.TrackWidth;
			width += 2 * distanceFromButtonsToTrack;

			int height = GetThumbImage().Height;
			if(this.Button.ShowZoomButtons) {
				height = Math.Max(height, GetZoomOutButtonImage().Size.Height);
			}
			height = Math.Max(height, GetMiddleLineImage().Size.Height);

			if(this.Button.ShowZoomButtons) {
				width += GetZoomInButtonImage().Size.Width + GetZoomOutButtonImage().Size.Width;
			}
			Size = IsHorizontal ? new Size(width, height) : new Size(height, width);
		}

		int Value2Pos(int value) {
			if(!Button.AllowUseMiddleValue)
				return CalcSimpleValueToPos(value);
			return CalcMiddleValueToPos(value);
		}
		int CalcMiddleValueToPos(int value) {
			int pos;
			// Middle splits the points area in half: Minimum..Middle fills the first half and
			// Middle..Maximum the second, rounded by adding 0.5. With width 70, Minimum 0, Middle
			// 50, Maximum 200 and value 125, pos is 35 + 18 = 53.
			if(value <= this.Button.Middle) {
				pos = (int)((float)this.PointsRect.Width / 2f * ((float)(value - this.Button.Minimum) / (float)(this.Button.Middle - this.Button.Minimum)) + 0.5f);
			} else {
				pos = (int)(float)this.PointsRect.Width / 2 + (int)((float)this.PointsRect.Width / 2f * ((float)(value - this.Button.Middle) / (float)(this.Button.Maximum - this.Button.Middle)) + 0.5f);
			}
			if(!IsRightToLeft)
				return PointsRect.Left + pos;
			return PointsRect.Right - pos;
		}
		int CalcSimpleValueToPos(int value) {
			int pos = 0;
			if(IsRightToLeft) {
				// Equal Minimum and Maximum would divide by zero, so the thumb then sits at the
				// starting edge; otherwise the offset is truncated, not rounded. Right-to-left
				// measures from Maximum, so higher values sit further left.
				if(this.Button.Maximum == this.Button.Minimum)
					pos = PointsRect.Right;
				else pos = PointsRect.Left + (int)((float)this.PointsRect.Width * ((float)(Button.Maximum - value) / (float)(Button.Maximum - Button.Minimum)));
			} else {
				if(this.Button.Maximum == this.Button.Minimum)
					pos = PointsRect.Left;
				else
					pos = PointsRect.Left + (int)(this.PointsRect.Width * ((float)(value - this.Button.Minimum) / (float)(this.Button.Maximum - this.Button.Minimum)));
			}
			return pos;
		}
		Point PointToClient(Point p) {
			if(IsHorizontal) return p;
			// For a vertical item the offset below Bounds.Y becomes the horizontal offset: with
			// Bounds at 10,20 the point 15,50 maps to 40,15.
			return new Point(p.Y - Bounds.Y + Bounds.X, Bounds.Y - p.X + Bounds.X);
		}
		int Pos2Value(int pos) {
			if(!Button.AllowUseMiddleValue)
				return CalcSimplePosToValue(pos, this.pointsRect);
			// Right-to-left positions are mirrored across the points area first; the result is not
			// clamped here, so only callers going through CurrentValue get it clamped.
			int xPos = IsRightToLeft ? pointsRect.Right - (pos - pointsRect.Left) : pos;
			if(xPos <= pointsRect.Left + (float)pointsRect.Width / 2) {
				return Button.Minimum + (int)(((float)Button.Middle - (float)Button.Minimum) * ((float)xPos - (float)pointsRect.Left) / ((float)pointsRect.Width / 2f) + 0.5f);
			} else {
				return Button.Middle + (int)(((float)Button.Maximum - (float)Button.Middle) * ((float)xPos - (float)pointsRect.Left - (float)pointsRect.Width / 2) / ((float)pointsRect.Width / 2) + 0.5f);
			}
		}
		int CalcSimplePosToValue(int pos, Rectangle pointsRect) {
			if(IsRightToLeft)
				return Button.Minimum + (int)((float)(Button.Maximum - Button.Minimum) * (float)(pointsRect.Right - pos) / (float)pointsRect.Width + 0.5f);
			// The offset over the width scales the range, rounded by adding 0.5: Minimum 0,
			// Maximum 100, width 70 and a point 35 pixels in give 50.
			return Button.Minimum + (int)((float)(Button.Maximum - Button.Minimum) * (float)(pos - pointsRect.Left) / (float)pointsRect.Width + 0.5f);
		}

		public RectangleF GetAnimatedRect(Rectangle bounds) {
			// The start rectangle has zero size at the centre of Bounds, found with integer
			// division, and is passed with the laid-out rectangle and the current animation
			// coefficient to CalcOutAnimationRect.
			RectangleF startRect = new RectangleF((Bounds.Right + Bounds.X) / 2, (Bounds.Bottom + Bounds.Y) / 2, 0, 0);
			RectangleF endRect = bounds;
			return CalcOutAnimationRect(startRect, endRect, ViewInfo.GetCurrentAnimationCoeff());
		}

		/// <summary>
		/// Provides access to to the tooltip information for the current Item in the collection.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public override ContextButtonToolTipEventArgs GetCustomToolTipArgs(Point point) {
			// Over the points area the tooltip reports the value under the pointer rather than the
			// button's current value.
			if(!PointsRect.Contains(point))
				return base.GetCustomToolTipArgs(point);
			int value = Pos2Value(PointToClient(point).X);
			return new ContextButtonToolTipEventArgs(this.Item, value);
		}

		public override ContextButtonToolTipEventArgs OnItemToolTip(Point point) {
			ContextButtonToolTipEventArgs args = base.OnItemToolTip(point);
			// The text becomes the value's string unless the value prints as -1 and no text was
			// supplied, in which case the empty text stays.
			args.Text = args.Value.ToString() == "-1" && string.IsNullOrEmpty(args.Text) ? args.Text : args.Value.ToString();
			return args;
		}
	}	
}
