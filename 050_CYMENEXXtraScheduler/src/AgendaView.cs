/*
 * Implements the scheduler's agenda view, which shows appointments in a grid control placed inside
 * the scheduler control instead of painting time cells itself. InitializeViewControls builds the
 * grid with a SchedulerGridView, lets AgendaGridBuilder configure it, adds it to the scheduler's
 * child controls and hooks its paint and mouse-wheel events. DisposeViewControls reverses those
 * steps and clears the field. It uses the grid without a null check, so it needs a grid that
 * InitializeViewControls created. Most other overrides supply agenda-specific objects (appearance,
 * painter, view info, layout context, templates) or neutralise base features such as grouping,
 * scroll bar reorientation and scroll position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Accessibility;
using CYMENEX.Accessibility;

namespace CYMENEX.XtraScheduler {
	public class AgendaView : SchedulerViewBase {
		#region Fields
		/// <summary>
		/// Grid hosting the agenda. It is null until InitializeViewControls runs and again after
		/// DisposeViewControls. Invalidate checks it for null, but PointToScreen and the dispose
		/// path do not.
		/// </summary>
		GridControl gridControl;
		#endregion
		public AgendaView(SchedulerControl control)
			: base(control) {
		}
		#region Public properties
		/// <summary>
		/// The cast relies on HtmlTemplatesBase being the AgendaViewHtmlTemplates built by
		/// CreateHtmlTemplates below; any other object would throw InvalidCastException.
		/// </summary>
		[
		ResourceDescription(ResXResource.AgendaView_HtmlTemplates_Description),
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public AgendaViewHtmlTemplates HtmlTemplates { get { return (AgendaViewHtmlTemplates)HtmlTemplatesBase; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override SchedulerMenuItemId MenuItemId { get { return SchedulerMenuItemId.View7; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override SchedulerViewType Type { get { return SchedulerViewType.Agenda; } }
		#region MenuCaption
		[
		Description("Gets or sets the menu caption string to indicate the Agenda view.\n.")]
		public override string MenuCaption {
			get { return base.MenuCaption; }
			set { base.MenuCaption = value; }
		}
		#endregion
		#region Appearance
		/// <summary>
		/// The cast relies on the base appearance being the AgendaViewAppearance produced by
		/// CreateAppearance.
		/// </summary>
		[
		Description("Provides access to the properties that control the appearance of the AgendaView‘s elements."),
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AgendaViewAppearance Appearance { get { return (AgendaViewAppearance)base.Appearance; } }
		#endregion
		#region DayCount
		/// <summary>
		/// Delegates to the InnerAgendaView that CreateInnerView builds. While no inner view
		/// exists, the getter returns 0 (not the declared default of 1) and the setter silently
		/// drops the value.
		/// </summary>
		[
		Description("Gets or sets the number of days displayed in the view."),
		DefaultValue(1),
		XtraSerializableProperty()]
		public int DayCount {
			get {
				return InnerView != null ? ((InnerAgendaView)InnerView).DayCount : 0;
			}
			set {
				if (InnerView != null)
					((InnerAgendaView)InnerView).DayCount = value;
			}
		}
		#endregion
		#region GroupSeparatorWidth
		/// <summary>
		/// This member has no override keyword, so it hides the base member only to attach
		/// attributes that keep it out of the property grid, code completion and designer code.
		/// Reads and writes still go to the base value, and access through a SchedulerViewBase
		/// reference skips these attributes.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int GroupSeparatorWidth {
			get { return base.GroupSeparatorWidth; }
			set { base.GroupSeparatorWidth = value; }
		}
		#endregion
		#region ResourcesPerPage
		/// <summary>
		/// Same hiding pattern as GroupSeparatorWidth: the value passes straight through to the
		/// base.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ResourcesPerPage {
			get { return base.ResourcesPerPage; }
			set { base.ResourcesPerPage = value; }
		}
		#endregion
		#region ShowMoreButtons
		/// <summary>
		/// Hidden pass-through to the base value, like the members above.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowMoreButtons {
			get { return base.ShowMoreButtons; }
			set { base.ShowMoreButtons = value; }
		}
		#endregion
		#region GridControl
		internal GridControl GridControl { get { return gridControl; } }
		#endregion
		#region DateTimeScrollbarVisible
		/// <summary>
		/// Hidden pass-through to the base value, like the members above.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DateTimeScrollbarVisible { get { return base.DateTimeScrollbarVisible; } set { base.DateTimeScrollbarVisible = value; } }
		#endregion
		#region AppointmentDisplayOptions
		/// <summary>
		/// The cast holds only for the AgendaViewAppointmentDisplayOptions returned by
		/// CreateAppointmentDisplayOptionsCore.
		/// </summary>
		[Description("Provides access to options that enable you to show or hide certain view elements."),
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Content)
]
		public AgendaViewAppointmentDisplayOptions AppointmentDisplayOptions { get { return (AgendaViewAppointmentDisplayOptions)base.AppointmentDisplayOptions; } }
		#endregion
		#region ActualGroupType
		/// <summary>
		/// Reports no grouping whatever group type has been set elsewhere on the scheduler.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override SchedulerGroupType ActualGroupType { get { return SchedulerGroupType.None; } }
		#endregion
		#region IsControlContainer
		/// <summary>
		/// Marks this view as hosting a child control, namely the grid.
		/// </summary>
		internal override bool IsControlContainer { get { return true; } }
		#endregion
		#endregion
		#region Public methods
		public override void InitializeViewControls() {
			CreateAndInitializeGridControl();
		}
		/// <summary>
		/// Handlers are removed first so the disposed grid no longer calls into this view. The grid
		/// is then disposed, removed from the scheduler's Controls collection if still present, and
		/// the field is cleared so Invalidate stops forwarding to it.
		/// </summary>
		public override void DisposeViewControls() {
			UnsubscribeGridEvents(GridControl);
			gridControl.Dispose();
			if (Control.Controls.Contains(gridControl))
				Control.Controls.Remove(gridControl);
			gridControl = null;
		}
		public override void Invalidate(Rectangle bounds) {
			base.Invalidate(bounds);
			// Before InitializeViewControls or after DisposeViewControls, only the base
			// invalidation happens.
			if (GridControl == null || Control == null)
				return;
			// Converts the rectangle from scheduler client coordinates to grid client coordinates
			// by way of screen coordinates. For example, if the grid's client area starts at (10,
			// 40) inside the scheduler, bounds at (100, 100) become (90, 60), and the size is
			// kept.
			Point controlPoint = Control.PointToScreen(bounds.Location);
			Point gridPoint = GridControl.PointToClient(controlPoint);
			GridControl.Invalidate(new Rectangle(gridPoint, bounds.Size));
		}
		#endregion
		#region Abstracts impl
		/// <summary>
		/// Leaves the scroll bar untouched and reports that no orientation change was made.
		/// </summary>
		protected internal override bool ChangeDateTimeScrollBarOrientationIfNeeded(DateTimeScrollBar scrollBar) {
			return false;
		}
		protected internal override bool ChangeResourceScrollBarOrientationIfNeeded(ResourceNavigator navigator) {
			return false;
		}
		#endregion
		#region Virtual factory methods impl
		protected internal override BaseViewAppearance CreateAppearance() {
			return new AgendaViewAppearance();
		}
		protected internal override BaseViewAppearance CreateFrozenAppearance() {
			return new AgendaViewFrozenAppearance();
		}
		protected internal override ViewDateTimeScrollController CreateDateTimeScrollController() {
			return new AgendaViewDateTimeScrollController(this);
		}
		protected internal override ViewFactoryHelper CreateFactoryHelper() {
			return new AgendaViewFactoryHelper();
		}
		protected internal override InnerSchedulerViewBase CreateInnerView() {
			return new InnerAgendaView(this, new AgendaViewProperties());
		}
		/// <summary>
		/// A null paint style is rejected through the Exceptions helper. The scheduler's
		/// right-to-left state is passed on so the painter can build a mirrored layout.
		/// </summary>
		protected internal override ViewPainter CreatePainter(SchedulerPaintStyle paintStyle) {
			if (paintStyle == null)
				Exceptions.ThrowArgumentException("paintStyle", paintStyle);
			return paintStyle.CreateAgendaViewPainter(Control.IsRightToLeft);
		}
		protected internal override SchedulerViewInfoBase CreateViewInfoCore() {
			return new AgendaViewInfo(this);
		}
		/// <summary>
		/// Applies no setup beyond what the AgendaViewInfo constructor does.
		/// </summary>
		protected internal override void InitializeViewInfo(SchedulerViewInfoBase viewInfo) {
		}
		#endregion
		#region IInnerSchedulerViewDataProvider
		/// <summary>
		/// Accepts any scroll value without clamping.
		/// </summary>
		protected internal override double ConstrainScrollValue(double value) {
			return value;
		}
		/// <summary>
		/// Always reports position 0.0 for the date-time scroll.
		/// </summary>
		protected internal override double GetScrollValue() {
			return 0.0;
		}
		#endregion
		#region CreateHtmlTemplates
		protected override ViewBaseHtmlTemplates CreateHtmlTemplates() {
			return new AgendaViewHtmlTemplates();
		}
		#endregion
		/// <summary>
		/// The field is assigned first because the GridControl property reads it. MainView is set
		/// before the builder runs, so the builder works on the SchedulerGridView. The grid is
		/// added to the scheduler's controls and its events are hooked only after it is configured.
		/// </summary>
		void CreateAndInitializeGridControl() {
			gridControl = CreateGridControl();
			GridView view = new SchedulerGridView(GridControl, Control);
			GridControl.MainView = view;
			AgendaGridBuilder builder = new AgendaGridBuilder();
			builder.Execute(GridControl);
			Control.Controls.Add(GridControl);
			SubscribeGridEvents(GridControl);
		}
		void UnsubscribeGridEvents(GridControl gridControl) {
			gridControl.PaintEx -= new PaintExEventHandler(OnGridControlPaint);
			gridControl.MouseWheel -= new MouseEventHandler(OnGridControlMouseWheel);
		}
		void SubscribeGridEvents(GridControl gridControl) {
			gridControl.PaintEx += new PaintExEventHandler(OnGridControlPaint);
			gridControl.MouseWheel += new MouseEventHandler(OnGridControlMouseWheel);
		}
		/// <summary>
		/// Lets CustomDraw handlers paint over the grid in scheduler coordinates. For example, with
		/// the grid at (10, 40), the cache origin moves by (-10, -40) and the event is raised with
		/// the grid as sender, the clip rectangle and the AdditionalHeaderCaption appearance. The
		/// finally block moves the origin back so later grid painting is not offset, even if a
		/// handler throws.
		/// </summary>
		void OnGridControlPaint(object sender, PaintExEventArgs e) {
			GraphicsCache cache = e.Cache;
			ViewPainterBase.TranslateTransform(cache, -GridControl.Location.X, -GridControl.Location.Y);
			try {
				CustomDrawObjectEventArgs args = new CustomDrawObjectEventArgs(new ObjectInfoArgs(cache), e.ClipRectangle, null, null, Appearance.AdditionalHeaderCaption, Control.LookAndFeel, Control.HtmlImages);
				RaiseCustomDraw(sender, args);
			}
			finally {
				ViewPainterBase.TranslateTransform(cache, GridControl.Location.X, GridControl.Location.Y);
			}
		}
		/// <summary>
		/// Any wheel turn over the grid closes all flyouts the scheduler has open.
		/// </summary>
		void OnGridControlMouseWheel(object sender, MouseEventArgs e) {
			Control.CloseAllFlyouts(false);
		}
		/// <summary>
		/// Subclasses may return another GridControl; whatever is returned gets a SchedulerGridView
		/// and the builder's setup.
		/// </summary>
		protected virtual GridControl CreateGridControl() {
			return new AgendaGridControl(Control);
		}
		#region CreateAppointmentDisplayOptionsCore
		protected internal override AppointmentDisplayOptions CreateAppointmentDisplayOptionsCore() {
			return new AgendaViewAppointmentDisplayOptions();
		}
		#endregion
		#region GetAllowHtmlText
		/// <summary>
		/// HTML text in appointments follows AppointmentDisplayOptions.AllowHtmlText.
		/// </summary>
		protected internal override bool GetAllowHtmlText() {
			return AppointmentDisplayOptions.AllowHtmlText;
		}
		#endregion
		#region CreateLayoutContext
		protected override LayoutContextBase CreateLayoutContext() {
			return new AgendaViewLayoutContext(this);
		}
		#endregion
		#region StatusDisplayType
		/// <summary>
		/// An actual override, hidden from designers and code completion, that keeps the base
		/// behaviour.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override SchedulerViewStatusDisplayType StatusDisplayType {
			get { return base.StatusDisplayType; }
			set { base.StatusDisplayType = value; }
		}
		#endregion
		/// <summary>
		/// Maps from grid client coordinates, not the scheduler's. It throws NullReferenceException
		/// while no grid exists.
		/// </summary>
		protected internal override Point PointToScreen(Point point) {
			return GridControl.PointToScreen(point);
		}
		/// <summary>
		/// None of the three accessibility hooks supplies an object for this view; each returns
		/// null.
		/// </summary>
		protected internal override BaseViewAccessible CreateAccessibleInstance() {
			return null;
		}
		protected internal override BaseAccessible GetAccessibleForNotifySelection() {
			return null; 
		}
		protected internal override BaseAccessible GetAppointmentAccessibleForNotifySelection() {
			return null;
		}
	}
}
