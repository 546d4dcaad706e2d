/*
 * Emulates Windows Forms drag and drop inside one control tree. It follows the mouse events of a
 * source control and raises the drag events of target controls itself, by reflection on Control's
 * protected handlers. The service finds the root of the tree, builds a DesignTimeDragDropManager
 * for it and returns as soon as the drag is set up. The manager hooks MouseMove and MouseUp
 * through DropSourceHelper, starts the drag once the cursor leaves the system drag rectangle, and
 * on each move hit-tests the tree to send enter, over and leave events. A mouse release, or a Drop
 * or Cancel answer from the source's QueryContinueDrag handler, ends the drag, and the EndDragDrop
 * event lets the service dispose the manager and call the caller's callback with its state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CYMENEX.Utils.DragDrop.Internal
{
    public class NetCoreDesignTimeDragDropService : IDragDropService
    {
        public NetCoreDesignTimeDragDropService()
            : base()
        {
        }

        public void DoDragDrop<TState>(Control dropSource, Control mouseEventsSource, object data, DragDropEffects allowedEffects, Action<DragDropEffects, TState> endCallback = null, TState endCallbackState = null) where TState : class
        {
            Guard.ArgumentNotNull(dropSource, nameof(dropSource));
            Guard.ArgumentNotNull(mouseEventsSource, nameof(mouseEventsSource));

            // The scope is the topmost ancestor, so targets are searched across the whole
            // top-level container of the mouse source.
            Control dragDropScope = FindRootControl(mouseEventsSource);

            Guard.ArgumentNotNull(dragDropScope, nameof(dragDropScope));

            // A new manager is made for each call, and it owns its own cursor table and event
            // hooks until the end handler disposes it.
            var dragDropManager = new DesignTimeDragDropManager<DragDropCookie<TState>>(dragDropScope);
            var state = new DragDropCookie<TState>(endCallback, endCallbackState);


            // The flag stays true after this method returns, because the drag continues through
            // later mouse events. It is cleared only in the end handler.
            IsInDragDrop = true;

            // The handler is a generic method whose TState is inferred from the event's argument
            // type, so it matches this manager's cookie type.
            dragDropManager.EndDragDrop += DragDropManagerEndDragDrop;

            // Returns once the mouse is captured and the source info is stored; the drag itself
            // proceeds in later mouse events.
            dragDropManager.DoDragDrop(dropSource, mouseEventsSource, data, state, allowedEffects);
        }

        public bool IsInDragDrop
        { get; private set; }

        private void DragDropManagerEndDragDrop<TState>(object sender, EndDragDropEventArgs<DragDropCookie<TState>> e) where TState : class
        {
            var m = (DesignTimeDragDropManager<DragDropCookie<TState>>) sender;

            // Unsubscribing and disposing here leaves the finished manager with no handler
            // attached and its native cursors disposed.
            m.EndDragDrop -= DragDropManagerEndDragDrop;

            m.Dispose();

            // The caller's callback runs after the manager is disposed, and IsInDragDrop is still
            // true while it runs.
            e.State.InvokeEndDragDropCallback(e.Effects);

            IsInDragDrop = false;
        }

        private static Control FindRootControl(Control c)
        {

            // Walks Parent links to the top. For a button in a panel on a form the form is
            // returned, and a control with no parent returns itself.
            Control lastControl = c;

            Control parent = c.Parent;

            while (parent != null)
            {
                lastControl = parent;

                parent = parent.Parent;
            }

            return lastControl;
        }

    }

    /// <summary>
    /// Carries the final effect and the caller's state from the end of the manager's drag to the
    /// service's handler.
    /// </summary>
    internal class EndDragDropEventArgs<TState> : EventArgs
    {
        public EndDragDropEventArgs(DragDropEffects effects, TState state)
        {
            Effects = effects;
            State = state;
        }

        public DragDropEffects Effects
        { get; private set; }

        public TState State
        { get; private set; }
    }

    /// <summary>
    /// Pairs the caller's end callback with its state, so the manager can hold both as one generic
    /// state value. A null callback makes the end do nothing.
    /// </summary>
    internal class DragDropCookie<TState> : IDragDropCookie where TState : class
    {
        private readonly Action<DragDropEffects, TState> endCallback;
        private readonly TState endCallbackState;

        public DragDropCookie(Action<DragDropEffects, TState> endCallback, TState endCallbackState)
        {
            this.endCallback = endCallback;
            this.endCallbackState = endCallbackState;
        }

        public void InvokeEndDragDropCallback(DragDropEffects effects)
        {
            endCallback?.Invoke(effects, endCallbackState);
        }
    }

    /// <summary>
    /// Runs one emulated drag over a control tree. dropSourceInfo is non-null from DoDragDrop until
    /// the end, dropTarget holds the control that last got an enter, and isDragCore turns true once
    /// the cursor moves past the drag threshold.
    /// </summary>
    internal class DesignTimeDragDropManager<TState> : IDragDropListenerDesignTime, IDisposable
    {
        private const string DefaultDragDropCursorsLibraryName = "ole32.dll";
        private const int copyCursorId = 3;
        private const int linkCursorId = 4;
        private const int moveCursorId = 2;

        /// <summary>
        /// Maps single effects, plus All and None, to cursors. Cursors loaded from the native
        /// library are flagged so that ReleaseCursors disposes them.
        /// </summary>
        private Dictionary<DragDropEffects, CursorInfo> cursors;

        private readonly Control dragDropScope;
        private DropSourceHelper dropSourceHelper;

        private bool isDragCore;

        private DropSourceInfo dropSourceInfo;
        private Control dropTarget;

        /// <summary>
        /// A public delegate field used as an event; the service adds and removes its handler here.
        /// </summary>
        public EventHandler<EndDragDropEventArgs<TState>> EndDragDrop;
        private TState dragDropState;


        public DesignTimeDragDropManager(Control dragDropScope)
            : base()
        {
            this.dragDropScope = dragDropScope;
            this.dropSourceHelper = new DropSourceHelper(this);
            cursors = new Dictionary<DragDropEffects, CursorInfo>();
            FillCursors();
        }

        protected void RaiseEndDragDrop(DragDropEffects effects)
        {
            EndDragDrop?.Invoke(this, new EndDragDropEventArgs<TState>(effects, dragDropState));
        }

        public void DoDragDrop(Control dropSource, Control eventsDropSource, object data, TState state, DragDropEffects allowedEffects)
        {
            // Control capture keeps mouse messages going to this control while the cursor is over
            // other controls, so its MouseMove and MouseUp drive the whole drag.
            eventsDropSource.Capture = true;

            // Capture fails only when the helper already holds a control or the control is null.
            // If a drag is then under way, it is cancelled and nothing new starts; otherwise the
            // source info is rebuilt.
            if (!this.dropSourceHelper.Capture(eventsDropSource) && isDragCore)
            {
                CancelDragDrop();
                return;
            }

            // The cursor position at this moment is the origin for the drag threshold in
            // CanDoDrag.
            dropSourceInfo = new DropSourceInfo(
                        dropSource,
                        eventsDropSource,
                        ControlDragDropMethodsHelper.CreateDataObject(data),
                        allowedEffects,
                        Cursor.Position);

            dragDropState = state;
        }

        public void CancelDragDrop()
        {
            EndDragDropCore(DragDropEffects.None);
        }

        private void EndDragDropCore(DragDropEffects resultEffect)
        {
            // Leaving first lets the current target get OnDragLeave before the source info it
            // relies on is cleared. OnDragLeave(null) enters no new target.
            if (dropTarget != null)
                OnDragLeave(null);

            // Read before the source is released, because a nested end reached through the
            // source's QueryContinueDrag handler may already have cleared it.
            bool isActive = dropSourceInfo != null;
            this.dropSourceHelper.Release();

            ReleaseDropTarget();
            ReleaseDropSource();

            // The end event fires once per drag, including a click without enough movement; an end
            // that already ran while leaving the target does not fire it again.
            if (isActive)
            {
                RaiseEndDragDrop(resultEffect);
            }

            // After the end handler returns, the cursor and the drag flag are still reset, even
            // though the service has disposed the manager by then.
            Cursor.Current = Cursors.Default;
            isDragCore = false;
        }

        #region IDisposable

        private bool disposedValue = false;

        public void Dispose()
        {
            if (!disposedValue)
            {
                DisposeCore();
                disposedValue = true;
            }
            GC.SuppressFinalize(this);
        }

        private void DisposeCore()
        {
            // Disposing the helper unhooks its mouse events; of the cursors, only those loaded
            // from the native library are disposed.
            DisposeHelper.Dispose(ref dropSourceHelper);

            ReleaseDropTarget();
            ReleaseDropSource();
            ReleaseCursors();
        }

        #endregion




        private void ReleaseDropTarget()
        {
            dropTarget = null;
        }

        private void ReleaseDropSource()
        {
            dropSourceInfo = null;
        }

        bool IDragDropListenerDesignTime.OnProcessDrag()
        {
            // Until the threshold is reached, every move returns false and no target events are
            // raised.
            if (!BeginDragDropCore())
            {
                return false;
            }

            var newDropTarget = GetTopChildControl();

            // There are three cases. No current target gives an enter, the same control gives an
            // over, and a different control, or null, gives a leave followed by an enter of the
            // new one.
            if (this.dropTarget == null)
            {
                return OnDragEnter(newDropTarget);
            }
            else if (this.dropTarget == newDropTarget)
            {
                return OnDragOver();
            }
            else
            {
                return OnDragLeave(newDropTarget);
            }
        }

        protected bool BeginDragDropCore()
        {
            if (this.isDragCore)
            {
                // Once started, the drag stays started until EndDragDropCore clears the flag, even
                // if the cursor returns to the start point.
                return true;
            }

            if (CanDoDrag())
            {
                isDragCore = true;
                return true;
            }

            return false;
        }

        private bool CanDoDrag()
        {
            Point currentCursorPosition = Cursor.Position;

            // Either axis is enough. With a 4 by 4 drag size, a start at (100,100) and a cursor at
            // (103,104) start the drag through the Y test, since 4 >= 4.
            if (Math.Abs(currentCursorPosition.X - dropSourceInfo.DragStartLocation.X) >= SystemInformation.DragSize.Width)
                return true;

            if (Math.Abs(currentCursorPosition.Y - dropSourceInfo.DragStartLocation.Y) >= SystemInformation.DragSize.Height)
                return true;

            return false;
        }

        private Control GetTopChildControl()
        {
            Point point = Cursor.Position;
            return FindTopZOrderControlFromPoint(dragDropScope, point);
        }

        /// <summary>
        /// Descends into the first visible child, in Controls order, whose screen client rectangle
        /// holds the point, and returns the deepest match that allows drops. At depth 0 with no hit, null is returned, so
        /// the scope root itself is never a target.
        /// </summary>
        private Control FindTopZOrderControlFromPoint(Control scope, Point screenPoint, int index = 0)
        {

            for (int i = 0; i < scope.Controls.Count; i++)
            {
                var current = scope.Controls[i];

                // The client rectangle is converted to screen coordinates so it can be compared
                // with the screen cursor.
                var currentScreenRect = current.RectangleToScreen(current.ClientRectangle);

                // The first visible hit is taken, so overlapping siblings are resolved by their
                // order in Controls, and hidden children are skipped.
                if (current.Visible && currentScreenRect.Contains(screenPoint))
                {
                    // search down the stack:

                    var found = FindTopZOrderControlFromPoint(current, screenPoint, index + 1);
                    // A null from below means no control under the point inside this child allows
                    // drops. The search then stops at this level, and this scope itself is
                    // considered.
                    if (found != null)
                        return found;
                    break;
                }
            }

            // Example: a form holds a panel that allows drops, and the panel holds a label that
            // does not. Over the label, the label's level returns null, the panel's loop breaks
            // and returns the panel, and the form at depth 0 is never returned.
            return index == 0 || !scope.AllowDrop ? null : scope;
        }


        private void SetCursor(DragDropEffects effect, bool useDefaultCursors)
        {
        }

        protected bool OnDragLeave(Control newDropTarget)
        {
            // Tells the old target it was left, then lets the source give feedback and answer
            // QueryContinueDrag before the new target is entered.
            ControlDragDropMethodsHelper.OnDragLeave(dropTarget);
            ReleaseDropTarget();

            GiveFeedbackEventArgs giveFeedbackEventArgs = new GiveFeedbackEventArgs(DragDropEffects.None, true);
            ControlDragDropMethodsHelper.OnGiveFeedback(dropSourceInfo.Source, giveFeedbackEventArgs);
            OnQueryContinue(false, 0, DragAction.Continue, false);
            // The source's QueryContinueDrag handler can cancel or drop, which ends the drag and
            // clears the source info. The remaining steps then stop and report false.
            if (dropSourceInfo == null)
                return false;
            SetCursor(DragDropEffects.None, giveFeedbackEventArgs.UseDefaultCursors);

            return OnDragEnter(newDropTarget);
        }

        protected bool OnDragEnter(Control newDropTarget)
        {

            // With no target under the cursor, nothing is raised and dropTarget stays null, so the
            // next move tries to enter again.
            if (newDropTarget == null)
            {
                return true;
            }

            dropTarget = newDropTarget;

            ControlDragDropMethodsHelper.OnGiveFeedback(dropSourceInfo.Source, new GiveFeedbackEventArgs(DragDropEffects.None, true));
            OnQueryContinue(false, 0, DragAction.Continue, false);
            if (dropSourceInfo == null)
                return false;


            // The target's DragEnter handler sets Effect on these args, and that effect is passed
            // on to the source's GiveFeedback.
            DragEventArgs dragEventArgs = CreateDragEventArgs();
            ControlDragDropMethodsHelper.OnDragEnter(dropTarget, dragEventArgs);

            var giveFeedbackEventArgs = new GiveFeedbackEventArgs(dragEventArgs.Effect, true);
            ControlDragDropMethodsHelper.OnGiveFeedback(dropSourceInfo.Source, giveFeedbackEventArgs);
            OnQueryContinue(false, 0, DragAction.Continue, false);
            SetCursor(giveFeedbackEventArgs.Effect, giveFeedbackEventArgs.UseDefaultCursors);
            if (dropSourceInfo == null)
                return false;

            // An enter is followed at once by an over on the same target, with new args.
            return OnDragOver();
        }

        protected bool OnDragOver()
        {

            // The effect starts as None on each call, so a DragOver handler that sets nothing
            // leaves the feedback at None.
            var dragEventArgs = CreateDragEventArgs();
            ControlDragDropMethodsHelper.OnDragOver(dropTarget, dragEventArgs);

            var giveFeedbackEventArgs = new GiveFeedbackEventArgs(dragEventArgs.Effect, true);
            ControlDragDropMethodsHelper.OnGiveFeedback(dropSourceInfo.Source, giveFeedbackEventArgs);
            // With doContinue false, a Continue answer adds nothing; only Cancel or Drop from the
            // source changes the drag here.
            OnQueryContinue(false, 0, DragAction.Continue, false);
            SetCursor(giveFeedbackEventArgs.Effect, giveFeedbackEventArgs.UseDefaultCursors);

            return true;
        }

        bool IDragDropListenerDesignTime.OnProcessDrop()
        {
            return OnDragDrop();
        }

        protected bool OnDragDrop()
        {
            // With no target the effect stays None, and that is the result reported to the end
            // event.
            var dragEventArgs = CreateDragEventArgs();
            if (dropTarget != null)
            {
                ControlDragDropMethodsHelper.OnDragDrop(dropTarget, dragEventArgs);
                SetCursor(DragDropEffects.All, true);
            }

            EndDragDropCore(dragEventArgs.Effect);

            // The value is passed back to DropSourceHelper, whose mouse handler discards it.
            return false;
        }

        /// <summary>
        /// The modifier keys and mouse buttons go in as drag key-state bits, and the position comes
        /// from the screen cursor, as in system drag events.
        /// </summary>
        private DragEventArgs CreateDragEventArgs()
        {

            // Data is the DataObject built once in DoDragDrop and shared by every event of this
            // drag.
            return new DragEventArgs(
                dropSourceInfo.Data,
                GetKeyState(),
                Cursor.Position.X,
                Cursor.Position.Y,
                dropSourceInfo.AllowedEffects,
                DragDropEffects.None);
        }

        private static int GetKeyState()
        {
            // Example: the left button held with Ctrl down gives 1 | 8 = 9, and no buttons or
            // modifiers give 0.
            int keyState = 0;
            Keys modifiers = Control.ModifierKeys;
            MouseButtons buttons = Control.MouseButtons;
            if ((buttons & MouseButtons.Left) != 0) keyState |= 1;
            if ((buttons & MouseButtons.Right) != 0) keyState |= 2;
            if ((modifiers & Keys.Shift) != 0) keyState |= 4;
            if ((modifiers & Keys.Control) != 0) keyState |= 8;
            if ((buttons & MouseButtons.Middle) != 0) keyState |= 16;
            if ((modifiers & Keys.Alt) != 0) keyState |= 32;
            return keyState;
        }

        private void OnQueryContinue(bool escapePressed, int keyState, DragAction action, bool doContinue)
        {

            // Each call in this class passes key state 0 and no Escape, so the source's handler
            // decides from its own state.
            var input = new QueryContinueDragEventArgs(keyState, escapePressed, action);
            ControlDragDropMethodsHelper.OnQueryContinueDrag(dropSourceInfo.Source, input);
            switch (input.Action)
            {
                case DragAction.Continue:
                    if (doContinue)
                    {
                        OnDragOver();
                    }
                    break;
                case DragAction.Cancel:
                    // Cancelling or dropping from here ends the drag and clears dropSourceInfo,
                    // which the callers check right after.
                    CancelDragDrop();
                    break;
                case DragAction.Drop:
                    OnDragDrop();
                    break;
                default:
                    break;
            }
        }




        private void FillCursors()
        {
            // Cursors are read from ole32.dll resources. When the library cannot load, stock
            // cursors fill every entry and none are flagged for disposal.
            IntPtr ole32Lib = Drawing.Helpers.NativeMethods.LoadLibrary("ole32.dll");

            if (ole32Lib == IntPtr.Zero)
            {
                try
                {
                    throw new ArgumentException("Could not load library \"ole32.dll\"");
                }
                catch
                {
                }

                CursorInfo no = new CursorInfo(Cursors.No, false);
                CursorInfo defaultCursor = new CursorInfo(Cursors.Arrow, false);
                cursors[DragDropEffects.All] = defaultCursor;
                cursors[DragDropEffects.Copy] = no;
                cursors[DragDropEffects.Link] = no;
                cursors[DragDropEffects.Move] = no;
                cursors[DragDropEffects.None] = no;
                cursors[DragDropEffects.Scroll] = defaultCursor;

                return;
            }

            // All and Scroll use the arrow and None uses the No cursor; only Copy, Link and Move
            // come from the native library.
            cursors[DragDropEffects.All] = new CursorInfo(Cursors.Arrow, false);
            cursors[DragDropEffects.Copy] = CreateCursorInfoFromNativeCursor(ole32Lib, copyCursorId);
            cursors[DragDropEffects.Link] = CreateCursorInfoFromNativeCursor(ole32Lib, linkCursorId);
            cursors[DragDropEffects.Move] = CreateCursorInfoFromNativeCursor(ole32Lib, moveCursorId);
            cursors[DragDropEffects.None] = new CursorInfo(Cursors.No, false);
            cursors[DragDropEffects.Scroll] = new CursorInfo(Cursors.Arrow, false);

            Drawing.Helpers.NativeMethods.FreeLibrary(ole32Lib);
        }

        private static CursorInfo CreateCursorInfoFromNativeCursor(IntPtr library, int cursorId)
        {

            IntPtr cursor = Drawing.Helpers.NativeMethods.LoadCursor(library, (IntPtr) cursorId);

            // A missing resource falls back to the stock No cursor, which is not flagged for
            // disposal.
            if (cursor == IntPtr.Zero)
            {
                return new CursorInfo(Cursors.No, false);
            }

            // Cursors made from native handles are flagged so that ReleaseCursors disposes them.
            // Stock cursors are shared static instances and are never disposed here.
            return new CursorInfo(new Cursor(cursor), true);
        }

        private void ReleaseCursors()
        {
            foreach (var kvp in cursors)
            {
                if (kvp.Value.NeedRelease)
                {
                    kvp.Value.Cursor.Dispose();
                }
            }
        }



        private Cursor GetDragDropCursorFromEffect(DragDropEffects effect)
        {
            // Only the first single effect picks the cursor: Copy | Move gives Copy's cursor.
            var singleEffectList = SplitEffect(effect);
            var cursor = cursors[singleEffectList[0]].Cursor;
            return cursor;
        }


        private DragDropEffects[] SplitEffect(DragDropEffects effect)
        {
            if (effect == DragDropEffects.None)
            {
                // A one-element array whose default entry is None, so None maps to its own cursor.
                return new DragDropEffects[1];
            }

            var arr = new List<DragDropEffects>();
            // Enum.GetValues yields values in ascending unsigned order, and All is skipped unless
            // every one of its bits is in the effect. For example, Copy | Move yields Copy, then
            // Move.
            foreach (DragDropEffects e in Enum.GetValues(typeof(DragDropEffects)))
            {
                if ((e != DragDropEffects.None) && ((e & effect) == e))
                {
                    arr.Add(e);
                }
            }

            return arr.ToArray();
        }


        private sealed class CursorInfo
        {
            public CursorInfo(Cursor cursor, bool needRelease)
            {
                Cursor = cursor;
                NeedRelease = needRelease;
            }

            public Cursor Cursor
            { get; private set; }

            public bool NeedRelease
            { get; private set; }
        }

        /// <summary>
        /// Fixed data for one drag, held from DoDragDrop until the end. This object being null is
        /// what marks the drag as ended.
        /// </summary>
        private sealed class DropSourceInfo
        {
            public DropSourceInfo(
                Control source,
                Control eventsDropSource,
                IDataObject data,
                DragDropEffects allowedEffects,
                Point dragStartLocation)
            {
                this.Source = source;
                this.MouseEventsSource = eventsDropSource;
                this.Data = data;
                this.AllowedEffects = allowedEffects;
                this.DragStartLocation = dragStartLocation;
            }

            public Control MouseEventsSource
            { get; private set; }

            public Control Source
            { get; private set; }

            public IDataObject Data
            { get; private set; }

            public DragDropEffects AllowedEffects
            { get; private set; }

            public Point DragStartLocation
            { get; private set; }
        }

        private static class ControlDragDropMethodsHelper
        {
            private static readonly MethodInfo onDragEnter;
            private static readonly MethodInfo onDragLeave;
            private static readonly MethodInfo onDragOver;
            private static readonly MethodInfo onDragDrop;
            private static readonly MethodInfo onGiveFeedback;
            private static readonly MethodInfo onQueryContinueDrag;

            static ControlDragDropMethodsHelper()
            {
                // Control's non-public drag handlers are looked up once. Invoking them on a
                // control runs its overrides and raises its public drag events.
                var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;

                onDragEnter = typeof(Control).GetMethod("OnDragEnter", bindingFlags);
                onDragLeave = typeof(Control).GetMethod("OnDragLeave", bindingFlags);
                onDragOver = typeof(Control).GetMethod("OnDragOver", bindingFlags);
                onDragDrop = typeof(Control).GetMethod("OnDragDrop", bindingFlags);

                onGiveFeedback = typeof(Control).GetMethod("OnGiveFeedback", bindingFlags);
                onQueryContinueDrag = typeof(Control).GetMethod("OnQueryContinueDrag", bindingFlags);
            }

            public static IDataObject CreateDataObject(object data)
            {
                return new DataObject(data);
            }

            public static DragEventArgs CreateDragEventArgs(object data, int keyState, DragDropEffects allowedEffects, DragDropEffects effects)
            {
                var dataObject = CreateDataObject(data);

                var mousePosition = Control.MousePosition;

                var dragEventArgs = new DragEventArgs(dataObject, keyState, mousePosition.X, mousePosition.Y, allowedEffects, effects);
                return dragEventArgs;
            }


            public static void OnDragEnter(Control target, DragEventArgs args)
            {
                // Reflection wraps an exception thrown by a handler in a
                // TargetInvocationException.
                onDragEnter.Invoke(target, new object[] { args });
            }

            public static void OnDragLeave(Control target)
            {
                onDragLeave.Invoke(target, new object[] { EventArgs.Empty });
            }

            public static void OnDragOver(Control target, DragEventArgs args)
            {
                onDragOver.Invoke(target, new object[] { args });
            }

            public static void OnDragDrop(Control target, DragEventArgs args)
            {
                onDragDrop.Invoke(target, new object[] { args });
            }



            public static void OnGiveFeedback(Control source, GiveFeedbackEventArgs args)
            {
                onGiveFeedback.Invoke(source, new object[] { args });
            }

            public static void OnQueryContinueDrag(Control source, QueryContinueDragEventArgs args)
            {
                onQueryContinueDrag.Invoke(source, new object[] { args });
            }
        }

        /// <summary>
        /// Forwards MouseMove and MouseUp of one control to the manager as drag and drop steps; it
        /// holds at most one control at a time.
        /// </summary>
        private sealed class DropSourceHelper : IDisposable
        {
            readonly IDragDropListenerDesignTime receiverCore;
            Control dropSourceCore;

            public DropSourceHelper(IDragDropListenerDesignTime receiver)
            {
                receiverCore = receiver;
            }

            public bool Capture(Control dropSource)
            {
                // A second capture without a Release, or a null control, is refused.
                if (dropSourceCore != null || dropSource == null)
                {
                    return false;
                }

                dropSourceCore = dropSource;
                SubscribeEvents(dropSource);

                return true;
            }

            public void Release()
            {
                // Unsubscribes the held control, if any, and frees the slot for a new capture.
                UnSubscribeEvents(dropSourceCore);
                dropSourceCore = null;
            }


            void SubscribeEvents(Control dropSource)
            {
                if (dropSource == null)
                {
                    return;
                }

                dropSource.MouseMove += DropSource_MouseMove;
                dropSource.MouseUp += DropSource_MouseUp;
            }

            void UnSubscribeEvents(Control dropSource)
            {
                if (dropSource == null)
                {
                    return;
                }

                dropSource.MouseMove -= DropSource_MouseMove;
                dropSource.MouseUp -= DropSource_MouseUp;
            }

            private void DropSource_MouseUp(object sender, MouseEventArgs e)
            {
                // The listener's return value is discarded, since an event handler returns
                // nothing.
                OnMouseUp();
            }

            private void DropSource_MouseMove(object sender, MouseEventArgs e)
            {
                OnMouseMove();
            }


            bool OnMouseUp()
            {
                return receiverCore.OnProcessDrop();
            }

            bool OnMouseMove()
            {
                return receiverCore.OnProcessDrag();
            }

            #region IDisposable

            private bool disposedValue = false;

            void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        // Release runs only through an explicit Dispose and only once; later calls
                        // do nothing.
                        Release();
                    }

                    disposedValue = true;
                }

            }


            // This code added to correctly implement the disposable pattern.
            public void Dispose()
            {
                // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion
        }
    }
}
