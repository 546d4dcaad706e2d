/*
 * Runs a managed drag-and-drop session between registered behaviors. A caller starts it with
 * DoDragDrop, which passes the source's window handle to the interceptor's Capture and records the
 * data, the action and where the cursor was pressed. The interceptor then calls back through
 * IDragDropListener. OnProcessDrag turns the pending source into an active drag once the cursor
 * has moved far enough or the long-click timer fires, then raises enter, over and leave as the
 * handle under the cursor changes. OnProcessDrop raises drop and ends the session, and
 * OnProcessContinue cancels it. Shared state is the single drag source, the current drop target,
 * isDragCore and the timer, and EndDragDropCore resets all of them.
 */
using CYMENEX.Utils.DragDrop.Internal;
using CYMENEX.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.DragDrop
{
    public class DragDropManager : IDragDropListener, IDisposable
    {
        /// <summary>
        /// Both colors are partly transparent (alpha 153 for the border, 38 for the fill) and are
        /// used only by DrawInsertIndicator for the generated indicator bitmap.
        /// </summary>
        private static readonly Color DropMarkBorderPen = Color.FromArgb(153, 0, 182, 249);

        private static readonly Color DropMarkBackColor = Color.FromArgb(38, 0, 182, 249);

        /// <summary>
        /// Key objects for the EventHandlerList: each one identifies the delegate list of one
        /// public event.
        /// </summary>
        private static readonly object dragDropCore = new object();

        private static readonly object dragEnterCore = new object();

        private static readonly object dragOverCore = new object();

        private static readonly object dragLeaveCore = new object();

        private static readonly object beginDragDropCore = new object();

        private static readonly object endDragDropCore = new object();

        private static readonly object queryDragPreviewImageCore = new object();

        /// <summary>
        /// Makes Dispose run DisposeCore at most once.
        /// </summary>
        private bool isDisposing;

        /// <summary>
        /// Set only by BeginDragDropCore. Until then the source just records a press, and
        /// EndDragDropCore skips EndDragDrop and DragFinalize.
        /// </summary>
        private bool isDragCore;

        private bool insertIndicatorVisibleCore = true;

        private PreviewImageShowMode previewShowModeCore = PreviewImageShowMode.Always;

        private DragDropBehaviorCollection behaviorCollectionCore;

        /// <summary>
        /// One source object is reused for every session: CreateDragSource assigns into it and the
        /// end or reset paths call Reset on it, instead of replacing it.
        /// </summary>
        private DragDropSource dragSourceCore = new DragDropSource();

        /// <summary>
        /// Null while the cursor is not over a registered behavior's window. OnDragEnter creates
        /// it, and leave, end, unregister and dispose destroy it.
        /// </summary>
        private DragDropTarget dropTargetCore;

        private DragWindowService windowServiceCore;

        private DragDrop_Interceptor subclasserCore;

        private EventHandlerList eventsCore;

        private Image insertIndicatorDefault;

        /// <summary>
        /// Started only for requests with AllowLongClick. While it runs, movement cannot start the
        /// drag; only its tick can.
        /// </summary>
        private Timer longTimer;

        /// <summary>
        /// ThreadStatic gives each thread its own lazily created Default instance, so the getter
        /// needs no locking.
        /// </summary>
        [ThreadStatic]
        private static DragDropManager defaultCore = null;

        /// <summary>
        /// Dispatch table from event-args type to the matching behavior call. It is built once on
        /// the first Do call and shared by all threads.
        /// </summary>
        private static Dictionary<Type, Action<IDragDropBehavior, object>> cache = null;

        public static DragDropManager Default
        {
            get
            {
                if (defaultCore == null)
                {
                    defaultCore = new DragDropManager();
                }
                return defaultCore;
            }
        }

        /// <summary>
        /// The constructor is protected, so instances come from Default or from a subclass. The
        /// timer is stopped at the end of it, so no long-click tick is pending.
        /// </summary>
        protected DragDropManager()
        {
            subclasserCore = CreateSubclasser();
            eventsCore = new EventHandlerList();
            longTimer = new Timer();
            longTimer.Tick += OnTimerTick;
            ResetTimer();
            behaviorCollectionCore = CreateBehaviorCollection();
            windowServiceCore = CreateWindowService();
        }

        void IDisposable.Dispose()
        {
            if (!isDisposing)
            {
                isDisposing = true;
                DisposeCore();
            }
        }

        /// <summary>
        /// Detaches the tick handler before the timer is disposed, then releases the cached bitmap,
        /// the windows, the interceptor, the target and the source. It then clears the behavior
        /// collection and sets it to null.
        /// </summary>
        protected virtual void DisposeCore()
        {
            longTimer.Tick -= OnTimerTick;
            DisposeHelper.Dispose(ref insertIndicatorDefault);
            DisposeHelper.Dispose(ref windowServiceCore);
            DisposeHelper.Dispose(ref subclasserCore);
            DisposeHelper.Dispose(ref longTimer);
            DestroyDropTarget();
            DestroyDragSource();
            behaviorCollectionCore.Clear();
            behaviorCollectionCore = null;
        }

        private DragWindowService CreateWindowService()
        {
            return new DragWindowService();
        }

        private DragDropBehaviorCollection CreateBehaviorCollection()
        {
            return new DragDropBehaviorCollection();
        }

        private DragDrop_Interceptor CreateSubclasser()
        {
            return new DragDrop_Interceptor(this);
        }

        /// <summary>
        /// Convenience overload: it wraps the values into DoDragDropEventArgs, with no preview
        /// image and all actions allowed by default.
        /// </summary>
        public void DoDragDrop(object source, object data, Image preview = null, DragDropActions action = DragDropActions.All)
        {
            DoDragDropEventArgs dragDropEventArgs = DoDragDropEventArgs.Create(source, data, action, preview, false);
            DoDragDrop(dragDropEventArgs);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public void DoDragDrop(DoDragDropEventArgs args)
        {
            // A null source or an action of None is ignored without any effect.
            if (args.Source != null && args.Action != DragDropActions.None)
            {
                DoDragDropCore(args);
            }
        }

        /// <summary>
        /// Does nothing when no source has been assigned. Otherwise it runs the same teardown as a
        /// drop.
        /// </summary>
        public void CancelDragDrop()
        {
            if (!DragSource.IsEmpty)
            {
                EndDragDropCore();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public void RegisterBehavior(IDragDropBehavior behavior)
        {
            behaviorCollectionCore.AddBehavior(behavior);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public void UnregisterBehavior(IDragDropBehavior behavior)
        {
            // The session is reset only when the behavior was actually in the collection.
            // ResetDragDropCore then clears the session if that behavior owns it.
            if (behaviorCollectionCore.RemoveBehavior(behavior))
            {
                ResetDragDropCore(behavior);
            }
        }

        [DefaultValue(true)]
        [Description("Gets or sets whether to indicate where dragged data elemets will be inserted.")]
        [DXCategory("Customization")]
        public bool InsertIndicatorVisible
        {
            get
            {
                return insertIndicatorVisibleCore;
            }
            set
            {
                if (InsertIndicatorVisible != value)
                {
                    insertIndicatorVisibleCore = value;
                }
            }
        }

        [DefaultValue(PreviewImageShowMode.Always)]
        [Description("Gets or sets whether a preview of dragged data elements is displayed near the mouse pointer during drag-and-drop operations.")]
        [DXCategory("Customization")]
        public PreviewImageShowMode PreviewShowMode
        {
            get
            {
                return previewShowModeCore;
            }
            set
            {
                if (PreviewShowMode != value)
                {
                    previewShowModeCore = value;
                }
            }
        }

        [DXCategory("DragDrop")]
        [Description("Occurs when a data element is dropped on the control.")]
        public event DragDropEventHandler DragDrop
        {
            add
            {
                Events.AddHandler(dragDropCore, value);
            }
            remove
            {
                Events.RemoveHandler(dragDropCore, value);
            }
        }

        [Description("Occurs when a data element is dragged into the control’s bounds.")]
        [DXCategory("DragDrop")]
        public event DragEnterEventHandler DragEnter
        {
            add
            {
                Events.AddHandler(dragEnterCore, value);
            }
            remove
            {
                Events.RemoveHandler(dragEnterCore, value);
            }
        }

        [Description("Occurs when a data element is dragged over the control’s bounds.")]
        [DXCategory("DragDrop")]
        public event DragOverEventHandler DragOver
        {
            add
            {
                Events.AddHandler(dragOverCore, value);
            }
            remove
            {
                Events.RemoveHandler(dragOverCore, value);
            }
        }

        [DXCategory("DragDrop")]
        [Description("Occurs when a data element is dragged out of the control’s bounds.")]
        public event DragLeaveEventHandler DragLeave
        {
            add
            {
                Events.AddHandler(dragLeaveCore, value);
            }
            remove
            {
                Events.RemoveHandler(dragLeaveCore, value);
            }
        }

        [DXCategory("DragDrop")]
        [Description("Occurs when a drag-and-drop operation is initiated.")]
        public event BeginDragDropEventHandler BeginDragDrop
        {
            add
            {
                Events.AddHandler(beginDragDropCore, value);
            }
            remove
            {
                Events.RemoveHandler(beginDragDropCore, value);
            }
        }

        [Description("Occurs when a drag-and-drop operation is completed.")]
        [DXCategory("DragDrop")]
        public event EndDragDropEventHandler EndDragDrop
        {
            add
            {
                Events.AddHandler(endDragDropCore, value);
            }
            remove
            {
                Events.RemoveHandler(endDragDropCore, value);
            }
        }

        [DXCategory("DragDrop")]
        [Description("Allows you to provide a preview of the dragged data elements.")]
        public event QueryDragPreviewImageEventHandler QueryDragPreviewImage
        {
            add
            {
                Events.AddHandler(queryDragPreviewImageCore, value);
            }
            remove
            {
                Events.RemoveHandler(queryDragPreviewImageCore, value);
            }
        }

        /// <summary>
        /// Abandons the session only when the removed behavior is the drag source. Unlike
        /// EndDragDropCore it raises no EndDragDrop, hides no windows and leaves the interceptor
        /// alone. The drop target is destroyed only if it belongs to the same behavior.
        /// </summary>
        protected void ResetDragDropCore(IDragDropBehavior behavior)
        {
            if (dragSourceCore != null && dragSourceCore.Behavior == behavior)
            {
                dragSourceCore.Reset();
                if (DropTarget != null && DropTarget.Behavior == behavior)
                {
                    DestroyDropTarget();
                }
                if (isDragCore)
                {
                    Cursor.Current = Cursors.Default;
                    isDragCore = false;
                }
                ResetTimer();
            }
        }

        protected void DoDragDropCore(DoDragDropEventArgs args)
        {
            // GetBehavior returns null for behaviors with AllowSystemDrop, so such behaviors never
            // start a drag here, and neither do unregistered sources or behaviors without a
            // handle.
            IDragDropBehavior behavior = GetBehavior(args.Source);
            if (behavior == null || !behavior.IsHandleCreated || !behavior.Properties.AllowDrag)
            {
                return;
            }
            // Capture is always called first. The source is recorded if Capture succeeds, or if no
            // drag is active even when Capture fails. If Capture fails during an active drag, that
            // drag is cancelled instead.
            if (subclasserCore.Capture(behavior.Handle) || !IsDrag)
            {
                CreateDragSource(args, behavior);
                if (args.AllowLongClick)
                {
                    // The long-click delay equals LongClickTime, which by default is the system
                    // double-click time. When it elapses, OnTimerTick starts the drag without any
                    // movement.
                    longTimer.Interval = LongClickTime;
                    longTimer.Start();
                }
            }
            else
            {
                CancelDragDrop();
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // The preview is shown only if the drag really begins. The timer is stopped in every
            // case, so each press fires at most one tick.
            if (BeginDragDropCore(true))
            {
                UpdatePreviewVisibility();
            }
            ResetTimer();
        }

        private void ResetTimer()
        {
            longTimer.Stop();
        }

        protected void EndDragDropCore()
        {
            // Windows are hidden and destroyed, and the interceptor is released, before
            // EndDragDrop is raised. A press that never became a drag ends without raising any
            // event.
            HideAllWindow();
            windowServiceCore.DestroyAll();
            subclasserCore.Release();
            if (IsDrag)
            {
                var args = this.CreateEventArgs<EndDragDropEventArgs>();
                RaiseEndDragDrop(args);
                // DragFinalize is called on the target behavior only when it differs from the
                // source behavior. A drop back onto the source control does not trigger it.
                if (DropTarget != null && DropTarget.Behavior != DragSource.Behavior)
                {
                    DropTarget.Behavior.DragFinalize();
                }
            }
            dragSourceCore.Reset();
            DestroyDropTarget();
            Cursor.Current = Cursors.Default;
            isDragCore = false;
            ResetTimer();
            DragDropScreenHelper.ResetData();
        }

        /// <summary>
        /// Cursor.Position is saved here as the press point, and CanDoDrag measures the drag
        /// distance from it.
        /// </summary>
        protected void CreateDragSource(DoDragDropEventArgs args, IDragDropBehavior behavior)
        {
            dragSourceCore.Assign(behavior);
            dragSourceCore.SetPreviewImageGetter(args.GetPreviewImage);
            InitDragSource(args.PreviewImage, args.Data, args.Action);
        }

        private void InitDragSource(Image previewImage, object data, DragDropActions action)
        {
            dragSourceCore.Action = action;
            dragSourceCore.Data = data;
            dragSourceCore.Location = Cursor.Position;
            dragSourceCore.PreviewImage = previewImage;
        }

        protected void CreateDropTarget(IDragDropBehavior behavior)
        {
            dropTargetCore = CreateDropTargetCore(behavior);
        }

        /// <summary>
        /// A new target starts with the source's action. Enter and over handlers may then change
        /// it.
        /// </summary>
        private DragDropTarget CreateDropTargetCore(IDragDropBehavior behavior)
        {
            return new DragDropTarget(behavior, DragSource.Action);
        }

        protected EventHandlerList Events
        {
            get
            {
                return eventsCore;
            }
        }

        protected DragDropSource DragSource
        {
            get
            {
                return dragSourceCore;
            }
        }

        protected DragDropTarget DropTarget
        {
            get
            {
                return dropTargetCore;
            }
        }

        /// <summary>
        /// Lookup accepts any key the collection knows. OnDragEnter passes window handles, and
        /// DoDragDropCore passes source objects. A behavior with AllowSystemDrop is treated as if
        /// it were not registered.
        /// </summary>
        protected IDragDropBehavior GetBehavior(object _object)
        {
            behaviorCollectionCore.TryGetBehavior(_object, out IDragDropBehavior result);
            if (result != null && result.AllowSystemDrop)
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// CanDoDrag compares the cursor's offset from the press point against this size.
        /// Subclasses may override it.
        /// </summary>
        protected virtual Size DragSize
        {
            get
            {
                return SystemInformation.DragSize;
            }
        }
        protected virtual int LongClickTime
        {
            get
            {
                return SystemInformation.DoubleClickTime;
            }
        }

        /// <summary>
        /// Each Raise method calls the subscribers first, with the target's source as sender, and
        /// then the target behavior through Do. The begin and preview-query raisers do the reverse.
        /// </summary>
        protected virtual void RaiseDragLeave(DragLeaveEventArgs e)
        {
            if (Events[dragLeaveCore] is DragLeaveEventHandler dragLeaveEventHandler)
            {
                dragLeaveEventHandler(DropTarget.Source, e);
            }
            Do(DropTarget.Behavior, e);
        }

        protected virtual void RaiseDragEnter(DragEnterEventArgs e)
        {
            if (Events[dragEnterCore] is DragEnterEventHandler dragEnterEventHandler)
            {
                dragEnterEventHandler(DropTarget.Source, e);
            }
            Do(dropTargetCore.Behavior, e);
        }

        protected virtual void RaiseDragOver(DragOverEventArgs e)
        {
            if (Events[dragOverCore] is DragOverEventHandler dragOverEventHandler)
            {
                dragOverEventHandler(DropTarget.Source, e);
            }
            Do(dropTargetCore.Behavior, e);
        }

        protected virtual void RaiseDragDrop(DragDropEventArgs e)
        {
            if (Events[dragDropCore] is DragDropEventHandler dragDropEventHandler)
            {
                dragDropEventHandler(DropTarget.Source, e);
            }
            Do(dropTargetCore.Behavior, e);
        }

        protected virtual void RaiseBeginDragDrop(BeginDragDropEventArgs e)
        {
            // The behavior runs before the subscribers here, so subscribers see, and can override,
            // what the behavior set on the args.
            BeginDragDropEventHandler eventHandler = Events[beginDragDropCore] as BeginDragDropEventHandler;
            Do(dragSourceCore.Behavior, e);
            if (eventHandler != null)
            {
                eventHandler(dragSourceCore.Source, e);
            }
        }

        protected virtual void RaiseEndDragDrop(EndDragDropEventArgs e)
        {
            if (Events[endDragDropCore] is EndDragDropEventHandler endDragDropEventHandler)
            {
                endDragDropEventHandler(dragSourceCore.Source, e);
            }
            Do(dragSourceCore.Behavior, e);
        }

        protected virtual void RaiseQueryDragPreviewImage(QueryDragPreviewImageEventArgs e)
        {
            QueryDragPreviewImageEventHandler eventHandler = Events[queryDragPreviewImageCore] as QueryDragPreviewImageEventHandler;
            Do(dragSourceCore.Behavior, e);
            if (eventHandler != null)
            {
                // The sender is the current target's source, or null while the cursor is not over
                // any target.
                eventHandler((dropTargetCore != null) ? dropTargetCore.Source : null, e);
            }
        }

        /// <summary>
        /// An image from the caller takes precedence. Otherwise a rectangle of the given size is
        /// generated. A zero size yields no image, so the window is hidden. OnDragLeave passes null
        /// and Size.Empty to force it hidden.
        /// </summary>
        protected void UpdateIndicatorVisibility(Image image, Point location, Size size)
        {
            if (CanShowIndicatorWindow)
            {
                Image image2 = image ?? GetInsertIndicator(size);
                if (image2 != null)
                {
                    ShowIndicatorWindow(image2, location);
                    return;
                }
            }
            HideIndicatorWindow();
        }

        protected void ShowIndicatorWindow(Image insertIndicator, Point location)
        {
            windowServiceCore.ShowIndicator(insertIndicator, location);
        }

        protected virtual bool CanShowIndicatorWindow
        {
            get
            {
                // Every condition must pass: the global switch, an existing target whose own
                // properties enable the indicator, a behavior, AllowDrop, and an insert type other
                // than None.
                if (!InsertIndicatorVisible || DropTarget == null || !DropTarget.Properties.InsertIndicatorVisible || DropTarget.Behavior == null || !DropTarget.AllowDrop || DropTarget.InsertType == InsertType.None)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// The generated bitmap is cached and redrawn only when the size changes. For example, two
        /// calls with 100x20 reuse one bitmap, and a following 120x20 call disposes it and draws a
        /// new one.
        /// </summary>
        private Image GetInsertIndicator(Size defaultSize)
        {
            if (defaultSize.Width == 0 || defaultSize.Height == 0)
            {
                return null;
            }
            if (insertIndicatorDefault == null)
            {
                DrawInsertIndicator(defaultSize);
            }
            if (insertIndicatorDefault.Width != defaultSize.Width || insertIndicatorDefault.Height != defaultSize.Height)
            {
                DrawInsertIndicator(defaultSize);
            }
            return insertIndicatorDefault;
        }

        private void DrawInsertIndicator(Size defaultSize)
        {
            DisposeHelper.Dispose(ref insertIndicatorDefault);
            insertIndicatorDefault = new Bitmap(defaultSize.Width, defaultSize.Height);
            using (Graphics graphics = Graphics.FromImage(insertIndicatorDefault))
            {
                Rectangle rectangle = new Rectangle(Point.Empty, defaultSize);
                using (SolidBrush brush = new SolidBrush(DropMarkBackColor))
                {
                    graphics.FillRectangle(brush, rectangle);
                }
                // DrawRectangle covers width+1 by height+1 pixels, so shrinking by one keeps the
                // border inside the bitmap. For 100x20 the border rectangle is 99x19 and ends on
                // the last pixel column and row.
                rectangle.Width--;
                rectangle.Height--;
                using (Pen pen = new Pen(DropMarkBorderPen))
                {
                    graphics.DrawRectangle(pen, rectangle);
                }
            }
        }

        /// <summary>
        /// Runs after every processed drag step and on the long-click tick. Handlers and the source
        /// behavior may supply or replace the image; when no image results, or the mode forbids it,
        /// the preview is hidden.
        /// </summary>
        protected void UpdatePreviewVisibility()
        {
            QueryDragPreviewImageEventArgs queryDragPreviewImageEventArgs = this.CreateEventArgs<QueryDragPreviewImageEventArgs>();
            RaiseQueryDragPreviewImage(queryDragPreviewImageEventArgs);
            if (CanShowPreviewWindow && queryDragPreviewImageEventArgs.PreviewImage != null)
            {
                ShowPreviewWindow(queryDragPreviewImageEventArgs.PreviewImage, Cursor.Position, queryDragPreviewImageEventArgs.Regions);
            }
            else
            {
                HidePreviewWindow();
            }
        }

        protected void ShowPreviewWindow(Image image, Point location, Rectangle[] regions)
        {
            // The cursor point is converted by the screen helper into the preview's screen
            // location, and the global right-to-left setting is taken into account.
            location = DragDropScreenHelper.GetScreenLocation(location, image, WindowsFormsSettings.RightToLeft == DefaultBoolean.True, false);
            windowServiceCore.ShowPreview(image, location, regions); 
        }

        protected virtual bool CanShowPreviewWindow
        {
            get
            {
                // Never always hides the preview. ForDragDropTargets needs a target with a
                // behavior. The source's properties can also turn the preview off.
                if (PreviewShowMode == PreviewImageShowMode.Never)
                {
                    return false;
                }
                if (PreviewShowMode == PreviewImageShowMode.ForDragDropTargets && (DropTarget == null || DropTarget.Behavior == null))
                {
                    return false;
                }
                if (!DragSource.IsEmpty && !DragSource.Properties.PreviewVisible)
                {
                    return false;
                }
                return true;
            }
        }
        protected void DestroyDropTarget()
        {
            DisposeHelper.Dispose(ref dropTargetCore);
        }

        protected void DestroyDragSource()
        {
            DisposeHelper.Dispose(ref dragSourceCore);
        }

        protected void HideAllWindow()
        {
            windowServiceCore.HideAll();
        }

        protected void HidePreviewWindow()
        {
            windowServiceCore.HidePreview();
        }

        protected void HideIndicatorWindow()
        {
            windowServiceCore.HideIndicator();
        }

        /// <summary>
        /// Builds event args of any kind and fills the shared fields according to the runtime type.
        /// The target behavior sets default actions first, and the drag and drag-over fields are
        /// added after that.
        /// </summary>
        private T CreateEventArgs<T>() where T : new()
        {
            T result = Activator.CreateInstance<T>();
            if (result is DXDefaultEventArgs)
            {
                InitDefaultEventArgs(result as DXDefaultEventArgs);
            }
            if (result is QueryDragPreviewImageEventArgs)
            {
                InitDragPreviewImageEventArgs(result as QueryDragPreviewImageEventArgs);
            }
            return result;
        }

        /// <summary>
        /// Action and InsertType stay None when there is no drop target. Otherwise they are taken
        /// from the target.
        /// </summary>
        private void InitDragPreviewImageEventArgs(QueryDragPreviewImageEventArgs e)
        {
            e.KeyState = GetKeyState();
            e.Source = dragSourceCore.Source;
            e.PreviewImage = dragSourceCore.PreviewImage;
            e.Action = DragDropActions.None;
            e.InsertType = InsertType.None;
            if (dropTargetCore != null)
            {
                e.Target = dropTargetCore.Source;
                e.Action = dropTargetCore.Action;
                e.InsertType = dropTargetCore.InsertType;
            }
        }

        private void InitDefaultEventArgs(DXDefaultEventArgs e)
        {
            if (DropTarget != null && DropTarget.Behavior != null)
            {
                DropTarget.Behavior.SetDefaultAction(e);
            }
            // InitDragEventArgs and InitDragOverEventArgs read the drop target without a null
            // check, so they assume a target exists when such args are built.
            if (e is DXDragEventArgs)
            {
                InitDragEventArgs((DXDragEventArgs)(object)e);
            }
            if (e is DragOverEventArgsBase)
            {
                InitDragOverEventArgs((DragOverEventArgsBase)(object)e);
            }
        }

        private void InitDragOverEventArgs(DragOverEventArgsBase e)
        {
            e.Tag = DropTarget.Tag;
            e.InsertType = DropTarget.InsertType;
        }

        private void InitDragEventArgs(DXDragEventArgs e)
        {
            e.Data = dragSourceCore.Data;
            e.KeyState = GetKeyState();
            e.Source = dragSourceCore.Source;
            e.Target = dropTargetCore.Source;
            e.Action = dropTargetCore.Action;
            e.Location = Cursor.Position;
        }

        /// <summary>
        /// Combines the modifier flags with exactly one mouse flag. For example, Shift and Control
        /// held with the right button give Shift | Control | RMouseButton.
        /// </summary>
        private DragDropKeyState GetKeyState()
        {
            Keys modifierKeys = Control.ModifierKeys;
            DragDropKeyState dragDropKeyState = DragDropKeyState.None;
            if ((modifierKeys & Keys.Shift) != 0)
            {
                dragDropKeyState |= DragDropKeyState.Shift;
            }
            if ((modifierKeys & Keys.Control) != 0)
            {
                dragDropKeyState |= DragDropKeyState.Control;
            }
            if ((modifierKeys & Keys.Alt) != 0)
            {
                dragDropKeyState |= DragDropKeyState.Alt;
            }
            return dragDropKeyState | GetMouseState();
        }

        /// <summary>
        /// The right button takes priority over the middle button. Left is returned whenever
        /// neither is down, even if no button is pressed.
        /// </summary>
        private DragDropKeyState GetMouseState()
        {
            MouseButtons mouseButtons = Control.MouseButtons;
            if ((mouseButtons & MouseButtons.Right) != 0)
            {
                return DragDropKeyState.RMouseButton;
            }
            if ((mouseButtons & MouseButtons.Middle) != 0)
            {
                return DragDropKeyState.MMouseButton;
            }
            return DragDropKeyState.LMouseButton;
        }
        
        /// <summary>
        /// Called by the interceptor with the handle under the cursor. It returns false while the
        /// drag has not started yet. With no target it enters; over the same handle it raises over;
        /// over a different handle it leaves and then enters the new one.
        /// </summary>
        bool IDragDropListener.OnProcessDrag(IntPtr handle)
        {
            if (!BeginDragDropCore())
            {
                return false;
            }
            try
            {
                if (DropTarget == null)
                {
                    return OnDragEnter(handle);
                }
                if (DropTarget.Behavior.Handle == handle)
                {
                    return OnDragOver();
                }
                return OnDragLeave(handle);
            }
            finally
            {
                // The finally block refreshes the preview after every branch, even if an event
                // handler throws. An early false return from the start check skips it.
                UpdatePreviewVisibility();
            }
        }

        /// <summary>
        /// After the leave event the target is gone, the indicator is hidden and the cursor shows
        /// No unless a handler supplied one. Then the new handle gets a chance to become the
        /// target.
        /// </summary>
        protected bool OnDragLeave(IntPtr handle)
        {
            DragLeaveEventArgs dragLeaveEventArgs = this.CreateEventArgs<DragLeaveEventArgs>();
            RaiseDragLeave(dragLeaveEventArgs);
            DestroyDropTarget();
            UpdateIndicatorVisibility(null, Point.Empty, Size.Empty);
            ResetTimer();
            SetCursor(dragLeaveEventArgs.Cursor, DragDropActions.None);
            return OnDragEnter(handle);
        }

        private void SetCursor(Cursor cursor, DragDropActions action)
        {
            if (cursor == null)
            {
                // When no handler picked a cursor, a None action shows the No cursor and any other
                // action shows the default cursor.
                cursor = ((action == DragDropActions.None) ? Cursors.No : Cursors.Default);
            }
            Cursor.Current = cursor;
        }

        protected bool OnDragEnter(IntPtr handle)
        {
            // A zero handle or an unregistered window leaves no target. It still returns true, so
            // the drag continues.
            if (handle == IntPtr.Zero)
            {
                return true;
            }
            if (GetBehavior(handle) == null)
            {
                return true;
            }
            CreateDropTarget(GetBehavior(handle));
            DragEnterEventArgs dragEnterEventArgs = this.CreateEventArgs<DragEnterEventArgs>();
            // AllowDrop starts from the target's value. Whatever the handlers leave in Action and
            // AllowDrop is written back to the target.
            dragEnterEventArgs.AllowDrop = DropTarget.AllowDrop;
            RaiseDragEnter(dragEnterEventArgs);
            DropTarget.Action = dragEnterEventArgs.Action;
            DropTarget.AllowDrop = dragEnterEventArgs.AllowDrop;
            SetCursor(dragEnterEventArgs.Cursor, dragEnterEventArgs.Action);
            return OnDragOver();
        }

        protected bool OnDragOver()
        {
            // While the target refuses drops, over events are skipped and the cursor set by the
            // enter step stays.
            if (!DropTarget.AllowDrop)
            {
                return true;
            }
            DragOverEventArgs dragOverEventArgs = this.CreateEventArgs<DragOverEventArgs>();
            RaiseDragOver(dragOverEventArgs);
            // Handler results are kept on the target, and later args (drop, next over) read Tag
            // and InsertType back from it.
            DropTarget.Action = dragOverEventArgs.Action;
            DropTarget.Tag = dragOverEventArgs.Tag;
            DropTarget.InsertType = dragOverEventArgs.InsertType;
            UpdateIndicatorVisibility(dragOverEventArgs.InsertIndicator, dragOverEventArgs.InsertIndicatorLocation, dragOverEventArgs.InsertIndicatorSize);
            SetCursor(dragOverEventArgs.Cursor, dragOverEventArgs.Action);
            return true;
        }
        
        bool IDragDropListener.OnProcessDrop()
        {
            return OnDragDrop();
        }

        /// <summary>
        /// Drop is raised only on a target that allows it. The session always ends afterwards, and
        /// false is always returned.
        /// </summary>
        protected bool OnDragDrop()
        {
            if (DropTarget != null && DropTarget.AllowDrop)
            {
                DragDropEventArgs dragDropEventArgs = this.CreateEventArgs<DragDropEventArgs>();
                RaiseDragDrop(dragDropEventArgs);
                SetCursor(dragDropEventArgs.Cursor, DragDropActions.All);
            }
            EndDragDropCore();
            return false;
        }
        
        bool IDragDropListener.OnProcessContinue(int key)
        {
            ContinueDragDropEventArgs continueDragDropEventArgs = new ContinueDragDropEventArgs((Keys)key);
            // Cancels on Escape. Always returns true.
            if (continueDragDropEventArgs.Escape)
            {
                CancelDragDrop();
            }
            return true;
        }
        
        protected bool BeginDragDropCore(bool allowLongTime = false)
        {
            // Returns true at once when the drag is already active, so repeated moves do not raise
            // BeginDragDrop again.
            if (IsDrag)
            {
                return true;
            }
            if (CanDoDrag(allowLongTime))
            {
                // isDragCore is set before the event is raised. A cancelling handler therefore
                // ends through CancelDragDrop with EndDragDrop raised, because EndDragDropCore
                // sees an active drag.
                isDragCore = true;
                BeginDragDropEventArgs beginDragDropEventArgs = this.CreateEventArgs<BeginDragDropEventArgs>();
                beginDragDropEventArgs.Data = DragSource.Data;
                beginDragDropEventArgs.PreviewImage = DragSource.PreviewImage;
                RaiseBeginDragDrop(beginDragDropEventArgs);
                if (beginDragDropEventArgs.Cancel)
                {
                    CancelDragDrop();
                }
                else
                {
                    windowServiceCore.CreateAll(DragSource.Behavior.Handle);
                    // Data and PreviewImage that handlers changed are stored on the source.
                    // Location is reset to the current cursor position.
                    InitDragSource(beginDragDropEventArgs.PreviewImage, beginDragDropEventArgs.Data, dragSourceCore.Action);
                }
                return !beginDragDropEventArgs.Cancel;
            }
            // While a long-click timer runs, a normal drag step (allowLongTime false) fails
            // CanDoDrag. Moving before the tick therefore cancels the pending drag.
            if (longTimer.Enabled && !allowLongTime)
            {
                CancelDragDrop();
            }
            return false;
        }

        /// <summary>
        /// While the timer runs, only the timer's call can start the drag. Otherwise the cursor
        /// must leave the DragSize box around the press point. With a 4x4 size and a press at
        /// (100,100): (103,102) gives offsets 3 and 2 and returns false, while (104,100) or
        /// (100,104) returns true.
        /// </summary>
        protected virtual bool CanDoDrag(bool allowLongTime = false)
        {
            if (longTimer.Enabled)
            {
                return allowLongTime;
            }
            Point position = Cursor.Position;
            if (Math.Abs(position.X - DragSource.Location.X) < DragSize.Width)
            {
                return Math.Abs(position.Y - DragSource.Location.Y) >= DragSize.Height;
            }
            return true;
        }

        protected bool IsDrag
        {
            get
            {
                return isDragCore;
            }
        }
        private static void InitCache()
        {
            if (cache == null)
            {
                // Each entry casts the args to its own type and skips a null behavior.
                cache = new Dictionary<Type, Action<IDragDropBehavior, object>>
                {
                    {
                        typeof(DragEnterEventArgs),
                        (IDragDropBehavior b, object e) =>
                        {
                            if (b != null)
                            {
                                b.DragEnter((DragEnterEventArgs)e);
                            }
                        }
                    },
                    {
                        typeof(DragOverEventArgs),
                        (IDragDropBehavior b, object e) =>
                        {
                            if (b != null)
                            {
                                b.DragOver((DragOverEventArgs)e);
                            }
                        }
                    },
                    {
                        typeof(DragDropEventArgs),
                        (IDragDropBehavior b, object e) =>
                        {
                            if (b != null)
                            {
                                b.DragDrop((DragDropEventArgs)e);
                            }
                        }
                    },
                    {
                        typeof(DragLeaveEventArgs),
                        (IDragDropBehavior b, object e) =>
                        {
                            if (b != null)
                            {
                                b.DragLeave((DragLeaveEventArgs)e);
                            }
                        }
                    },
                    {
                        typeof(BeginDragDropEventArgs),
                        (IDragDropBehavior b, object e) =>
                        {
                            if (b != null)
                            {
                                b.BeginDragDrop((BeginDragDropEventArgs)e);
                            }
                        }
                    },
                    {
                        typeof(EndDragDropEventArgs),
                        (IDragDropBehavior b, object e) =>
                        {
                            if (b != null)
                            {
                                b.EndDragDrop((EndDragDropEventArgs)e);
                            }
                        }
                    },
                    {
                        typeof(QueryDragPreviewImageEventArgs),
                        (IDragDropBehavior b, object e) =>
                        {
                            if (b != null)
                            {
                                b.QueryDragPreviewImage((QueryDragPreviewImageEventArgs)e);
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Looks up the table by the static type T, not the runtime type. It returns false for a
        /// null behavior or for a type with no entry, and true after dispatching.
        /// </summary>
        private static bool Do<T>(IDragDropBehavior behavior, T e) where T : class
        {
            if (behavior == null)
            {
                return false;
            }
            InitCache();
            cache.TryGetValue(typeof(T), out var value);
            if (value == null)
            {
                return false;
            }
            value(behavior, e);
            return true;
        }
    }
}
