/*
 * Connects a SchedulerControl to the shared drag-and-drop behavior. A left-button press on
 * appointment content records the hit info and location, packs the data-source objects of the
 * selected appointments as drag data, and starts the drag with a preview image rendered on demand.
 * Each drag event is converted to portable arguments and passed to the scheduler's mouse handler,
 * and the effect the handler chooses is mapped back onto the event's action. The isInnerDrag and
 * leaveSource flags track a drag that began here: dropping it back on the scheduler commits it,
 * leaving the control and ending elsewhere cancels it, and EndDragDrop resets both flags.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Portable.Input;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Behaviors;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DragDrop;
using CYMENEX.Utils.DragDrop.Internal;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler;

public class SchedulerControlDragDropBehaviorSource : DragDropBehaviorSourceBase<SchedulerControl>
{
	private Point mouseDownLocation;

	private SchedulerHitInfo mouseDownHitInfo;

	private bool isInnerDrag;

	private bool leaveSource;

	public SchedulerControl Scheduler => base.Owner;

	protected override IntPtr Handle => base.Owner.Handle;

	protected override bool AllowSystemDrop => false;

	protected override bool IsHandleCreated => base.Owner.IsHandleCreated;

	/// <summary>
	/// Registers a factory so BehaviorManager attaches this source to SchedulerControl instances
	/// for DragDropBehavior.
	/// </summary>
	public static void Register()
	{
		BehaviorManager.Register<SchedulerControl, DragDropBehavior, SchedulerControlDragDropBehaviorSource>((SchedulerControl source) => new SchedulerControlDragDropBehaviorSource(source));
	}

	public static void Suppress(Type componentType)
	{
		BehaviorManager.Suppress(componentType, typeof(SchedulerControlDragDropBehaviorSource));
	}

	/// <summary>
	/// The subscription made here and the unsubscription in OnDisposeCore tie the mouse hook and
	/// the scheduler's drag-drop attachment to the lifetime of this object.
	/// </summary>
	public SchedulerControlDragDropBehaviorSource(SchedulerControl source)
		: base(source)
	{
		Scheduler.MouseDown += OnSchedulerMouseDown;
		Scheduler.AttachDragDropBehavior();
	}

	protected override void OnDisposeCore()
	{
		Scheduler.MouseDown -= OnSchedulerMouseDown;
		Scheduler.DetachDragDropBehavior();
		base.OnDisposeCore();
	}

	/// <summary>
	/// Renders the first selected appointment at the size of its own bounds and returns null when
	/// nothing is selected. The translation moves the appointment's top-left corner to the image
	/// origin, so bounds at (120,40) are drawn at (0,0). The painter's two support objects are
	/// swapped to the active view's ViewInfo for the draw and put back afterwards.
	/// </summary>
	private Image GetPreview()
	{
		AppointmentViewInfo[] selectedAppointmentViewInfos = GetSelectedAppointmentViewInfos();
		if (selectedAppointmentViewInfos.Length == 0)
		{
			return null;
		}
		AppointmentViewInfo appointmentViewInfo = selectedAppointmentViewInfos.FirstOrDefault();
		Size size = appointmentViewInfo.Bounds.Size;
		bool multiPreview = selectedAppointmentViewInfos.Length > 1;
		using DragPreviewRenderContext dragPreviewRenderContext = new DragPreviewRenderContext(multiPreview);
		GraphicsCache graphicsCache = dragPreviewRenderContext.Allocate(size);
		Color previewBackColor = GetPreviewBackColor();
		dragPreviewRenderContext.Clear(previewBackColor);
		System.Drawing.Drawing2D.GraphicsState gstate = graphicsCache.Graphics.Save();
		graphicsCache.TranslateTransform(-appointmentViewInfo.Bounds.Location.X, -appointmentViewInfo.Bounds.Location.Y, System.Drawing.Drawing2D.MatrixOrder.Prepend);
		graphicsCache.ClipInfo.MaximumBounds = appointmentViewInfo.Bounds;
		AppointmentPainter appointmentPainter = Scheduler.ActiveView.ViewInfo.Painter.AppointmentPainter;
		ISupportAppointments supportAppointments = appointmentPainter.SupportAppointments;
		ISupportHtmlText supportHtmlText = appointmentPainter.SupportHtmlText;
		appointmentPainter.SupportAppointments = Scheduler.ActiveView.ViewInfo;
		appointmentPainter.SupportHtmlText = Scheduler.ActiveView.ViewInfo;
		appointmentPainter.DrawAppointment(graphicsCache, appointmentViewInfo, Scheduler, false);
		appointmentPainter.SupportAppointments = supportAppointments;
		appointmentPainter.SupportHtmlText = supportHtmlText;
		graphicsCache.Graphics.Restore(gstate);
		graphicsCache.ResetMatrix();
		// With more than one selected appointment, a count legend is drawn at the top right, or at
		// the top left for right-to-left layouts. For example, a 200-pixel-wide preview with a
		// 40-pixel legend places the legend at x = 160.
		if (multiPreview)
		{
			Size size2 = dragPreviewRenderContext.CalcLegendMinSize(graphicsCache, selectedAppointmentViewInfos.Length);
			int x = (Scheduler.IsRightToLeft ? 0 : (size.Width - size2.Width));
			Rectangle bounds = new Rectangle(x, 0, size2.Width, size2.Height);
			dragPreviewRenderContext.DrawLegend(bounds, previewBackColor, selectedAppointmentViewInfos.Length);
		}
		return dragPreviewRenderContext.Render(0);
	}

	private Color GetPreviewBackColor()
	{
		return CommonSkins.GetSkin(Scheduler.LookAndFeel).GetSystemColor(SystemColors.Control);
	}

	private Rectangle GetBoundingRect(AppointmentViewInfo[] viewInfos)
	{
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> list2 = new System.Collections.Generic.List<int>();
		for (int i = 0; i < viewInfos.Length; i++)
		{
			AppointmentViewInfo appointmentViewInfo = viewInfos[i];
			list.Add(appointmentViewInfo.Bounds.X);
			list.Add(appointmentViewInfo.Bounds.Right);
			list2.Add(appointmentViewInfo.Bounds.Y);
			list2.Add(appointmentViewInfo.Bounds.Bottom);
		}
		Point location = new Point(list.Min(), list2.Min());
		Point point = new Point(list.Max(), list2.Max());
		return new Rectangle(location, new Size(point.X - location.X, point.Y - location.Y));
	}

	/// <summary>
	/// Keeps the active view's appointment view infos whose appointment is in the selection, in the
	/// view's own order. GetPreview draws only the first one.
	/// </summary>
	private AppointmentViewInfo[] GetSelectedAppointmentViewInfos()
	{
		return (from vi in Scheduler.ActiveView.ViewInfo.GetAllAppointmentViewInfos()
			where Scheduler.SelectedAppointments.Contains(vi.Appointment)
			select vi).ToArray();
	}

	/// <summary>
	/// Only a left press on appointment content starts a drag. The hit info and location are kept
	/// for BeginDragDrop, which uses them to switch the mouse handler into its drag state.
	/// </summary>
	private void OnSchedulerMouseDown(object sender, MouseEventArgs e)
	{
		if (!e.Button.HasLeft())
		{
			return;
		}
		SchedulerHitInfo schedulerHitInfo = Scheduler.ActiveView.CalcHitInfo(e.Location, checkAdorners: false);
		if (schedulerHitInfo.HitTest != SchedulerHitTest.AppointmentContent)
		{
			return;
		}
		mouseDownHitInfo = schedulerHitInfo;
		mouseDownLocation = e.Location;
		// The drag data holds the data-source object of each selected appointment rather than the
		// Appointment objects. The preview is built only when the drag-drop code asks for it.
		object[] dragData = Scheduler.SelectedAppointments.Select((Appointment a) => ((IPersistentObject)a).GetSourceObject(Scheduler.DataStorage)).ToArray();
		Func<Image> getPreviewRenderer = () => GetPreview();
		DoDragDropEventArgs e2 = DoDragDropEventArgs.Create(Scheduler, dragData, DragDropActions.None, getPreviewRenderer, inIdle: false);
		DoDragDrop(e2);
	}

	/// <summary>
	/// Casts the stored hit info to AppointmentViewInfo, relying on the appointment-content check
	/// made on mouse down. The internal drag state is entered only if the mouse handler holds no
	/// drag data yet, and the drag is then marked as started here.
	/// </summary>
	public override void BeginDragDrop(BeginDragDropEventArgs e)
	{
		base.BeginDragDrop(e);
		AppointmentViewInfo appointmentViewInfo = (AppointmentViewInfo)mouseDownHitInfo.ViewInfo;
		if (Scheduler.MouseHandler.State.SchedulerDragData == null)
		{
			Scheduler.MouseHandler.SwitchToInternalDragState(mouseDownLocation, appointmentViewInfo.Appointment, mouseDownHitInfo, mouseDownHitInfo);
		}
		isInnerDrag = true;
	}

	/// <summary>
	/// Re-entering clears leaveSource, so a drag that leaves and comes back is not cancelled in
	/// EndDragDrop.
	/// </summary>
	public override void DragEnter(DragEnterEventArgs e)
	{
		PortableDragEventArgs portableDragEventArgs = ConvertToPortableDragEventArgs(e);
		Scheduler.MouseHandler.OnDragEnter(portableDragEventArgs);
		AssignArgsFromPortable(portableDragEventArgs, e);
		leaveSource = false;
	}

	public override void DragOver(DragOverEventArgs e)
	{
		PortableDragEventArgs portableDragEventArgs = ConvertToPortableDragEventArgs(e);
		Scheduler.MouseHandler.OnDragOver(portableDragEventArgs);
		AssignArgsFromPortable(portableDragEventArgs, e);
	}

	/// <summary>
	/// The mouse handler processes every drop. A drop whose source is this scheduler is also
	/// finished with EndInnerDrag, using the effect and data the handler settled on.
	/// </summary>
	public override void DragDrop(DragDropEventArgs e)
	{
		PortableDragEventArgs portableDragEventArgs = ConvertToPortableDragEventArgs(e);
		Scheduler.MouseHandler.OnDragDrop(portableDragEventArgs);
		AssignArgsFromPortable(portableDragEventArgs, e);
		if (IsInnerDrag(e.Source))
		{
			EndInnerDrag(portableDragEventArgs.ToPlatform().Effect, portableDragEventArgs.Data.ToPlatform(), cancel: false);
		}
	}

	/// <summary>
	/// Stops the drag animation, then commits or cancels the pending appointment change and runs
	/// any actions queued on a SchedulerDataStorage. The finally returns the mouse handler to its
	/// default state even if commit or cancel throws.
	/// </summary>
	private void EndInnerDrag(DragDropEffects effects, IDataObject data, bool cancel)
	{
		Scheduler.DraggingAnimator.StopDragging();
		try
		{
			if (!cancel)
			{
				Scheduler.AppointmentChangeHelper.CommitDrag(effects, multiSelection: false, data);
			}
			else
			{
				Scheduler.AppointmentChangeHelper.CancelChanges();
			}
			if (Scheduler.DataStorage is SchedulerDataStorage schedulerDataStorage)
			{
				schedulerDataStorage.ActionQueue.ForceRunAllQueuedActions();
			}
		}
		finally
		{
			Scheduler.MouseHandler.SwitchToDefaultState();
		}
	}

	public override void DragLeave(DragLeaveEventArgs e)
	{
		Scheduler.MouseHandler.OnDragLeave(System.EventArgs.Empty);
		leaveSource = true;
	}

	public override void EndDragDrop(EndDragDropEventArgs e)
	{
		// An internal drag that left the scheduler and never re-entered ends as a cancel. The Move
		// effect and null data are passed only to fill the signature, because the cancel path does
		// not read them.
		if (isInnerDrag && leaveSource)
		{
			EndInnerDrag(DragDropEffects.Move, null, cancel: true);
		}
		leaveSource = (isInnerDrag = false);
	}

	/// <summary>
	/// While the drag is over this scheduler the preview image is removed; over other targets it is
	/// left as supplied.
	/// </summary>
	public override void QueryDragPreviewImage(QueryDragPreviewImageEventArgs e)
	{
		if (e.Target == Scheduler)
		{
			e.PreviewImage = null;
		}
	}

	private bool IsInnerDrag(object dragSource)
	{
		return dragSource == Scheduler;
	}

	/// <summary>
	/// The allowed effects are always All. The current effect comes from the action, so
	/// DragDropActions.None becomes PortableDragDropEffects.All.
	/// </summary>
	private PortableDragEventArgs ConvertToPortableDragEventArgs(DXDragEventArgs e)
	{
		return new PortableDragEventArgs(new PortableDataObject(e.Data), (int)e.KeyState, e.Location.X, e.Location.Y, PortableDragDropEffects.All, ConvertDragDropActions(e.Action));
	}

	private PortableDragDropEffects ConvertDragDropActions(DragDropActions dragDropActions)
	{
		// Any action not listed, such as Cancel, maps to PortableDragDropEffects.None.
		return dragDropActions switch
		{
			DragDropActions.None => PortableDragDropEffects.All, 
			DragDropActions.Move => PortableDragDropEffects.Move, 
			DragDropActions.Copy => PortableDragDropEffects.Copy, 
			DragDropActions.Link => PortableDragDropEffects.Link, 
			DragDropActions.Scroll => PortableDragDropEffects.Scroll, 
			_ => PortableDragDropEffects.None, 
		};
	}

	private void AssignArgsFromPortable(PortableDragEventArgs source, DXDragEventArgs target)
	{
		// Reverses ConvertDragDropActions: All goes back to None, while None or any other effect
		// becomes Cancel. So an incoming None returns as None, but a handler that sets the effect
		// to None cancels the drag.
		switch (source.Effect)
		{
		case PortableDragDropEffects.Scroll:
			target.Action = DragDropActions.Scroll;
			break;
		case PortableDragDropEffects.Link:
			target.Action = DragDropActions.Link;
			break;
		case PortableDragDropEffects.Copy:
			target.Action = DragDropActions.Copy;
			break;
		case PortableDragDropEffects.Move:
			target.Action = DragDropActions.Move;
			break;
		case PortableDragDropEffects.All:
			target.Action = DragDropActions.None;
			break;
		default:
			target.Action = DragDropActions.Cancel;
			break;
		}
	}
}
