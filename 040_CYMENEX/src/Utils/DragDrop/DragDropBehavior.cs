/*
 * Defines a drag-and-drop behavior whose settings live in a DragDropBehaviorProperties object. The
 * constructor writes four flags and an event holder into those properties. The static Create
 * overloads fill in the missing arguments and pass an argument array to Behavior.Create, and Clone
 * builds a new instance for the same source type.
 */
using CYMENEX.Utils.Behaviors;
using System;
using System.ComponentModel;

namespace CYMENEX.Utils.DragDrop
{
    [DisplayName("Drag And Drop Behavior")]
    public sealed class DragDropBehavior : DragDropBehaviorBase<IDragDropBehaviorSource, DragDropBehaviorProperties>
    {
        public DragDropBehavior(Type dragDropBehaviorSourceType, bool previewVisible = true, bool insertIndicatorVisible = true, bool allowDrop = true, bool allowDrag = true, DragDropEvents events = null) : base(dragDropBehaviorSourceType)
        {
            // The five assignments run between BeginUpdate and CancelUpdate, so they form one
            // update block that is closed by cancelling it rather than ending it.
            Properties.BeginUpdate();
            Properties.PreviewVisible = previewVisible;
            Properties.InsertIndicatorVisible = insertIndicatorVisible;
            Properties.AllowDrop = allowDrop;
            Properties.AllowDrag = allowDrag;
            // A null events argument is replaced by a new, empty DragDropEvents, so
            // Properties.Events is set after construction even when no holder is supplied.
            Properties.Events = events ?? new DragDropEvents();
            Properties.CancelUpdate();
        }

        [System.ComponentModel.Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public static DragDropBehavior Create(Type dragDropBehaviorSourceType, bool previewVisible = true, bool insertIndicatorVisible = true, bool allowDrop = true)
        {
            return Create(dragDropBehaviorSourceType, previewVisible, insertIndicatorVisible, allowDrop, null);
        }
        [System.ComponentModel.Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public static DragDropBehavior Create(Type dragDropBehaviorSourceType, bool previewVisible = true, bool insertIndicatorVisible = true, bool allowDrop = true, DragDropEvents events = null)
        {
            // Supplies true for allowDrag. The four-flag overload above lands here by passing null
            // for events.
            return Create(dragDropBehaviorSourceType, previewVisible, insertIndicatorVisible, allowDrop, true, events);
        }
        [System.ComponentModel.Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public static DragDropBehavior Create(Type dragDropBehaviorSourceType, bool previewVisible = true, bool insertIndicatorVisible = true, bool allowDrop = true, bool allowDrag = true, DragDropEvents events = null)
        {
            // The array holds the constructor's arguments after the source type, in the same
            // order, and the result is cast back to DragDropBehavior.
            return (DragDropBehavior)Behavior.Create(typeof(DragDropBehavior), dragDropBehaviorSourceType, new object[] { previewVisible, insertIndicatorVisible, allowDrop, allowDrag, events });
        }

        protected override Behaviors.BehaviorProperties CreateProperties()
        {
            return new DragDropBehaviorProperties();
        }
        protected override Behavior Clone()
        {
            // The clone gets the constructor defaults (all four flags true and a new
            // DragDropEvents), not this instance's current property values.
            return new DragDropBehavior(BehaviorSourceType);
        }
    }
}
