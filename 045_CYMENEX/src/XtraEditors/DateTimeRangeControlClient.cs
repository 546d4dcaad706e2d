/*
 * Maps a DateTime range onto the range control's normalized 0–1 scale and paints date rulers whose
 * ticks and labels follow the visible window. Minimum and Maximum bound the mapping, and
 * GetValueCore and GetNormalizedValueCore convert between dates and positions by linear
 * interpolation on ticks. Before painting, CalculateRulers lays out every ruler into a per-ruler
 * draw-info object and sorts these into two lists: rulers drawn inside the content area and rulers
 * drawn in the label strip. The draw methods read those two lists. Each ruler is drawn by stepping
 * through unit-aligned dates and passing each one to DrawLabelCore, which thins out crowded ticks
 * and labels using state kept on the draw-info object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data.Mask.Internal;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Editors;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors {
	[ToolboxItem(false)]
	public class DateTimeRangeControlClient : RangeControlClientBase, IRangeControlClientEx {
		/// <summary>
		/// Layout and running state for one ruler during a paint pass. PrevLabelRect, PrevArg and
		/// PrevLineX are rewritten as each label is drawn, so one instance must not be shared
		/// between rulers.
		/// </summary>
		public class DateTimeRangeClientRulerDrawInfoArgs {
			public DateTimeRangeClientRuler Ruler { get; set; }
			public int HorizontalIndent { get; set; } 
			public Rectangle ContentBounds { get; set; }
			public Rectangle Bounds { get; set; }
			public Color LineColor { get; set; }
			public Color LabelColor { get; set; }
			/// <summary>
			/// For content-area rulers, Top-aligned labels start at the ruler's top edge and other
			/// alignments sit below the ticks strip after the top padding. Label-strip rulers
			/// always start at Bounds.Y plus the top padding.
			/// </summary>
			public int LabelY {
				get {
					if(Ruler.GetShowInContentArea()) {
						return Ruler.GetLabelVerticalAlignment() == DateTimeRangeClientLabelVerticalAlignment.Top ? Bounds.Top : RulerTicksBounds.Bottom + LabelPadding.Top;
					}
					return Bounds.Y + LabelPadding.Top;
				}
			}
			public Padding LabelPadding { get; set; }
			public int LineThickness { get; set; }
			public DateTime Arg { get; set; }
			public Rectangle PrevLabelRect { get; set; }
			public Nullable<DateTime> PrevArg { get; set; }
			public DateTimeFormatInfo FormatInfo { get; set; }
			public int LabelHeight { get; set; }
			public int PrevLineX { get; set; }
			public Rectangle RulerTicksBounds { get; set; }
		}
		/// <summary>
		/// Created on first access to Rulers, with this client passed as owner.
		/// </summary>
		DateTimeRangeClientRulerCollection rulers;
		/// <summary>
		/// Null means LabelFormatInfo derives the format from the preferred culture on each read.
		/// </summary>
		DateTimeFormatInfo labelFormatInfo;
		/// <summary>
		/// The defaults span the whole DateTime range, and the Reset and ShouldSerialize pairs
		/// below treat these values as unset.
		/// </summary>
		private DateTime minimum = DateTime.MinValue;
		private DateTime maximum = DateTime.MaxValue;
		/// <summary>
		/// The collection is created lazily and never replaced, so designers serialize its content
		/// rather than the reference.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(DXCollectionEditorBase), typeof(UITypeEditor)),
		SmartTagProperty("Rulers", "", SmartTagActionType.RefreshContentAfterAction),
		DXCategory("Behavior"),
		Description("Provides access to a collection of date-time rulers displayed in the client.")
		]
		public DateTimeRangeClientRulerCollection Rulers {
			get {
				if(rulers == null) {
					rulers = new DateTimeRangeClientRulerCollection(this);
				}
				return rulers;
			}
		}
		/// <summary>
		/// Hidden and inert: reads always give an empty string and writes are dropped, since each
		/// ruler produces its own label text.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override string LabelFormatString {
			get {
				return "";
			}
			set {
			}
		}
		/// <summary>
		/// Reads ContentRulersInfo, so CalculateRulers must already have run for this paint pass.
		/// </summary>
		protected override void DrawContentCore(RangeControlPaintEventArgs e) {
			e.Cache.FillRectangle(RangeControl.ViewInfo.PaintAppearance.BackColor, e.ContentBounds);
			DrawRulerInContent(e);
		}
		protected override bool IsCustomRulerCore {
			get {
				return true;
			}
		}
		protected override bool SupportOrientationCore(Orientation orientation) {
			return orientation == Orientation.Horizontal;
		}
		/// <summary>
		/// Writes both fields directly, skipping the clamping and the layout notification done by
		/// the Minimum and Maximum setters.
		/// </summary>
		protected virtual void SetMinMaxCore(RangeControlRange range) {
			minimum = (DateTime)range.Minimum;
			maximum = (DateTime)range.Maximum;
		}
		void ResetMinimum() {
			Minimum = DateTime.MinValue;
		}
		bool ShouldSerializeMinimum() {
			return Minimum != DateTime.MinValue;
		}
		/// <summary>
		/// The setter clamps the value to at most Maximum, so order matters when moving the range.
		/// With bounds 2000–2001, setting Minimum to 2005 first stores 2001. Set Maximum first when
		/// moving up and Minimum first when moving down.
		/// </summary>
		[
		Editor(typeof(UIObjectEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(ObjectEditorTypeConverter)),
		DXCategory("Behavior"),
		Description("Gets or sets the minimum available value.")
		]
		public DateTime Minimum {
			get { return minimum; }
			set {
				value = ConstrainMinimum(value);
				if(Minimum == value) {
					return;
				}
				minimum = value;
				OnMinimumChanged();
			}
		}
		void ResetMaximum() {
			Maximum = DateTime.MaxValue;
		}
		bool ShouldSerializeMaximum() {
			return Maximum != DateTime.MaxValue;
		}
		/// <summary>
		/// Clamped to at least Minimum. Assigning an unchanged value triggers no layout pass.
		/// </summary>
		[
		Editor(typeof(UIObjectEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(ObjectEditorTypeConverter)),
		DXCategory("Behavior"),
		Description("Gets or sets the maximum available value.")
		]
		public DateTime Maximum {
			get { return maximum; }
			set {
				value = ConstrainMaximum(value);
				if(Maximum == value) {
					return;
				}
				maximum = value;
				OnMaximumChanged();
			}
		}
		protected virtual int CalcTotalRulersHeight(RangeControlPaintEventArgs e) {
			return CalcTotalRulersHeight(e, false);
		}
		/// <summary>
		/// A label-strip ruler is as tall as its text plus vertical label padding. A content-area
		/// ruler also adds its scaled vertical margin and, when ticks are drawn, the scaled tick
		/// size.
		/// </summary>
		protected virtual int CalcRulerHeight(RangeControlPaintEventArgs e, DateTimeFormatInfo info, DateTimeRangeClientRuler ruler) {
			int labelTextHeight = CalcLabelTextHeight(e, info, ruler);
			Padding paddings = GetLabelPadding(ruler);
			if(!ruler.GetShowInContentArea()) {
				return labelTextHeight + paddings.Vertical;
			}
			int ruleHeight = GetDrawTicks(ruler) ? ScaleInteger(ruler.TickSize) : 0;
			return labelTextHeight + paddings.Vertical + ruleHeight + ScalePadding(ruler.Margin).Vertical;
		}
		/// <summary>
		/// Sums the heights of content-area rulers only or label-strip rulers only. With labels
		/// hidden, the label-strip total is 0, while the content-area total is still computed.
		/// </summary>
		protected virtual int CalcTotalRulersHeight(RangeControlPaintEventArgs e, bool useContentAreaRulers) {
			if(!RangeControl.ShowLabels && !useContentAreaRulers) return 0;
			int height = 0;
			DateTimeFormatInfo formatInfo = LabelFormatInfo;
			foreach(DateTimeRangeClientRuler ruler in Rulers) {
				if(ruler.GetShowInContentArea() != useContentAreaRulers) continue;
				height += CalcRulerHeight(e, formatInfo, ruler);
			}
			return height;
		}
		/// <summary>
		/// Clamping against the current opposite bound keeps Minimum &lt;= Maximum after every set.
		/// </summary>
		protected virtual DateTime ConstrainMinimum(DateTime value) {
			if(value > Maximum) return Maximum;
			return value;
		}
		protected virtual void OnMinimumChanged() {
			if(RangeControl != null) RangeControl.LayoutChangedCore();
		}
		protected virtual DateTime ConstrainMaximum(DateTime value) {
			if(value < Minimum) return Minimum;
			return value;
		}
		protected virtual void OnMaximumChanged() {
			if(RangeControl != null) RangeControl.LayoutChangedCore();
		}
		protected override bool IsValidTypeCore(Type type) {
			return type == typeof(DateTime);
		}
		/// <summary>
		/// Linear interpolation on ticks: for bounds of 0 and 100 ticks, 0.25 gives 25 ticks. An
		/// exact 1 returns Maximum directly, so a rounded double product cannot land past it.
		/// </summary>
		protected override object GetValueCore(double normalizedValue) {
			if(normalizedValue == 1)
				return Maximum;
			return Minimum.AddTicks((long)((Maximum.Ticks - Minimum.Ticks) * normalizedValue));
		}
		/// <summary>
		/// Equal bounds would divide by zero, so every value then maps to 0. Dates outside the
		/// bounds give results below 0 or above 1.
		/// </summary>
		protected override double GetNormalizedValueCore(object value) {
			DateTime val = (DateTime)value;
			if(Maximum.Ticks == Minimum.Ticks)
				return 0;
			return (double)(val.Ticks - Minimum.Ticks) / (Maximum.Ticks - Minimum.Ticks);
		}
		protected override string RuleToStringCore(int ruleIndex) {
			return ruleIndex.ToString();
		}
		protected override double NormalizedRulerDeltaCore {
			get {
				return 1;
			}
		}
		/// <summary>
		/// Formats the date at the given position with the base class's flag format string.
		/// </summary>
		protected override string ValueToStringCore(double normalizedValue) {
			return string.Format(FlagFormatString, GetValueCore(normalizedValue));
		}
		/// <summary>
		/// Keys for the handler entries in the Events list.
		/// </summary>
		static readonly object customLabelText = new object(), customDrawLabel = new object();
		public event LabelTextEventHandler CustomLabelText {
			add { Events.AddHandler(customLabelText, value); }
			remove { Events.RemoveHandler(customLabelText, value); }
		}
		public event DateTimeRangeClientCustomDrawLabelEventHandler CustomDrawLabel {
			add { Events.AddHandler(customDrawLabel, value); }
			remove { Events.RemoveHandler(customDrawLabel, value); }
		}
		protected virtual void RaiseCustomDrawLabel(DateTimeRangeClientCustomDrawLabelEventArgs e) {
			var handler = Events[customDrawLabel] as DateTimeRangeClientCustomDrawLabelEventHandler;
			if(handler != null) handler(this, e);
		}
		protected internal virtual void OnPropertiesChanged() {
			if(RangeControl != null) RangeControl.LayoutChangedCore();
		}
		/// <summary>
		/// Picks CurrentCulture when the preferred date culture setting is Invariant, and
		/// CurrentUICulture otherwise.
		/// </summary>
		public static CultureInfo GetPreferredCulture() {
			return WindowsFormsSettings.PreferredDateTimeCulture == DateTimeCulture.Invariant ? CultureInfo.CurrentCulture : CultureInfo.CurrentUICulture;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual DateTimeFormatInfo LabelFormatInfo {
			get {
				// When no format has been set, one is built from the preferred culture on every
				// read, so culture changes show up without a reset.
				if(labelFormatInfo == null) return BaseDateTimeMaskManager.GetGoodCalendarDateTimeFormatInfo(GetPreferredCulture());
				return labelFormatInfo;
			}
			set {
				// Assigning the same instance again skips the layout pass.
				if(labelFormatInfo == value) return;
				labelFormatInfo = value;
				OnPropertiesChanged();
			}
		}
		/// <summary>
		/// Uses the attached control's DPI scaling when there is one, and otherwise the default
		/// look-and-feel skin's scale factor.
		/// </summary>
		protected int ScaleInteger(int defaultValue) {
			if(RangeControl != null) return RangeControl.ScaleInteger(defaultValue);
			float factor = CommonSkins.GetSkin(UserLookAndFeel.Default).DpiScaleFactor;
			return ScaleUtils.ScaleHorizontal(defaultValue, factor);
		}
		protected Padding ScalePadding(Padding p) {
			return new Padding(
				ScaleInteger(p.Left),
				ScaleInteger(p.Top),
				ScaleInteger(p.Right),
				ScaleInteger(p.Bottom)
			);
		}
		protected Padding GetLabelPadding(DateTimeRangeClientRuler ruler) {
			return ScalePadding(ruler.LabelPadding);
		}
		/// <summary>
		/// Measures the label for the date at the actual range start, passing that date as its own
		/// previous value. Only the height is used, as the row height for every label of the ruler.
		/// </summary>
		protected int CalcLabelTextHeight(RangeControlPaintEventArgs e, DateTimeFormatInfo info, DateTimeRangeClientRuler ruler) {
			return ruler.AppearanceLabel.CalcTextSize((GraphicsCache)e.Cache, ruler.GetLabelText((DateTime)GetValueCore(e.ActualRangeMinimum), info, (DateTime?)GetValueCore(e.ActualRangeMinimum)), 0).ToSize().Height;
		}
		/// <summary>
		/// Only the main ruler gets the band, and not when its DrawTicks is explicitly False.
		/// </summary>
		protected virtual void DrawContentRulerSelection(RangeControlPaintEventArgs e, DateTimeRangeClientRulerDrawInfoArgs ra) {
			if(ra.Ruler.DrawTicks == DefaultBoolean.False) return;
			DateTimeRangeClientRuler mainRuler = GetMainRuler();
			if(ra.Ruler != mainRuler) return;
			// The band is four line thicknesses tall and centred on the middle of the ticks strip.
			// With thickness 1 and ticks from y 40 to 50, it covers y 43 to 47.
			int y = ra.RulerTicksBounds.Y + ra.RulerTicksBounds.Height / 2;
			int viewLeft = RangeControl.ViewInfo.RangeBounds.X;
			int viewRight = RangeControl.ViewInfo.RangeBounds.Right;
			int thickness = ra.LineThickness * 4;
			// An empty or inverted range draws nothing.
			if(viewRight > viewLeft) {
				Rectangle distance = new Rectangle(viewLeft, y - thickness / 2, viewRight - viewLeft, thickness);
				e.Cache.FillRectangle(RangeControl.ViewInfo.BorderColor, distance);
			}
		}
		protected virtual void DrawRulerCore(RangeControlPaintEventArgs e, DateTimeRangeClientRulerDrawInfoArgs ra) {
			// The visible window as dates, from the control's visible start to start plus width.
			DateTime startDate = (DateTime)GetValueCore(e.RangeControl.VisibleRangeStartPosition);
			DateTime endDate = (DateTime)GetValueCore(e.RangeControl.VisibleRangeStartPosition + e.RangeControl.VisibleRangeWidth);
			// Sentinels far to the left ensure the first label and tick always pass the spacing
			// checks.
			ra.PrevLabelRect = new Rectangle(-10000, 0, 0, 0);
			ra.PrevArg = null;
			ra.PrevLineX = -10000;
			// timespan is the date span covered by MinGridDelta pixels from the visible start,
			// which is the smallest step that keeps ticks that far apart.
			int d = ScaleInteger(ra.Ruler.MinGridDelta);
			double r = RangeControl.CalcNormalizedValueByPosition(d);
			TimeSpan timespan = ((DateTime)GetValueCore(r)) - startDate;
			// Label-strip rulers get a one-pixel separator along their top edge unless
			// DrawSeparator is False. Content-area rulers get a horizontal axis through the ticks
			// strip when ticks are drawn, plus vertical end lines at both edges of the strip.
			if(!ra.Ruler.ShowInContentArea) {
				if (ra.Ruler.DrawSeparator != DefaultBoolean.False)
					e.Cache.DrawLine(new Point(e.ContentBounds.X, ra.Bounds.Y), new Point(e.ContentBounds.Right, ra.Bounds.Y), ra.LineColor, 1);
			} else {
				if(GetDrawTicks(ra.Ruler)) {
					int ruleY = ra.RulerTicksBounds.Y + ra.RulerTicksBounds.Height / 2;
					e.Cache.DrawLine(new Point(ra.RulerTicksBounds.X, ruleY - ra.LineThickness / 2), new Point(ra.RulerTicksBounds.Right, ruleY - ra.LineThickness / 2), ra.LineColor, ra.LineThickness);
				}
				e.Cache.DrawLine(new Point(ra.RulerTicksBounds.X, ra.RulerTicksBounds.Y), new Point(ra.RulerTicksBounds.X, ra.RulerTicksBounds.Bottom), ra.LineColor, ra.LineThickness);
				e.Cache.DrawLine(new Point(ra.RulerTicksBounds.Right, ra.RulerTicksBounds.Y), new Point(ra.RulerTicksBounds.Right, ra.RulerTicksBounds.Bottom), ra.LineColor, ra.LineThickness);
			}
			// Each case snaps both ends to the unit boundary, then steps by the larger of the
			// pixel-derived count and MeasureScale. For example, if MinGridDelta covers 2.3 days
			// and MeasureScale is 1, the Day ruler steps by 3 days.
			switch(ra.Ruler.Type) {
				case DateTimeRangeClientMeasureType.Hour: {
						startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, startDate.Hour, 0, 0);
						endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, endDate.Hour, 0, 0);
						int addCount = Math.Max((int)Math.Ceiling(timespan.TotalHours), ra.Ruler.MeasureScale);
						// 36,000,000,000 ticks of 100 ns make one hour. The loop stops once the
						// next step would pass the last aligned date.
						long addTicks = 36000000000 * addCount;
						for(DateTime i = startDate; i <= endDate; i = i.AddHours(addCount)) {
							DrawLabelCore(e, i, ra);
							if(i.Ticks + addTicks > endDate.Ticks) break;
						}
						break;
					}
				case DateTimeRangeClientMeasureType.Day: {
						startDate = startDate.Date;
						endDate = endDate.Date;
						int addCount = Math.Max((int)Math.Ceiling(timespan.TotalDays), ra.Ruler.MeasureScale);
						// 864,000,000,000 ticks make one day.
						long addTicks = 864000000000L * addCount;
						for(DateTime i = startDate; i <= endDate; i = i.AddDays(addCount)) {
							DrawLabelCore(e, i, ra);
							if(i.Ticks + addTicks > endDate.Ticks) break;
						}
						break;
					}
				case DateTimeRangeClientMeasureType.Week: {
						// Moves to the culture's first day of the week within the same
						// Sunday-based week. With Monday first, a Wednesday moves back two days,
						// but a Sunday moves forward one day.
						startDate = startDate.AddDays((int)ra.FormatInfo.FirstDayOfWeek - (int)startDate.DayOfWeek);
						startDate = startDate.Date;
						endDate = endDate.AddDays((int)ra.FormatInfo.FirstDayOfWeek - (int)endDate.DayOfWeek);
						endDate = endDate.Date;
						int addCount = Math.Max((int)Math.Ceiling(timespan.TotalDays / 7), ra.Ruler.MeasureScale);
						// 6,048,000,000,000 ticks make seven days.
						long addTicks = 6048000000000L * addCount;
						for(DateTime i = startDate; i <= endDate; i = i.AddDays(7 * addCount)) {
							DrawLabelCore(e, i, ra);
							if(i.Ticks + addTicks > endDate.Ticks) break;
						}
						break;
					}
				case DateTimeRangeClientMeasureType.Month: {
						startDate = new DateTime(startDate.Year, startDate.Month, 1);
						endDate = new DateTime(endDate.Year, endDate.Month, 1);
						int addCount = Math.Max((int)Math.Ceiling(timespan.TotalDays / 31), ra.Ruler.MeasureScale);
						// The stop check assumes 31-day months (26,784,000,000,000 ticks), while
						// the loop itself advances by calendar months.
						long addTicks = 26784000000000L * addCount;
						for(DateTime i = startDate; i <= endDate; i = i.AddMonths(addCount)) {
							DrawLabelCore(e, i, ra);
							if(i.Ticks + addTicks > endDate.Ticks) break;
						}
						break;
					}
				case DateTimeRangeClientMeasureType.Year: {
						// Year labels start on January 1 of the visible start year.
						startDate = new DateTime(startDate.Year, 1, 1);
						endDate = new DateTime(endDate.Year, 1, 1);
						int addCount = Math.Max((int)Math.Ceiling(timespan.TotalDays / 366), ra.Ruler.MeasureScale);
						// The stop check assumes 366-day years (316,224,000,000,000 ticks), while
						// the loop advances by calendar years.
						long addTicks = 316224000000000L * addCount;
						for(DateTime i = startDate; i <= endDate; i = i.AddYears(addCount)) {
							DrawLabelCore(e, i, ra);
							if(i.Ticks + addTicks > endDate.Ticks) break;
						}
						break;
					}
			}
		}
		private int GetLineThickness(DateTimeRangeClientRuler ruler) {
			return ScaleInteger(ruler.LineThickness);
		}
		/// <summary>
		/// Draws the main ruler's band for the content-area rulers laid out by CalculateRulers.
		/// </summary>
		protected override void DrawSelectionCore(RangeControlPaintEventArgs e) {
			foreach(DateTimeRangeClientRulerDrawInfoArgs ra in ContentRulersInfo)
				DrawContentRulerSelection(e, ra);
		}
		/// <summary>
		/// Content-area rulers stack downward from a start that centres their total height in the
		/// content bounds: a content height of 100 with rulers totalling 40 starts 30 below the
		/// top. Label-strip rulers stack from the ruler bounds' top and are skipped when labels are
		/// hidden.
		/// </summary>
		protected virtual void CalculateRulers(RangeControlPaintEventArgs e) {
			Rectangle r = e.ContentBounds;
			int totalRulersHeight = CalcTotalRulersHeight(e, true);
			int y = r.Y + (r.Height - totalRulersHeight) / 2;
			int labelY = e.RulerBounds.Y;
			DateTimeFormatInfo formatInfo = LabelFormatInfo;
			ContentRulersInfo = new List<DateTimeRangeClientRulerDrawInfoArgs>();
			RulersInfo = new List<DateTimeRangeClientRulerDrawInfoArgs>();
			for(int i = 0; i < Rulers.Count; i++) {
				DateTimeRangeClientRuler ruler = Rulers[i];
				if(!ruler.GetShowInContentArea() && !RangeControl.ShowLabels) continue;
				DateTimeRangeClientRulerDrawInfoArgs ra = new DateTimeRangeClientRulerDrawInfoArgs();
				ra.Ruler = Rulers[i];
				ra.HorizontalIndent = ScaleInteger(ruler.HorizontalIndent);
				ra.ContentBounds = r;
				ra.LabelHeight = CalcLabelTextHeight(e, LabelFormatInfo, ruler);
				ra.LabelPadding = GetLabelPadding(ruler);
				ra.LineThickness = GetLineThickness(ruler);
				// An unset line color becomes the label color at alpha 96.
				ra.LineColor = ruler.LineColor.IsEmpty ? Color.FromArgb(96, e.LabelColor) : ruler.LineColor;
				ra.LabelColor = ruler.AppearanceLabel.Options.UseForeColor ? ruler.AppearanceLabel.ForeColor : e.LabelColor;
				ra.PrevLabelRect = new Rectangle(-10000, 0, 0, 0);
				ra.PrevLineX = -10000;
				ra.PrevArg = null;
				ra.FormatInfo = formatInfo;
				int currentLabelY = (ruler.GetShowInContentArea() ? y : labelY);
				// The row spans the full content width, with its height from CalcRulerHeight. For
				// content-area rulers, the margins are then cut from the top and bottom to give
				// Bounds.
				Rectangle labelBounds = new Rectangle(e.ContentBounds.X, currentLabelY, e.ContentBounds.Width, CalcRulerHeight(e, formatInfo, ruler));
				Rectangle rulerBounds = labelBounds;
				if(ra.Ruler.GetShowInContentArea()) {
					Padding margin = ScalePadding(ruler.Margin);
					rulerBounds = new Rectangle(labelBounds.X, labelBounds.Y + margin.Top, labelBounds.Width, labelBounds.Height - margin.Vertical);
				}
				ra.Bounds = rulerBounds;
				Rectangle rulerTicksBounds = rulerBounds;
				// The ticks strip sits at the top of Bounds, or at the bottom when labels are
				// Top-aligned. Its height is zero when ticks are off.
				rulerTicksBounds.Height = GetDrawTicks(ruler) ? ScaleInteger(ruler.TickSize) : 0;
				if(ra.Ruler.GetLabelVerticalAlignment() == DateTimeRangeClientLabelVerticalAlignment.Top)
					rulerTicksBounds.Y = ra.Bounds.Bottom - rulerTicksBounds.Height;
				ra.RulerTicksBounds = rulerTicksBounds;
				// Each list receives its ruler and advances its own stacking position by the full
				// row height, margins included.
				if(ra.Ruler.GetShowInContentArea()) {
					ContentRulersInfo.Add(ra);
					y += labelBounds.Height;
				} else {
					RulersInfo.Add(ra);
					labelY += labelBounds.Height;
				}
			}
		}
		/// <summary>
		/// Prefers the first ruler flagged MainRuler, then the first content-area ruler, and
		/// returns null when neither exists.
		/// </summary>
		protected DateTimeRangeClientRuler GetMainRuler() {
			var mainRuler = Rulers.FirstOrDefault(r => r.MainRuler);
			if(mainRuler == null)
				mainRuler = Rulers.FirstOrDefault(r => r.GetShowInContentArea());
			return mainRuler;
		}
		/// <summary>
		/// Layout is recomputed here only when a cache is present and no animation is running for
		/// the control, so an animation reuses the last layout. The selection then covers the main
		/// ruler's ticks strip plus half its top label padding above it: ticks at top 50 with
		/// height 10 and a top padding of 6 give Y 47 and height 13.
		/// </summary>
		protected override Rectangle CalculateSelectionBoundsCore(RangeControlPaintEventArgs e, Rectangle selection) {
			if(e.Cache != null && XtraAnimator.Current.Get(RangeControl, RangeControl.AnimationId) == null)
				CalculateRulers(e);
			var mainRuler = GetMainRuler();
			if(mainRuler == null) return selection;
			var info = ContentRulersInfo.FirstOrDefault(i => i.Ruler == mainRuler);
			if(info == null) return selection;
			Rectangle selRect = selection;
			selRect.Y = info.RulerTicksBounds.Top - info.LabelPadding.Top / 2;
			selRect.Height = info.RulerTicksBounds.Height + info.LabelPadding.Top / 2;
			return selRect;
		}
		/// <summary>
		/// Filled by CalculateRulers and replaced on each run.
		/// </summary>
		protected List<DateTimeRangeClientRulerDrawInfoArgs> ContentRulersInfo { get; private set; }
		protected List<DateTimeRangeClientRulerDrawInfoArgs> RulersInfo { get; private set; }
		protected internal virtual bool AllowRulerInContentArea {
			get { return true; }
		}
		protected virtual void DrawRulerInContent(RangeControlPaintEventArgs e) {
			foreach(DateTimeRangeClientRulerDrawInfoArgs ra in ContentRulersInfo)
				DrawRulerCore(e, ra);
		}
		/// <summary>
		/// Returns true in every case, including when labels are hidden.
		/// </summary>
		protected override bool DrawRulerCore(RangeControlPaintEventArgs e) {
			if(!RangeControl.ShowLabels) return true;
			foreach(DateTimeRangeClientRulerDrawInfoArgs ra in RulersInfo)
				DrawRulerCore(e, ra);
			return true;
		}
		/// <summary>
		/// An explicit True or False wins. By default, rulers with ShowInContentArea set draw
		/// ticks, and among the others only the ruler at index 0 does.
		/// </summary>
		protected bool GetDrawTicks(DateTimeRangeClientRuler ruler) {
			if(ruler.DrawTicks != DefaultBoolean.Default) return ruler.DrawTicks == DefaultBoolean.True;
			if(ruler.ShowInContentArea) return true;
			return Rulers.IndexOf(ruler) == 0;
		}
		/// <summary>
		/// Called with dates in increasing order. It relies on ra's Prev values to drop ticks
		/// closer than MinGridDelta to the last drawn tick, and labels that would overlap the last
		/// drawn label.
		/// </summary>
		protected virtual void DrawLabelCore(RangeControlPaintEventArgs e, DateTime arg, DateTimeRangeClientRulerDrawInfoArgs ra) {
			int x = e.CalcX(GetNormalizedValueCore(arg));
			DateTimeRangeClientMeasureType type = ra.Ruler.Type;
			// The ruler may report a different measure type for this label. The small font is used
			// only for adaptive label-strip rulers whose type stayed unchanged.
			string labelText = ra.Ruler.GetLabelText(arg, ra.FormatInfo, ra.PrevArg, out type);
			var useSmallLabelFont = ra.Ruler.AllowAdaptiveTicks && type == ra.Ruler.Type && !ra.Ruler.GetShowInContentArea();
			Size labelSize = Size.Empty;
			Font currentFont = useSmallLabelFont ? ra.Ruler.SmallLabelFont : ra.Ruler.AppearanceLabel.Font;
			labelSize = ((GraphicsCache)e.Cache).CalcTextSize(labelText, currentFont).ToSize();
			int labelX = 0;
			// Far puts the label's right edge left of the tick by the right padding. Center
			// centres the label on the tick. Near starts the label right of the tick by the left
			// padding.
			switch(ra.Ruler.GetLabelAlignment()) {
				case Alignment.Far:
					labelX = x - labelSize.Width - ra.LabelPadding.Right;
					break;
				case Alignment.Center:
					labelX = x - labelSize.Width / 2;
					break;
				case Alignment.Near:
					labelX = x + ra.LabelPadding.Left;
					break;
			}
			// Label-strip labels are centred vertically in the row's label height. Content-area
			// labels start at LabelY.
			Rectangle labelRect = new Rectangle(labelX, ra.LabelY + (ra.LabelHeight - labelSize.Height) / 2, labelSize.Width, labelSize.Height);
			if(ra.Ruler.GetShowInContentArea()) {
				labelRect = new Rectangle(labelX, ra.LabelY, labelSize.Width, labelSize.Height);
			}
			// When the tick is too close to the last drawn tick, neither tick nor label is drawn.
			// While ticks are off, PrevLineX stays at its sentinel, so this check never triggers.
			if(x - ra.PrevLineX < ScaleInteger(ra.Ruler.MinGridDelta)) return;
			Nullable<DateTime> prevArg = ra.PrevArg;
			// Ticks appear only for dates inside Minimum..Maximum, since snapped start dates may
			// precede the range.
			if(GetDrawTicks(ra.Ruler) && arg >= Minimum && arg <= Maximum && x - ra.PrevLineX >= ScaleInteger(ra.Ruler.MinGridDelta)) {
				if(!ra.Ruler.GetShowInContentArea()) {
					// Label-strip ticks run the full content height. Content-area ticks are
					// clipped to the strip's horizontal extent and, unless labels are centred,
					// extend down to the label's bottom.
					e.Cache.DrawLine(new Point(x, ra.ContentBounds.Y), new Point(x, ra.ContentBounds.Bottom), ra.LineColor, ra.LineThickness);
				} else if(x >= ra.RulerTicksBounds.X && x <= ra.RulerTicksBounds.Right) {
					int ticksBottom = ra.Ruler.GetLabelAlignment() != Alignment.Center ? labelRect.Bottom : ra.RulerTicksBounds.Bottom;
					e.Cache.DrawLine(new Point(x, ra.RulerTicksBounds.Y), new Point(x, ticksBottom), ra.LineColor, ra.LineThickness);
				}
				ra.PrevLineX = x;
			}
			// A skipped label leaves PrevArg untouched, so the next label is formatted against the
			// last label actually drawn. HorizontalIndent is the minimum gap between labels.
			if(ra.PrevLabelRect.Right + ra.HorizontalIndent > labelRect.Left) return;
			ra.PrevArg = arg;
			// A handler may set Handled to paint the label itself, or set an appearance whose font
			// and color replace the computed ones.
			if(Events[customDrawLabel] != null) {
				DateTimeRangeClientCustomDrawLabelEventArgs args = new DateTimeRangeClientCustomDrawLabelEventArgs();
				args.Ruler = ra.Ruler;
				args.Cache = (GraphicsCache)e.Cache;
				args.Text = labelText;
				args.Color = ra.LabelColor;
				args.Font = currentFont;
				args.Value = arg;
				args.Bounds = labelRect;
				args.PrevValue = prevArg;
				args.OriginalAppearance = ra.Ruler.AppearanceLabel;
				RaiseCustomDrawLabel(args);
				if(!args.Handled) {
					AppearanceObject appearance = args.HasSetAppearance ? args.Appearance : ra.Ruler.AppearanceLabel;
					// For non-centred content-area labels without ticks, a line runs from the
					// ticks strip's bottom down past the label and its padding.
					if(ra.Ruler.GetShowInContentArea() && ra.Ruler.GetLabelAlignment() != Alignment.Center && !GetDrawTicks(ra.Ruler)) ((GraphicsCache)e.Cache).DrawLine(new Point(x, ra.RulerTicksBounds.Bottom), new Point(x, ra.RulerTicksBounds.Bottom + labelRect.Height + ra.LabelPadding.Vertical), ra.LineColor, ra.LineThickness);
					if(args.HasSetAppearance)
						((GraphicsCache)e.Cache).DrawString(args.Text, appearance.Font, appearance.ForeColor, args.Bounds, appearance.GetStringFormatInfo());
					else
						((GraphicsCache)e.Cache).DrawString(args.Text, args.Font, args.Color, args.Bounds, appearance.GetStringFormatInfo());
				}
			} else {
				if(ra.Ruler.GetShowInContentArea() && ra.Ruler.GetLabelAlignment() != Alignment.Center && !GetDrawTicks(ra.Ruler)) ((GraphicsCache)e.Cache).DrawLine(new Point(x, ra.RulerTicksBounds.Bottom), new Point(x, ra.RulerTicksBounds.Bottom + labelRect.Height + ra.LabelPadding.Vertical), ra.LineColor, ra.LineThickness);
				((GraphicsCache)e.Cache).DrawString(labelText, currentFont, ra.LabelColor, labelRect, ra.Ruler.AppearanceLabel.GetStringFormatInfo());
			}
			// Recorded only for drawn labels, as the reference for the next overlap check.
			ra.PrevLabelRect = labelRect;
		}
		/// <summary>
		/// Runs the CustomLabelText handlers on e, which may replace its Text.
		/// </summary>
		protected internal void RaiseCustomLabelText(LabelTextEventArgs e) {
			var handler = Events[customLabelText] as LabelTextEventHandler;
			if(handler != null) handler(this, e);
		}
		/// <summary>
		/// Builds paint args holding only the cache. The result is the label-strip rulers' total
		/// height, or 0 when labels are hidden.
		/// </summary>
		int IRangeControlClientEx.CalcRulerHeight(IGraphicsCache cache) {
			return CalcTotalRulersHeight(new RangeControlPaintEventArgs { Cache = cache });
		}
	}
	/// <summary>
	/// Only Text can be set from outside the assembly, so handlers can change the label text while
	/// the ruler and dates stay fixed.
	/// </summary>
	public class LabelTextEventArgs : EventArgs {
		public DateTimeRangeClientRuler Ruler { get; internal set; }
		public Nullable<DateTime> PrevValue { get; internal set; }
		public DateTime Value { get; internal set; }
		public string Text { get; set; }
	}
}
