/*
 * Stores handlers for six drag-and-drop events in the Component base's Events list, each under its
 * own static key object. Each event pairs add/remove accessors that register the handler under
 * that key with an internal Raise method. The Raise method looks up the delegate by the same key
 * and calls it if any handler is attached. The component is hidden from the toolbox and the
 * designer, and it joins a container only when one is passed in.
 */
using System.ComponentModel;

namespace CYMENEX.Utils.DragDrop
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public sealed class DragDropEvents : Component
    {
        public DragDropEvents() : this(null) { }
        public DragDropEvents(IContainer container)
        {
            // The parameterless constructor passes null, so that instance is not added to any
            // container.
            if (container != null) container.Add(this);
        }
        #region events
        /// <summary>
        /// The handler list matches keys by reference, so each event needs its own key object
        /// instance.
        /// </summary>
        internal static readonly object dragEnter = new object();
        [Description(""), XtraEditors.DXCategory("DragDrop")]
        public event DragEnterEventHandler DragEnter { add { Events.AddHandler(dragEnter, value); } remove { Events.RemoveHandler(dragEnter, value); } }
        internal void RaiseDragEnter(object sender, DragEnterEventArgs e)
        {
            // The lookup yields null when no handler is attached, and in that case nothing is
            // called.
            var handler = Events[dragEnter] as DragEnterEventHandler;
            // Handlers receive this component as the sender, and the sender argument passed in is
            // not forwarded; every Raise method below does the same.
            if (handler != null) handler(this, e);
        }
        internal static readonly object dragOver = new object();
        [Description(""), XtraEditors.DXCategory("DragDrop")]
        public event DragOverEventHandler DragOver { add { Events.AddHandler(dragOver, value); } remove { Events.RemoveHandler(dragOver, value); } }
        internal void RaiseDragOver(object sender, DragOverEventArgs e)
        {
            var handler = Events[dragOver] as DragOverEventHandler;
            if (handler != null) handler(this, e);
        }
        internal static readonly object dragDrop = new object();
        [Description(""), XtraEditors.DXCategory("DragDrop")]
        public event DragDropEventHandler DragDrop { add { Events.AddHandler(dragDrop, value); } remove { Events.RemoveHandler(dragDrop, value); } }
        internal void RaiseDragDrop(object sender, DragDropEventArgs e)
        {
            var handler = Events[dragDrop] as DragDropEventHandler;
            if (handler != null) handler(this, e);
        }
        internal static readonly object dragLeave = new object();
        [Description(""), XtraEditors.DXCategory("DragDrop")]
        public event DragLeaveEventHandler DragLeave { add { Events.AddHandler(dragLeave, value); } remove { Events.RemoveHandler(dragLeave, value); } }
        internal void RaiseDragLeave(object sender, DragLeaveEventArgs e)
        {
            var handler = Events[dragLeave] as DragLeaveEventHandler;
            if (handler != null) handler(this, e);
        }
        internal static readonly object beginDragDrop = new object();
        [Description(""), XtraEditors.DXCategory("DragDrop")]
        public event BeginDragDropEventHandler BeginDragDrop { add { Events.AddHandler(beginDragDrop, value); } remove { Events.RemoveHandler(beginDragDrop, value); } }
        internal void RaiseBeginDragDrop(object sender, BeginDragDropEventArgs e)
        {
            var handler = Events[beginDragDrop] as BeginDragDropEventHandler;
            if (handler != null) handler(this, e);
        }
        internal static readonly object endDragDrop = new object();
        [Description(""), XtraEditors.DXCategory("DragDrop")]
        public event EndDragDropEventHandler EndDragDrop { add { Events.AddHandler(endDragDrop, value); } remove { Events.RemoveHandler(endDragDrop, value); } }
        /// <summary>
        /// Follows the same key-lookup pattern as the other Raise methods. Nothing here checks that
        /// EndDragDrop follows BeginDragDrop, so the calling code controls that order.
        /// </summary>
        internal void RaiseEndDragDrop(object sender, EndDragDropEventArgs e)
        {
            var handler = Events[endDragDrop] as EndDragDropEventHandler;
            if (handler != null) handler(this, e);
        }
        #endregion
    }
}
