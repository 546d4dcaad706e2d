/*
 * Defines printing option enums: print style kinds, preview form kinds, which resources to print,
 * calendar section and period kinds, view parts, one- or two-page layout, day arrangement, and an
 * internal ApplyToFlags bit set.
 */
namespace CYMENEX.XtraScheduler.Printing {
	#region SchedulerPrintStyleKind
	public enum SchedulerPrintStyleKind {
		Daily,
		Weekly,
		Monthly,
		TriFold,
		CalendarDetails,
		Memo,
		Default,
	}
	#endregion
	#region PrintPreviewFormKind
	public enum PrintPreviewFormKind { Ribbon, Bars }
	#endregion
	#region ResourcesKind
	public enum ResourcesKind { 
		All, 
		Visible, 
		OnScreen 
	}
	#endregion
	#region PrintStyleSectionKind
	public enum PrintStyleSectionKind {
		DailyCalendar,
		WeeklyCalendar,
		MonthlyCalendar
	}
	#endregion
	#region PeriodKind
	public enum PeriodKind {
		Day,
		Week,
		Month
	}
	#endregion
	#region ViewPart
	public enum ViewPart { 
		Left, 
		Right, 
		Both 
	}
	#endregion
	#region PageLayout
	public enum PageLayout { 
		OnePage, 
		TwoPage 
	}
	#endregion
	#region ArrangeDaysKind
	public enum ArrangeDaysKind {
		TopToBottom,
		LeftToRight
	}
	#endregion
	/// <summary>
	/// Lacks the Flags attribute, yet its members are distinct bits and All ORs all six, so values
	/// combine like flags; ToString on an unnamed combination gives a number.
	/// </summary>
	enum ApplyToFlags { 
		AllDayArea = 0x01,
		Appointment = 0x02,
		AppointmentStatus = 0x04,
		Header = 0x08,
		TimeRuler = 0x10,
		Cells = 0x20,
		All = AllDayArea | Appointment | AppointmentStatus | Header | TimeRuler | Cells
	}
}
