namespace CYMENEX.Utils.DragDrop {
#pragma warning disable 1584,1711,1572,1581,1580
    using System;
    using System.ComponentModel;

    using CYMENEX.Utils.Behaviors;
    using CYMENEX.XtraEditors;

    /// <summary>
    /// <para>Provides a base class for implementing a bindable dragdrop behavior.</para>
    /// </summary>
    /// <typeparam name="TDragDropBehaviorSource">Type of the object <see cref="IDragDropBehaviorSource"/> which is the source of drag-and-drop functionality provided by a behavior.</typeparam>
    /// <typeparam name="TDragDropBehaviorProperties">Type of the object <see cref="IDragDropBehaviorProperties"/> which holds the behavior's properties.</typeparam>
    /// <remarks>
    /// <para>The <see cref="DragDropBehaviorBase&lt;TDragDropBehaviorSource,TDragDropBehaviorProperties&gt;"/> class is a descendant of the <see cref="BehaviorWithEvents{T}"/> class and implements the <see cref="IDragDropBehavior"/> interface.</para>
    /// </remarks>
    public abstract class DragDropBehaviorBase<TDragDropBehaviorSource, TDragDropBehaviorProperties>
        : BehaviorWithEvents<TDragDropBehaviorSource>, IDragDropBehavior
            where TDragDropBehaviorSource : class, IDragDropBehaviorSource
            where TDragDropBehaviorProperties : class, IDragDropBehaviorProperties {
        /// <summary>
        /// <para>Initializes a new instance of the <see cref="DragDropBehaviorBase&lt;TDragDropBehaviorSource,TDragDropBehaviorProperties&gt;"/> class with the specified parameters.</para>
        /// </summary>
        /// <param name="dragDropBehaviorSourceType">The type of the drag-and-drop behavior source.</param>
        protected DragDropBehaviorBase(Type dragDropBehaviorSourceType) : base(dragDropBehaviorSourceType) { }

        #region Events
        /// <summary>
        /// <para>Occurs when a dragged object enters the source of drag-and-drop functionality.</para>
        /// </summary>
        [DXCategory("DragDrop")]
        [Description("")]
        public event DragEnterEventHandler DragEnter {
            // Handlers are stored on Properties.Events, not on the behavior itself. Properties
            // uses an "as" cast, so it is null when base.Properties is not a
            // TDragDropBehaviorProperties, and every add or remove here would then throw.
            add { Properties.Events.DragEnter += value; }
            remove { Properties.Events.DragEnter -= value; }
        }
        /// <summary>
        /// <para>Occurs when the object is dragged over the source of drag-and-drop functionality.</para>
        /// </summary>
        [DXCategory("DragDrop")]
        [Description("")]
        public event DragOverEventHandler DragOver {
            add { Properties.Events.DragOver += value; }
            remove { Properties.Events.DragOver -= value; }
        }
        /// <summary>
        /// <para>Occurs when the object is dropped on the source of drag-and-drop functionality.</para>
        /// </summary>
        [DXCategory("DragDrop")]
        [Description("")]
        public event DragDropEventHandler DragDrop {
            add { Properties.Events.DragDrop += value; }
            remove { Properties.Events.DragDrop -= value; }
        }
        /// <summary>
        /// <para>Occurs when a dragged object leaves the source of drag-and-drop functionality.</para>
        /// </summary>
        [DXCategory("DragDrop")]
        [Description("")]
        public event DragLeaveEventHandler DragLeave {
            add { Properties.Events.DragLeave += value; }
            remove { Properties.Events.DragLeave -= value; }
        }
        /// <summary>
        /// <para>Occurs before a drag-and-drop operation begins.</para>
        /// </summary>
        [DXCategory("DragDrop")]
        [Description("")]
        public event BeginDragDropEventHandler BeginDragDrop {
            add { Properties.Events.BeginDragDrop += value; }
            remove { Properties.Events.BeginDragDrop -= value; }
        }
        /// <summary>
        /// <para>Occurs when a drag-and-drop operation is completed.</para>
        /// </summary>
        [DXCategory("DragDrop")]
        [Description("")]
        public event EndDragDropEventHandler EndDragDrop {
            add { Properties.Events.EndDragDrop += value; }
            remove { Properties.Events.EndDragDrop -= value; }
        }
        #endregion
        /// <summary>
        /// <para>Gets the <see cref="IDragDropBehaviorProperties"/> object which represents properties of the current behavior.</para>
        /// </summary>
        [Browsable(false)]
        public new TDragDropBehaviorProperties Properties { get { return base.Properties as TDragDropBehaviorProperties; } }


        /// <summary>
        /// <para>Called when one of the behavior's properties has changed.</para>
        /// </summary>
        /// <param name="propertyName">The property whose value was changed.</param>
        protected override void OnPropertyChanged(string propertyName) {
            // Adds nothing to the base call, so property-change handling is unchanged.
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// <para>Registers the behavior and subscribes to the source's DoDragDrop event.</para>
        /// </summary>
        protected override void AttachBehaviorSource(TDragDropBehaviorSource source) {
            // The behavior is registered before the subscription, so the manager already knows it
            // when the first forwarded DoDragDrop arrives.
            DragDropManager.Default.RegisterBehavior(this);
            source.DoDragDrop += OnDoDragDrop;
        }
        void OnDoDragDrop(object sender, DoDragDropEventArgs e) {
            // Every DoDragDrop from the source is routed through the shared default manager.
            DragDropManager.Default.DoDragDrop(e);
        }

        /// <summary>
        /// <para>Returns the default action for the specified drag-and-drop event arguments.</para>
        /// </summary>
        Action<DXDefaultEventArgs> GetDefaultAction(DXDefaultEventArgs e) {
            // Maps each of the four drag event kinds to the source's own handler.
            if (e is DragEnterEventArgs)
                return args => BehaviorSource.DragEnter((DragEnterEventArgs)args);
            if (e is DragOverEventArgs)
                return args => BehaviorSource.DragOver((DragOverEventArgs)args);
            if (e is DragDropEventArgs)
                return args => BehaviorSource.DragDrop((DragDropEventArgs)args);
            if (e is DragLeaveEventArgs)
                return args => BehaviorSource.DragLeave((DragLeaveEventArgs)args);

            // BeginDragDrop, EndDragDrop and any other argument types get no default action.
            return null;
        }


        /// <summary>
        /// <para>Performs the opposite operation of the <b>AttachBehaviorSource</b> method.</para>
        /// </summary>
        protected override void DetachBehaviorSource(TDragDropBehaviorSource source) {
            // Reverses the attach order: the subscription is removed before the behavior is
            // unregistered.
            source.DoDragDrop -= OnDoDragDrop;
            DragDropManager.Default.UnregisterBehavior(this);
        }

        void IDragDropBehavior.DragEnter(DragEnterEventArgs e) {
            // User handlers run first. If they set Handled, the source's own DragEnter is skipped.
            Properties.Events.RaiseDragEnter(this, e);
            if (e.Handled)
                return;
            // AllowDrop can only be narrowed here. CanDrop is consulted only while AllowDrop is
            // still true, and the &= can turn it false but never true.
            if (e.AllowDrop)
                e.AllowDrop &= BehaviorSource.CanDrop();
            BehaviorSource.DragEnter(e);
        }
        void IDragDropBehavior.DragOver(DragOverEventArgs e) {
            // The same order applies to DragOver, DragDrop and DragLeave: user handlers run first,
            // and Handled skips the source.
            Properties.Events.RaiseDragOver(this, e);
            if (e.Handled)
                return;
            BehaviorSource.DragOver(e);
        }
        void IDragDropBehavior.DragDrop(DragDropEventArgs e) {
            Properties.Events.RaiseDragDrop(this, e);
            if (e.Handled)
                return;
            BehaviorSource.DragDrop(e);
        }
        void IDragDropBehavior.DragLeave(DragLeaveEventArgs e) {
            Properties.Events.RaiseDragLeave(this, e);
            if (e.Handled)
                return;
            BehaviorSource.DragLeave(e);
        }
        void IDragDropBehavior.BeginDragDrop(BeginDragDropEventArgs e) {
            // Setting Cancel in a handler keeps the source's BeginDragDrop from running.
            Properties.Events.RaiseBeginDragDrop(this, e);
            if (e.Cancel)
                return;
            BehaviorSource.BeginDragDrop(e);
        }
        void IDragDropBehavior.EndDragDrop(EndDragDropEventArgs e) {
            // There is no opt-out: the source always receives EndDragDrop after the handlers have
            // run.
            Properties.Events.RaiseEndDragDrop(this, e);
            BehaviorSource.EndDragDrop(e);
        }
        void IDragDropBehavior.QueryDragPreviewImage(QueryDragPreviewImageEventArgs e) {
            // QueryDragPreviewImage and DragFinalize raise no behavior events and go straight to
            // the source.
            BehaviorSource.QueryDragPreviewImage(e);
        }
        void IDragDropBehavior.DragFinalize() {
            BehaviorSource.DragFinalize();
        }

        /// <summary>
        /// These values always come from the attached source; the behavior keeps no copies.
        /// </summary>
        IntPtr IDragDropBehavior.Handle { get { return BehaviorSource.Handle; } }
        bool IDragDropBehavior.IsHandleCreated { get { return BehaviorSource.IsHandleCreated; } }
        bool IDragDropBehavior.AllowSystemDrop { get { return BehaviorSource.AllowSystemDrop; } }
        /// <summary>
        /// Returns the typed Properties, which is null when the cast in the Properties getter
        /// fails.
        /// </summary>
        IDragDropBehaviorProperties IDragDropBehavior.Properties { get { return Properties; } }

        void IDragDropBehavior.SetDefaultAction(DXDefaultEventArgs e) {
            // For event kinds that GetDefaultAction does not map, SetDefault receives null.
            e.SetDefault(GetDefaultAction(e));
        }
    }
}
