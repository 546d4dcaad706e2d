/*
 * Defines the event-argument objects the scheduler control hands to its event handlers: navigation
 * clicks, page-setup resources, painting, popup menus, dialog display (appointment, recurrent
 * action, reminders, dependency), custom drawing, in-place editors and layout customization.
 * Settable members such as Handled, Allow, DialogResult, Menu, Caption and Cancel let a handler
 * pass values back. The custom-draw classes wrap an ObjectInfoArgs and its bounds together with
 * delegates for the default painting. DrawHtml builds painter arguments from the stored
 * appearance, look-and-feel and images, and passes the args object itself as the field source, so
 * template lookups go through GetValue and GetDisplayValue to the wrapped provider.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using System.ComponentModel;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Serializing;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraEditors;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraEditors.Controls;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html.CssParser;

namespace CYMENEX.XtraScheduler {
	#region NavigationButtonClickEventArgs
	public class NavigationButtonClickEventArgs : HandledEventArgs {
		/// <summary>
		/// Guard rejects a null interval at construction, but the public setter below lets a
		/// handler assign any value afterwards.
		/// </summary>
		internal NavigationButtonClickEventArgs(TimeInterval interval) {
			Guard.ArgumentNotNull(interval, "interval");
			AppointmentInterval = interval;
		}
		public TimeInterval AppointmentInterval { get; set; }
	}
	#endregion
	#region CustomizePageSetupResourcesEventArgs
	public class CustomizePageSetupResourcesEventArgs : EventArgs {
		/// <summary>
		/// No null check here, so Resources may start as null.
		/// </summary>
		internal CustomizePageSetupResourcesEventArgs(ResourceBaseCollection resources) {
			Resources = resources;
		}
		public ResourceBaseCollection Resources { get; set; }
	}
	#endregion
	#region SchedulerControlPaintEventArgs
	public class SchedulerControlPaintEventArgs : BasePaintEventArgs {
		public SchedulerControlPaintEventArgs(GraphicsCache cache, PaintEventArgs e) : base(cache, e) { }
	}
	#endregion
	#region PopupMenuShowingEventArgs
	public class PopupMenuShowingEventArgs : EventArgs {
		SchedulerPopupMenu menu;
		SchedulerHitInfo hitInfo;
		Point point;
		Views.SchedulerMenuType menuType;
		bool allow;
		/// <summary>
		/// All five values are captured as given. Afterwards only Menu and Allow can be changed by
		/// a handler; MenuType, HitInfo and Point stay read-only.
		/// </summary>
		public PopupMenuShowingEventArgs(SchedulerPopupMenu menu, SchedulerHitInfo hitInfo, Point point, Views.SchedulerMenuType menuType, bool allow) {
			this.menu = menu;
			this.hitInfo = hitInfo;
			this.point = point;
			this.menuType = menuType;
			this.allow = allow;
		}
		public SchedulerPopupMenu Menu {
			get { return menu; }
			set { menu = value; }
		}
		public Views.SchedulerMenuType MenuType { get { return menuType; } }
		public SchedulerHitInfo HitInfo { get { return hitInfo; } }
		public bool Allow { get { return allow; } set { allow = value; } }
		public Point Point { get { return point; } }
	}
	#endregion
	#region PreparePopupMenuEventArgs (obsolete)
	/// <summary>
	/// Adds no members. Because it derives from PopupMenuShowingEventArgs, an instance can be
	/// passed wherever the newer type is expected.
	/// </summary>
	[Obsolete("You should use the 'PopupMenuShowingEventArgs' instead.")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PreparePopupMenuEventArgs : PopupMenuShowingEventArgs {
		public PreparePopupMenuEventArgs(SchedulerPopupMenu menu, SchedulerHitInfo hitInfo, Point point, Views.SchedulerMenuType menuType, bool allow)
			: base(menu, hitInfo, point, menuType, allow) {
		}
	}
	#endregion
	#region PrepareContextMenuEventArgs (obsolete)
	/// <summary>
	/// Sits one level further down the same chain, so it is also a PopupMenuShowingEventArgs.
	/// </summary>
	[Obsolete("You should use the 'PopupMenuShowingEventArgs' instead.")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PrepareContextMenuEventArgs : PreparePopupMenuEventArgs {
		public PrepareContextMenuEventArgs(SchedulerPopupMenu menu, SchedulerHitInfo hitInfo, Point point, Views.SchedulerMenuType menuType, bool allow)
			: base(menu, hitInfo, point, menuType, allow) {
		}
	}
	#endregion
	#region ShowFormEventArgs
	/// <summary>
	/// Common base for the dialog-display arguments. With no constructor, Handled starts false,
	/// DialogResult starts at DialogResult.None and Parent starts null.
	/// </summary>
	public class ShowFormEventArgs : EventArgs {
		DialogResult dialogResult;
		bool handled;
		IWin32Window parent;
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
		public DialogResult DialogResult {
			get { return dialogResult; }
			set { dialogResult = value; }
		}
		public IWin32Window Parent {
			get { return parent; }
			set { parent = value; }
		}
	}
	#endregion
	#region AppointmentFormEventArgs
	public class AppointmentFormEventArgs : ShowFormEventArgs {
		Appointment apt;
		bool readOnly;
		bool openRecurrenceForm;
		CommandSourceType commandSourceType;
		/// <summary>
		/// Delegates with CommandSourceType.Unknown, readOnly false and openRecurrenceForm false.
		/// </summary>
		public AppointmentFormEventArgs(Appointment apt)
			: this(apt, CommandSourceType.Unknown, false, false) {
		}
		protected internal AppointmentFormEventArgs(Appointment apt, CommandSourceType commandSourceType, bool readOnly, bool openRecurrenceForm) {
			// A null appointment throws through the Exceptions helper before any field is
			// assigned.
			if (apt == null)
				Exceptions.ThrowArgumentException("apt", apt);
			this.apt = apt;
			this.commandSourceType = commandSourceType;
			this.readOnly = readOnly;
			this.openRecurrenceForm = openRecurrenceForm;
		}
		public Appointment Appointment { get { return apt; } }
		public CommandSourceType CommandSourceType { get { return commandSourceType; } }
		public bool ReadOnly { get { return readOnly; } }
		public bool OpenRecurrenceForm { get { return openRecurrenceForm; } }
	}
	#endregion
	#region AppointmentImagesEventArgs
	public class AppointmentImagesEventArgs : EventArgs {
		IAppointmentViewInfo viewInfo;
		AppointmentImageInfoCollection imageInfos;
		public AppointmentImagesEventArgs(IAppointmentViewInfo viewInfo, AppointmentImageInfoCollection imageInfos) {
			// Both arguments are checked, imageInfos first, so passing two nulls reports
			// imageInfos.
			Guard.ArgumentNotNull(imageInfos, "imageInfos");
			Guard.ArgumentNotNull(viewInfo, "viewInfo");
			this.viewInfo = viewInfo;
			this.imageInfos = imageInfos;
		}
		public AppointmentImageInfoCollection ImageInfoList { get { return imageInfos; } }
		/// <summary>
		/// Not stored; it is read from the view info on every access.
		/// </summary>
		public Appointment Appointment { get { return ViewInfo.Appointment; } }
		public IAppointmentViewInfo ViewInfo { get { return viewInfo; } }
	}
	#endregion
	#region DeleteRecurrentAppointmentFormEventArgs
	public class DeleteRecurrentAppointmentFormEventArgs : RecurrentAppointmentActionFormEventArgs {
		public DeleteRecurrentAppointmentFormEventArgs(Appointment apt) : base(apt) { }
		/// <summary>
		/// Maps onto QueryResult: assigning true stores Series and false stores Occurrence. The
		/// getter returns true only for Series, so any other QueryResult value reads as false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("You should use the 'QueryResult' instead.")]
		public bool DeleteSeries {
			get { return QueryResult == RecurrentAppointmentAction.Series; }
			set { QueryResult = value ? RecurrentAppointmentAction.Series : RecurrentAppointmentAction.Occurrence; }
		}
	}
	#endregion
	#region EditRecurrentAppointmentFormEventArgs
	public class EditRecurrentAppointmentFormEventArgs : RecurrentAppointmentActionFormEventArgs {
		public EditRecurrentAppointmentFormEventArgs(Appointment apt) : base(apt) { }
		public EditRecurrentAppointmentFormEventArgs(Appointment apt, CommandSourceType commandSourceType, bool readOnly, bool openRecurrenceForm)
			: base(apt, commandSourceType, readOnly, openRecurrenceForm) {
		}
	}
	#endregion
	#region RemindersFormEventArgs
	public class RemindersFormEventArgs : ShowFormEventArgs {
		ReminderAlertNotificationCollection alerts;
		public RemindersFormEventArgs(ReminderAlertNotificationCollection alerts) {
			if (alerts == null)
				Exceptions.ThrowArgumentException("alerts", alerts);
			this.alerts = alerts;
		}
		public ReminderAlertNotificationCollection AlertNotifications { get { return alerts; } }
	}
	#endregion
	#region CustomDrawObjectEventArgs
	/// <summary>
	/// Besides the object being drawn and its bounds, it keeps the appearance, look-and-feel and
	/// HTML images that DrawHtml needs. It implements the field-value interface by forwarding to
	/// the provider it was given.
	/// </summary>
	public class CustomDrawObjectEventArgs : EventArgs, IDxHtmlFieldValueProvider {
		ObjectInfoArgs objectInfo;
		Rectangle bounds;
		DefaultDrawDelegate defaultDrawDelegate;
		bool handled;
		IDxHtmlFieldValueProvider fieldValueProvider;
		AppearanceObject appearanceObject;
		UserLookAndFeel lookAndFeel;
		object htmlImages;
		public CustomDrawObjectEventArgs(ObjectInfoArgs objectInfo, Rectangle bounds, DefaultDrawDelegate defaultDrawDelegate, IDxHtmlFieldValueProvider fieldValueProvider, AppearanceObject appearanceObject, UserLookAndFeel lookAndFeel, object htmlImages) {
			// Only objectInfo is checked. Every other argument, including the draw delegate and
			// the field provider, may be null.
			if (objectInfo == null)
				Exceptions.ThrowArgumentException("objectInfo", objectInfo);
			this.appearanceObject = appearanceObject;
			this.htmlImages = htmlImages;
			this.lookAndFeel = lookAndFeel;
			this.fieldValueProvider = fieldValueProvider;
			this.objectInfo = objectInfo;
			this.bounds = bounds;
			this.defaultDrawDelegate = defaultDrawDelegate;
		}
		public Rectangle Bounds { get { return this.bounds; } }
		public ObjectInfoArgs ObjectInfo { get { return objectInfo; } }
		public virtual bool Handled {
			get { return this.handled; }
			set { this.handled = value; }
		}
		/// <summary>
		/// Each read first passes the name to PaintApiTrace.CriticalWhenDirectX. The Cache property
		/// below reads ObjectInfo without that check.
		/// </summary>
		public virtual Graphics Graphics {
			get {
				CheckUsingGraphicsInDirectX();
				return ObjectInfo.Graphics;
			}
		}
		public virtual GraphicsCache Cache { get { return ObjectInfo.Cache; } }
		internal DefaultDrawDelegate DefaultDrawDelegate { get { return defaultDrawDelegate; } }
		/// <summary>
		/// Does nothing when no default delegate was supplied, and Handled is then left unchanged.
		/// Otherwise the default painting runs first and then Handled is set to true.
		/// </summary>
		public void DrawDefault() {
			if (defaultDrawDelegate != null) {
				defaultDrawDelegate();
				Handled = true;
			}
		}
		public virtual string GetDisplayValue(string fieldName) {
			// The null-conditional call returns null when no provider was given. The same applies
			// to GetValue below.
			return fieldValueProvider?.GetDisplayValue(fieldName);
		}
		public virtual object GetValue(string fieldName) {
			return fieldValueProvider?.GetValue(fieldName);
		}
		void CheckUsingGraphicsInDirectX() {
			PaintApiTrace.CriticalWhenDirectX("CustomDrawObjectEventArgs.Graphics");
		}
		public void DrawHtml(HtmlTemplate template, Action<DxHtmlPainterArgs> setupArgs = null) {
			DrawHtml(template, null, setupArgs);
		}
		/// <summary>
		/// A new set of painter arguments is built on every call. setupArgs runs after the defaults
		/// are filled in, so it can override any of them before DxHtmlPainter.Default draws. The
		/// shorter overload passes a null context.
		/// </summary>
		public void DrawHtml(HtmlTemplate template, DxHtmlPainterContext context, Action<DxHtmlPainterArgs> setupArgs = null) {
			var arg = ToHtmlPainterArgs();
			if (setupArgs != null) {
				setupArgs(arg);
			}
			DxHtmlPainter.Default.Draw(template, arg, context);
		}
		/// <summary>
		/// FieldValueProvider is set to this object rather than to the wrapped provider, so
		/// template field lookups go through the virtual GetValue and GetDisplayValue, which
		/// subclasses may override.
		/// </summary>
		DxHtmlPainterArgs ToHtmlPainterArgs() {
			return new DxHtmlPainterArgs() {
				Cache = Cache,
				Bounds = Bounds,
				Appearance = appearanceObject,
				HtmlImages = htmlImages,
				LookAndFeel = lookAndFeel,
				FieldValueProvider = this,
			};
		}
	}
	#endregion
	#region CustomDrawTimeCellEventArgs
	public class CustomDrawTimeCellEventArgs : CustomDrawObjectEventArgs {
		MethodInvoker drawBackground;
		MethodInvoker drawBorders;
		public CustomDrawTimeCellEventArgs(ObjectInfoArgs objectInfo, Rectangle bounds,
			DefaultDrawDelegate defaultDrawDelegate, IDxHtmlFieldValueProvider fieldValueProvider, AppearanceObject appearanceObject, UserLookAndFeel lookAndFeel, object htmlImages,
			MethodInvoker drawBackground, MethodInvoker drawBorders)
			: base(objectInfo, bounds, defaultDrawDelegate, fieldValueProvider, appearanceObject, lookAndFeel, htmlImages) {
			this.drawBackground = drawBackground;
			this.drawBorders = drawBorders;
		}
		/// <summary>
		/// Runs only the border delegate and does nothing when it is null. Unlike DrawDefault,
		/// neither this method nor DrawBackground sets Handled.
		/// </summary>
		public void DrawBorders() {
			if (drawBorders != null) {
				drawBorders();
			}
		}
		public void DrawBackground() {
			if (drawBackground != null) {
				drawBackground();
			}
		}
	}
	#endregion
	#region CustomDrawTimeRegionEventArgs
	public class CustomDrawTimeRegionEventArgs : CustomDrawObjectEventArgs {
		internal CustomDrawTimeRegionEventArgs(Drawing.TimeRegionViewInfo timeRegionViewInfo, Rectangle bounds,
			DefaultDrawDelegate defaultDrawDelegate, IDxHtmlFieldValueProvider fieldValueProvider, AppearanceObject appearanceObject, UserLookAndFeel lookAndFeel, object htmlImages) : base(timeRegionViewInfo, bounds, defaultDrawDelegate, fieldValueProvider, appearanceObject, lookAndFeel, htmlImages) {
		}
		/// <summary>
		/// Hides the inherited ObjectInfo from the designer and IntelliSense. TimeRegionViewInfo
		/// casts that same object, and the cast succeeds because the constructor accepts only a
		/// TimeRegionViewInfo.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new ObjectInfoArgs ObjectInfo { get { return base.ObjectInfo; } }
		public TimeRegionViewInfo TimeRegionViewInfo { get { return (TimeRegionViewInfo)ObjectInfo; } }
		public TimeRegion TimeRegion { get { return TimeRegionViewInfo.TimeRegion; } }
	}
	#endregion
	#region CustomDrawAppointmentFlyoutSubjectEventArgs
	public class CustomDrawAppointmentFlyoutSubjectEventArgs : CustomDrawObjectEventArgs {
		readonly Rectangle statusBounds;
		readonly DefaultDrawDelegate defaultDrawStatusDelegate;
		readonly DefaultDrawDelegate defaultDrawBackgroundDelegate;
		readonly Appointment appointment;
		/// <summary>
		/// When objectInfo is an AppointmentBandDrawerViewInfoBase, the field provider and
		/// appearance come from its View. Otherwise the ?. chains hand nulls to the base. control
		/// is dereferenced for LookAndFeel and HtmlImages, so it must not be null.
		/// </summary>
		public CustomDrawAppointmentFlyoutSubjectEventArgs(SchedulerControl control, ObjectInfoArgs objectInfo, Appointment appointment, Rectangle bounds, Rectangle statusBounds,
			DefaultDrawDelegate defaultDrawDelegate, DefaultDrawDelegate defaultDrawStatusDelegate, DefaultDrawDelegate defaultDrawBackgroundDelegate)
			: base(objectInfo, bounds, defaultDrawDelegate, new CYMENEX.XtraScheduler.Internal.FieldValueProvider((objectInfo as AppointmentBandDrawerViewInfoBase)?.View?.HtmlElement?.Client, (objectInfo as AppointmentBandDrawerViewInfoBase)?.View?.HtmlElement), (objectInfo as AppointmentBandDrawerViewInfoBase)?.View?.Appearance, control.LookAndFeel, control.HtmlImages) {
			this.appointment = appointment;
			this.statusBounds = statusBounds;
			this.defaultDrawStatusDelegate = defaultDrawStatusDelegate;
			this.defaultDrawBackgroundDelegate = defaultDrawBackgroundDelegate;
		}
		/// <summary>
		/// Runs the status painting if a delegate exists. Neither this method nor
		/// DrawBackgroundDefault touches Handled.
		/// </summary>
		public void DrawStatusDefault() {
			if (defaultDrawStatusDelegate != null)
				defaultDrawStatusDelegate();
		}
		public void DrawBackgroundDefault() {
			if (defaultDrawBackgroundDelegate != null)
				defaultDrawBackgroundDelegate();
		}
		public Appointment Appointment { get { return appointment; } }
		public Rectangle StatusBounds { get { return statusBounds; } }
		internal DefaultDrawDelegate DefaultDrawStatusDelegate { get { return defaultDrawStatusDelegate; } }
		internal DefaultDrawDelegate DefaultDrawBackgroundDelegate { get { return defaultDrawBackgroundDelegate; } }
	}
	#endregion
	#region CustomizeDateNavigationBarCaptionEventArgs
	public class CustomizeDateNavigationBarCaptionEventArgs : EventArgs {
		/// <summary>
		/// Caption starts as the view info's caption and can be replaced by the handler. Interval
		/// has a private setter, so handlers can only read it.
		/// </summary>
		internal CustomizeDateNavigationBarCaptionEventArgs(Drawing.DateNavigationBarViewInfo viewInfo, TimeInterval viewInterval) {
			Interval = viewInterval;
			Caption = viewInfo.Caption;
		}
		public string Caption { get; set; }
		public TimeInterval Interval { get; private set; }
	}
	#endregion
	#region InplaceEditorEventArgs
	public class InplaceEditorEventArgs : AppointmentEventArgs {
		ISchedulerInplaceEditor inplaceEditor;
		ISchedulerInplaceEditorEx inplaceEditorEx;
		SchedulerInplaceEditorEventArgs schedulerInplaceEditorEventArgs;
		public InplaceEditorEventArgs(Appointment apt) : base(apt) { }
		/// <summary>
		/// Assigning a different editor disposes the current one first, and assigning null just
		/// disposes it. Assigning the same instance again returns early, so an editor is not
		/// disposed while it is still held.
		/// </summary>
		public ISchedulerInplaceEditor InplaceEditor {
			get { return inplaceEditor; }
			set {
				if (inplaceEditor == value)
					return;
				if (inplaceEditor != null)
					inplaceEditor.Dispose();
				inplaceEditor = value;
			}
		}
		/// <summary>
		/// Follows the same replace-and-dispose rule as InplaceEditor, tracked separately from it.
		/// </summary>
		public ISchedulerInplaceEditorEx InplaceEditorEx {
			get { return inplaceEditorEx; }
			set {
				if (inplaceEditorEx == value)
					return;
				if (inplaceEditorEx != null)
					inplaceEditorEx.Dispose();
				inplaceEditorEx = value;
			}
		}
		public SchedulerInplaceEditorEventArgs SchedulerInplaceEditorEventArgs { get { return schedulerInplaceEditorEventArgs; } set { schedulerInplaceEditorEventArgs = value; } }
	}
	#endregion
	#region AppointmentViewInfoCustomizingEventArgs
	public class AppointmentViewInfoCustomizingEventArgs : EventArgs {
		AppointmentViewInfo viewInfo;
		public AppointmentViewInfoCustomizingEventArgs(AppointmentViewInfo viewInfo) {
			if (viewInfo == null)
				Exceptions.ThrowArgumentException("viewInfo", viewInfo);
			this.viewInfo = viewInfo;
		}
		public AppointmentViewInfo ViewInfo { get { return viewInfo; } }
	}
	#endregion
	#region LayoutViewInfoCustomizingEventArgs
	public class LayoutViewInfoCustomizingEventArgs : EventArgs {
		/// <summary>
		/// Typed as object, so what ViewInfo holds depends on Kind.
		/// </summary>
		object viewInfo;
		LayoutElementKind kind;
		public LayoutViewInfoCustomizingEventArgs(object viewInfo, LayoutElementKind kind) {
			this.viewInfo = viewInfo;
			this.kind = kind;
		}
		public object ViewInfo { get { return viewInfo; } }
		public LayoutElementKind Kind { get { return kind; } }
		/// <summary>
		/// Plain auto-properties: ShouldRecalculateLayout starts false and Cache starts null until
		/// something assigns them.
		/// </summary>
		public bool ShouldRecalculateLayout { get; set; }
		public GraphicsCache Cache { get; set; }
	}
	#endregion
	#region PrepareFilterColumnEventArgs
	/// <summary>
	/// Inherits Cancel from CancelEventArgs, which starts false. FilterColumn can be replaced by
	/// the handler.
	/// </summary>
	public class PrepareFilterColumnEventArgs : CancelEventArgs {
		XtraEditors.Filtering.FilterColumn filterColumn;
		public PrepareFilterColumnEventArgs(XtraEditors.Filtering.FilterColumn filterColumn)
			: base() {
			this.filterColumn = filterColumn;
		}
		public XtraEditors.Filtering.FilterColumn FilterColumn {
			get { return filterColumn; }
			set { filterColumn = value; }
		}
	}
	#endregion
	#region AppointmentDependencyFormEventArgs
	public class AppointmentDependencyFormEventArgs : ShowFormEventArgs {
		AppointmentDependency dep;
		bool readOnly;
		CommandSourceType commandSourceType;
		/// <summary>
		/// The public constructor uses CommandSourceType.Unknown and readOnly false. The protected
		/// one throws on a null dependency before storing anything.
		/// </summary>
		public AppointmentDependencyFormEventArgs(AppointmentDependency dependency) : this(dependency, CommandSourceType.Unknown, false) { }
		protected internal AppointmentDependencyFormEventArgs(AppointmentDependency dep, CommandSourceType commandSourceType, bool readOnly) {
			if (dep == null)
				Exceptions.ThrowArgumentException("dep", dep);
			this.dep = dep;
			this.commandSourceType = commandSourceType;
			this.readOnly = readOnly;
		}
		public AppointmentDependency AppointmentDependency { get { return dep; } }
		public CommandSourceType CommandSourceType { get { return commandSourceType; } }
		public bool ReadOnly { get { return readOnly; } }
	}
	#endregion
}
