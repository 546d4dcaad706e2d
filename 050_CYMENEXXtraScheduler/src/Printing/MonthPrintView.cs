/*
 * Builds a month view used only for printing. It takes a view part, graphics info and a print
 * style, copies the style's fonts and color converter, and hands them to a print-specific view
 * info, painter and layout context. Before drawing, the painter recolors appointments, headers,
 * weeks and cells through the converter, lets the flat month painter draw, and then frames the
 * whole view in black. Overrides switch off tabs, alternate headers, navigation buttons and
 * reaction to control changes.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Printing.Native;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Internal;
#endregion

namespace CYMENEX.XtraScheduler.Printing {
	#region MonthPrintView
	public class MonthPrintView : MonthView {
		#region Fields
		ViewPart part;
		GraphicsInfo gInfo;
		PrintColorConverter colorConverter;
		Font headingsFont;
		Font appointmentFont;
		bool singleMonthOnly;
		DateTime month;
		#endregion
		/// <summary>
		/// Throws for a null gInfo or printStyle, but part is stored unchecked. The fonts are
		/// cloned so the view holds its own Font objects rather than the style's.
		/// </summary>
		public MonthPrintView(SchedulerControl control, ViewPart part, GraphicsInfo gInfo, SchedulerPrintStyle printStyle)
			: base(control) {
			if (gInfo == null)
				Exceptions.ThrowArgumentNullException("gInfo");
			if (printStyle == null)
				Exceptions.ThrowArgumentNullException("printStyle");
			this.part = part;
			this.gInfo = gInfo;
			this.colorConverter = printStyle.ColorConverter;
			this.headingsFont = (Font)printStyle.HeadingsFont.Clone();
			this.appointmentFont = (Font)printStyle.AppointmentFont.Clone();
		}
		protected internal override bool HeaderAlternateEnabled { get { return false; } }
		internal ViewPart ViewPart { get { return part; } }
		internal Font HeadingsFont { get { return headingsFont; } }
		internal Font AppointmentFont { get { return appointmentFont; } }
		internal PrintColorConverter ColorConverter { get { return colorConverter; } }
		protected internal override bool DrawMoreButtonsOverAppointments { get { return false; } }
		protected internal virtual bool SingleMonthOnly { 
			get { return singleMonthOnly; } 
			set { singleMonthOnly = value; }
		}
		protected internal virtual DateTime Month { 
			get { return month; }
			set { month = value; }
		}
		protected override bool IsSupportTabs { get { return false; } }
		protected internal override bool GetAllowHtmlText() {
			// When no display options are set, HTML text is treated as not allowed.
			return AppointmentDisplayOptions == null ? false : AppointmentDisplayOptions.AllowHtmlText;
		}
		protected internal override bool GetAllowPartiallyVisibleTextRows() {
			return true;
		}
		protected internal override ViewPainter CreatePainter(SchedulerPaintStyle paintStyle) {
			// The requested paint style is ignored. Printing always uses the flat print painter
			// with this view's color converter, and the painter is initialized before it is
			// returned.
			MonthPrintViewPainter result = new MonthPrintViewPainter(Control.IsRightToLeft, colorConverter);
			result.Initialize();
			return result;
		}
		protected internal override SchedulerViewInfoBase CreateViewInfoCore() {
			return new MonthPrintViewInfo(this, part, gInfo);
		}
		protected internal override BaseViewAppearance CreateAppearance() {
			// The same cloned headings font object is assigned to both the header captions and the
			// cell-header captions.
			MonthViewAppearance result = (MonthViewAppearance)base.CreateAppearance();
			result.HeaderCaption.Font = headingsFont;
			result.CellHeaderCaption.Font = headingsFont;
			result.Appointment.Font = appointmentFont;
			result.Appointment.TextOptions.VAlignment = VertAlignment.Top;
			return result;
		}
		protected internal override BaseViewAppearance CreateFrozenAppearance() {
			// Builds a new appearance on each call rather than a separate frozen copy, so both
			// come from the print fonts.
			return CreateAppearance();
		}
		/// <summary>
		/// Left empty so changes on the live control do not reach the print view.
		/// </summary>
		protected override void NotifyControlChanges(SchedulerControlChangeType change) {
		}
		protected internal override void ResetCellScrollBarsVisibility() { }
		protected override LayoutContextBase CreateLayoutContext() {
			return new MonthPrintViewLayoutContext(this);
		}
	}
	#endregion
	#region MonthPrintViewPainter
	public class MonthPrintViewPainter : MonthViewPainterFlat {
		#region Fields
		PrintColorConverter colorConverter;
		ColorConverterHelper colorConverterHelper;
		#endregion
		public MonthPrintViewPainter(bool isRightToLeft, PrintColorConverter colorConverter)
			: base(isRightToLeft) {
			this.colorConverter = colorConverter;
			this.colorConverterHelper = new ColorConverterHelper(colorConverter) ;
		}
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new Native.SchedulerHeaderFlatPrintPainter(IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new Native.SchedulerHeaderVerticalFlatPrintPainter(IsRightToLeft);
		}
		/// <summary>
		/// Colors are converted on the view info before base drawing, so the painted output already
		/// uses print colors. The black frame is drawn last so nothing covers it. The cast throws
		/// if the view info is not a MonthViewInfo.
		/// </summary>
		public override void Draw(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			ApplyColorConverter((MonthViewInfo)viewInfo);
			base.Draw(cache, viewInfo);
			cache.DrawRectangle(cache.GetPen(Color.Black), viewInfo.Bounds);
		}
		#region ApplyColorConverter
		/// <summary>
		/// Converts appointments from every cell container, then the three header lists, and then
		/// each week in turn.
		/// </summary>
		internal void ApplyColorConverter(WeekViewInfo viewInfo) {
			colorConverterHelper.ApplyColorConverterToAppointments(viewInfo.CellContainers.SelectMany(c => c.AppointmentViewInfos));
			colorConverterHelper.ApplyColorConverterToHeaders(viewInfo.GroupSeparators);
			colorConverterHelper.ApplyColorConverterToHeaders(viewInfo.WeekDaysHeaders);
			colorConverterHelper.ApplyColorConverterToHeaders(viewInfo.ResourceHeaders);
			viewInfo.Weeks.ForEach(ApplyColorConverterToWeek);
		}
		/// <summary>
		/// Each week container must be a SingleWeekViewInfo. The border is set to black before
		/// conversion, so the converter receives black as the border color.
		/// </summary>
		void ApplyColorConverterToWeek(SchedulerViewCellContainer week) {
			SingleWeekViewInfo viewInfo = (SingleWeekViewInfo)week;
			viewInfo.Appearance.BorderColor = Color.Black;
			colorConverter.ConvertAppearance(viewInfo.Appearance);
			viewInfo.Cells.ForEach(ApplyColorConverterToCell);
		}
		/// <summary>
		/// Follows the same order as for weeks: black border first, then the cell appearance
		/// conversion, then the cell's own header through the helper.
		/// </summary>
		void ApplyColorConverterToCell(SchedulerViewCellBase cell) {
			SingleWeekCellBase singleWeekCell = (SingleWeekCellBase)cell;
			cell.Appearance.BorderColor = Color.Black;
			colorConverter.ConvertCellAppearance(cell.Appearance);
			colorConverterHelper.ApplyColorConverterToHeader(singleWeekCell.Header);
		}
		#endregion
		protected override MoreButtonPainter CreateMoreButtonPainter() {
			return new MoreItemsPrintPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return null;
		}
	}
	#endregion
}
