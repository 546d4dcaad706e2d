/*
 * Base view info for selectable intervals that have four borders and a "highlight today" adorner.
 * CalcBorderBounds asks a painter for each side's width, using the Has* flags to choose the
 * has-border or no-border width, and stores strips cut from OriginalBounds. The left and right
 * strips also pass through the painter's CoordConverter; top and bottom do not. The Scroll*
 * properties shift the stored rectangles by ScrollOffset. CalculateTodayAdornerCore decides
 * whether this cell is today, derives fill and border colours from skin properties and a resource
 * colour, and stores the clip bounds the painter uses later.
 */
#region Using Directives

using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region BorderObjectViewInfo
	public abstract class BorderObjectViewInfo : SelectableIntervalViewInfo {
		#region Fields
		/// <summary>
		/// Until CalcBorderBounds runs, these are empty, and DrawBorders skips every side.
		/// </summary>
		Rectangle leftBorderBounds = new Rectangle();
		Rectangle rightBorderBounds = new Rectangle();
		Rectangle topBorderBounds = new Rectangle();
		Rectangle bottomBorderBounds = new Rectangle();
		/// <summary>
		/// These flags do not decide directly whether a side is drawn. They only pick which painter
		/// width getter supplies the width, and a nonzero no-border width still produces a strip.
		/// </summary>
		bool hasTopBorder;
		bool hasBottomBorder;
		bool hasLeftBorder;
		bool hasRightBorder;
		#endregion
		#region Properties
		public Rectangle LeftBorderBounds { get { return leftBorderBounds; } set { leftBorderBounds = value; } }
		public Rectangle RightBorderBounds { get { return rightBorderBounds; } set { rightBorderBounds = value; } }
		public Rectangle TopBorderBounds { get { return topBorderBounds; } set { topBorderBounds = value; } }
		public Rectangle BottomBorderBounds { get { return bottomBorderBounds; } set { bottomBorderBounds = value; } }
		/// <summary>
		/// Only Y moves. Example: LeftBorderBounds (0,40,1,30) with ScrollOffset 10 gives
		/// (0,30,1,30).
		/// </summary>
		public Rectangle ScrollLeftBorderBounds {
			get { return new Rectangle(LeftBorderBounds.X, LeftBorderBounds.Y - ScrollOffset, LeftBorderBounds.Width, LeftBorderBounds.Height); }
		}
		public Rectangle ScrollTopBorderBounds {
			get { return new Rectangle(TopBorderBounds.X, TopBorderBounds.Y - ScrollOffset, TopBorderBounds.Width, TopBorderBounds.Height); }
		}
		public Rectangle ScrollRightBorderBounds {
			get { return new Rectangle(RightBorderBounds.X, RightBorderBounds.Y - ScrollOffset, RightBorderBounds.Width, RightBorderBounds.Height); }
		}
		public Rectangle ScrollBottomBorderBounds {
			get { return new Rectangle(BottomBorderBounds.X, BottomBorderBounds.Y - ScrollOffset, BottomBorderBounds.Width, BottomBorderBounds.Height); }
		}
		public bool HasTopBorder { get { return hasTopBorder; } set { hasTopBorder = value; } }
		public bool HasBottomBorder { get { return hasBottomBorder; } set { hasBottomBorder = value; } }
		public bool HasLeftBorder { get { return hasLeftBorder; } set { hasLeftBorder = value; } }
		public bool HasRightBorder { get { return hasRightBorder; } set { hasRightBorder = value; } }
		/// <summary>
		/// Hit testing uses the scrolled bounds, so a point is matched against where the cell
		/// currently sits after scrolling.
		/// </summary>
		public override Rectangle HitTestBounds { get { return this.ScrollBounds; } }
		#endregion
		/// <summary>
		/// Each side is calculated independently from the current Has* flags and painter widths.
		/// This must be called again after either of them changes, before DrawBorders.
		/// </summary>
		protected internal virtual void CalcBorderBounds(BorderObjectPainter painter) {
			this.leftBorderBounds = CalcLeftBorderBounds(painter);
			this.rightBorderBounds = CalcRightBorderBounds(painter);
			this.topBorderBounds = CalcTopBorderBounds(painter);
			this.bottomBorderBounds = CalcBottomBorderBounds(painter);
		}
		protected int GetLeftBorderWidth(BorderObjectPainter painter) {
			if (!HasLeftBorder)
				return painter.GetNoLeftBorderWidth(this);
			else
				return painter.GetLeftBorderWidth(this);
		}
		/// <summary>
		/// The strip is built from OriginalBounds and the width, then transformed relative to
		/// OriginalBounds by the painter's CoordConverter.
		/// </summary>
		protected internal virtual Rectangle CalcLeftBorderBounds(BorderObjectPainter painter) {
			int borderWidth = GetLeftBorderWidth(painter);
			return painter.CoordConverter.Transform(OriginalBounds, RectUtils.GetLeftSideRect(OriginalBounds, borderWidth));
		}
		protected int GetRightBorderWidth(BorderObjectPainter painter) {
			if (!HasRightBorder)
				return painter.GetNoRightBorderWidth(this);
			else
				return painter.GetRightBorderWidth(this);
		}
		protected internal virtual Rectangle CalcRightBorderBounds(BorderObjectPainter painter) {
			int borderWidth = GetRightBorderWidth(painter);
			return painter.CoordConverter.Transform(OriginalBounds, RectUtils.GetRightSideRect(OriginalBounds, borderWidth));
		}
		protected int GetTopBorderWidth(BorderObjectPainter painter) {
			if (!HasTopBorder)
				return painter.GetNoTopBorderWidth(this);
			else
				return painter.GetTopBorderWidth(this);
		}
		/// <summary>
		/// Unlike the left and right strips, top and bottom are not passed through CoordConverter.
		/// </summary>
		protected internal virtual Rectangle CalcTopBorderBounds(BorderObjectPainter painter) {
			int borderWidth = GetTopBorderWidth(painter);
			return RectUtils.GetTopSideRect(OriginalBounds, borderWidth);
		}
		/// <summary>
		/// This is private, whereas the other three width helpers are protected, so subclasses
		/// cannot call it.
		/// </summary>
		private int GetBottomBorderWidth(BorderObjectPainter painter) {
			if (!HasBottomBorder)
				return painter.GetNoBottomBorderWidth(this);
			else
				return painter.GetBottomBorderWidth(this);
		}
		protected internal virtual Rectangle CalcBottomBorderBounds(BorderObjectPainter painter) {
			int borderWidth = GetBottomBorderWidth(painter);
			return RectUtils.GetBottomSideRect(OriginalBounds, borderWidth);
		}
		#region Highlight Today Date
		/// <summary>
		/// Left and bottom use Bounds unchanged. Top grows one scaled pixel above and below, and
		/// right grows one scaled pixel on each side. At 100% DPI, Bounds (10,20,100,50) give a top
		/// of (10,19,100,52) and a right of (9,20,102,50).
		/// </summary>
		protected internal virtual Rectangle GetHighlightTodayLeftBorderBounds(BorderObjectPainter painter) {
			return Bounds;
		}
		protected internal virtual Rectangle GetHighlightTodayTopBorderBounds(BorderObjectPainter painter) {
			int scaleDelta = painter.ScaleDPI.ScaleVertical(1);
			return Rectangle.Inflate(Bounds, 0, scaleDelta);
		}
		protected internal virtual Rectangle GetHighlightTodayRightBorderBounds(BorderObjectPainter painter) {
			int scaleDelta = painter.ScaleDPI.ScaleHorizontal(1);
			return Rectangle.Inflate(Bounds, scaleDelta, 0);
		}
		protected internal virtual Rectangle GetHighlightTodayBottomBorderBounds(BorderObjectPainter painter) {
			return Bounds;
		}
		/// <summary>
		/// Set by CalculateTodayAdornerCore. While false, the painter's highlight border and
		/// background methods return without drawing.
		/// </summary>
		public bool CanHighlightToday { get; set; }
		protected internal virtual bool AllowDrawBackgroundBelowHighlightToday { get { return true; } }
		protected internal virtual bool AllowDrawHighlightTodayBackground { get { return true; } }
		public Color TodayHighlightColor { get; set; }
		public Color TodayHighlightBorderColor { get; set; }
		public Rectangle HighlightTodayClipBounds { get; set; }
		/// <summary>
		/// When the cell is not today, the method returns early. The colours and clip bounds then
		/// keep whatever values they had before.
		/// </summary>
		public virtual void CalculateTodayAdornerCore(SchedulerViewBase view) {
			this.CanHighlightToday = CalcCanHighlightToday(view);
			if (!this.CanHighlightToday)
				return;
			UserLookAndFeel lf = view.Control.LookAndFeel;
			Skin skin = SchedulerSkins.GetSkin(lf);
			// The resource colour comes from the view when it allows it. Otherwise it is the
			// skin's default highlight colour, or Color.Empty if the skin lacks one.
			Color resourceColor = view.CanUseResourceColorForHighlightTodayDate ? view.GetResourceColor(Resource.Id) :
				SchedulerSkins.GetSkin(lf).Properties.GetColor(SchedulerSkins.DefaultHighlightTodayColor, Color.Empty);
			Color backColor = SchedulerSkins.GetSkin(lf).Properties.GetColor(SchedulerSkins.BaseHighlightTodayColor, Color.White);
			Color maskColor = SchedulerSkins.GetSkin(lf).Properties.GetColor(SchedulerSkins.MaskHighlightTodayColor, Color.White);
			Color maskBorderColor = SchedulerSkins.GetSkin(lf).Properties.GetColor(SchedulerSkins.MaskHighlightTodayBorderColor, Color.White);
			// If the skin defines neither value, the fill uses alpha 45 and the border is opaque
			// at 255.
			int opacity = SchedulerSkins.GetSkin(lf).Properties.GetInteger(SchedulerSkins.MaskHighlightTodayOpacity, 45);
			int borderOpacity = SchedulerSkins.GetSkin(lf).Properties.GetInteger(SchedulerSkins.MaskHighlightTodayBorderOpacity, 255);
			// FromArgb(alpha, color) keeps the computed RGB and replaces only its alpha.
			TodayHighlightColor = Color.FromArgb(opacity, CalcHighlightTodayColor(skin, backColor, maskColor, resourceColor));
			TodayHighlightBorderColor = Color.FromArgb(borderOpacity, CalcHighlightTodayColor(skin, backColor, maskBorderColor, resourceColor));
			this.HighlightTodayClipBounds = view.GetHighlightTodayDateClipBounds(this);
		}
		/// <summary>
		/// Builds a colour matrix from the base colour and the target colour with
		/// XPaint.GetColorMatrix, then applies it to the mask colour. The skin argument is not
		/// used.
		/// </summary>
		protected Color CalcHighlightTodayColor(Skin skin, Color baseColor, Color maskColor, Color color) {
			System.Drawing.Imaging.ColorMatrix matrix = CYMENEX.Utils.Paint.XPaint.GetColorMatrix(baseColor, color);
			return SkinElementColorer.ApplyColorTransform(maskColor, matrix);
		}
		protected virtual bool CalcCanHighlightToday(SchedulerViewBase view) {
			return view.SupportHighlightTodayDate && IsTodayDate(view);
		}
		/// <summary>
		/// The current time is first converted to the client time zone, and only date parts are
		/// compared. Because only Interval.Start is checked, a cell counts as today only if it
		/// starts on today's date.
		/// </summary>
		protected bool IsTodayDate(SchedulerViewBase view) {
			return view.Control.InnerControl.TimeZoneHelper.ToClientTime(DateTimeHelper.Now).Date == this.Interval.Start.Date;
		}
		#endregion Highlight Today Date
	}
	#endregion
}
