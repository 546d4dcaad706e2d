/*
 * Builds and exposes the scheduler's nine views. CreateViews constructs each one for the
 * SchedulerControl that owns the inner control and hands it to RegisterView. Each typed property
 * then looks up its view by SchedulerViewType through the base indexer and casts it to the
 * concrete class. The casts assume that the indexer returns the view CreateViews registered for
 * that type. Content serialization on each property saves the settings of the view object rather
 * than the reference.
 */
using System.ComponentModel;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Serializing;


namespace CYMENEX.XtraScheduler {
	public class SchedulerViewRepository : SchedulerViewTypedRepositoryBase<SchedulerViewBase> {
		#region DayView
		/// <summary>
		/// Casts the Day entry; this holds because CreateViews registers a DayView.
		/// </summary>
		[Description("Gets an object that defines the settings of the scheduler’s Day View."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public DayView DayView { get { return (DayView)this[SchedulerViewType.Day]; } }
		#endregion
		#region WorkWeekView
		[Description("Gets an object that defines the settings of the scheduler’s Work Week View."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public WorkWeekView WorkWeekView { get { return (WorkWeekView)this[SchedulerViewType.WorkWeek]; } }
		#endregion
		#region WeekView
		[Description("Gets an object that defines the settings of the scheduler’s Week View."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public WeekView WeekView { get { return (WeekView)this[SchedulerViewType.Week]; } }
		#endregion
		#region MonthView
		[Description("Gets an object that defines the settings of the scheduler’s Month View."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public MonthView MonthView { get { return (MonthView)this[SchedulerViewType.Month]; } }
		#endregion
		#region TimelineView
		[Description("Gets an object that defines the settings of the scheduler’s Timeline View."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public TimelineView TimelineView { get { return (TimelineView)this[SchedulerViewType.Timeline]; } }
		#endregion
		#region YearView
		/// <summary>
		/// Unlike its neighbours, this property takes its description from a resource entry rather
		/// than a literal string; the cast works the same way.
		/// </summary>
		[
		ResourceDescription(ResXResource.SchedulerControl_YearView_Description),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public YearView YearView { get { return (YearView)this[SchedulerViewType.Year]; } }
		#endregion
		#region GanttView
		[Description("Gets an object that defines the settings of the scheduler’s Gantt view."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public GanttView GanttView { get { return (GanttView)this[SchedulerViewType.Gantt]; } }
		#endregion
		#region FullWeekView
		[Description("Gets an object that defines the settings of the scheduler’s Full Week View."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public FullWeekView FullWeekView { get { return (FullWeekView)this[SchedulerViewType.FullWeek]; } }
		#endregion
		#region AgendaView
		/// <summary>
		/// The returned AgendaView has no grid until its InitializeViewControls is called.
		/// </summary>
		[Description("Gets an object that defines the settings of the scheduler’s Agenda View."),
		Category("View"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public AgendaView AgendaView { get { return (AgendaView)this[SchedulerViewType.Agenda]; } }
		#endregion
		/// <summary>
		/// control.Owner is cast to SchedulerControl, so any other owner type throws
		/// InvalidCastException here. Every view receives the same owner, which its constructor
		/// passes on to SchedulerViewBase, as AgendaView's constructor shows.
		/// </summary>
		protected internal override void CreateViews(InnerSchedulerControl control) {
			SchedulerControl owner = (SchedulerControl)control.Owner;
			RegisterView(new DayView(owner));
			RegisterView(new WorkWeekView(owner));
			RegisterView(new FullWeekView(owner));
			RegisterView(new WeekView(owner));
			RegisterView(new MonthView(owner));
			RegisterView(new TimelineView(owner));
			RegisterView(new GanttView(owner));
			// Constructing AgendaView only stores the owner through the base constructor; no grid
			// control is created at registration.
			RegisterView(new AgendaView(owner));
			RegisterView(new YearView(owner));
		}
	}
}
