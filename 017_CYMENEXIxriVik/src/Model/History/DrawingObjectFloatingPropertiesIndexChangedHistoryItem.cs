/*
 * Three history items record a change of index for one part of a drawing object's container
 * properties: the floating info, the size info and the horizontal line info. Each keeps the
 * properties object. On redo or undo, each calls SetIndexCore with the matching static accessor
 * and either NewIndex or OldIndex, passing the base's ChangeActions. All three return null from
 * GetObject and return the properties object from GetTargetObject.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Model.History {
    public class DrawingObjectFloatingPropertiesIndexChangedHistoryItem : IndexChangedHistoryItemCore<PropertyKey> {
        readonly DrawingObjectContainerProperties obj;
        public DrawingObjectFloatingPropertiesIndexChangedHistoryItem(DrawingObjectContainerProperties obj)
            : base(obj.PieceTable) {
            Guard.ArgumentNotNull(obj, "obj");
            this.obj = obj;
        }
        protected override void RedoCore() {
            // The accessor picks which index inside obj changes; NewIndex, OldIndex and
            // ChangeActions all come from the base item.
            obj.SetIndexCore(DrawingObjectContainerProperties.FloatingInfoIndexAccessor, NewIndex, ChangeActions);
        }
        protected override void UndoCore() {
            obj.SetIndexCore(DrawingObjectContainerProperties.FloatingInfoIndexAccessor, OldIndex, ChangeActions);
        }

        /// <summary>
        /// No index-based object is exposed here; the object the change applies to is reported by
        /// GetTargetObject instead.
        /// </summary>
        public override IIndexBasedObject<PropertyKey> GetObject() {
            return null;
        }

        public override object GetTargetObject() {
            return obj;
        }
    }

    /// <summary>
    /// Same shape as the floating variant, but it moves the size info index through
    /// SizeInfoIndexAccessor.
    /// </summary>
    public class DrawingObjectSizePropertiesIndexChangedHistoryItem : IndexChangedHistoryItemCore<PropertyKey> {
        readonly DrawingObjectContainerProperties obj;
        public DrawingObjectSizePropertiesIndexChangedHistoryItem(DrawingObjectContainerProperties obj)
            : base(obj.PieceTable) {
            Guard.ArgumentNotNull(obj, "obj");
            this.obj = obj;
        }
        protected override void RedoCore() {
            obj.SetIndexCore(DrawingObjectContainerProperties.SizeInfoIndexAccessor, NewIndex, ChangeActions);
        }
        protected override void UndoCore() {
            obj.SetIndexCore(DrawingObjectContainerProperties.SizeInfoIndexAccessor, OldIndex, ChangeActions);
        }

        public override IIndexBasedObject<PropertyKey> GetObject() {
            return null;
        }

        public override object GetTargetObject() {
            return obj;
        }
    }

    /// <summary>
    /// Same shape again, this time for the horizontal line info index.
    /// </summary>
    public class HorizontalLineInfoIndexChangedHistoryItem : IndexChangedHistoryItemCore<PropertyKey> {
        readonly DrawingObjectContainerProperties obj;
        public HorizontalLineInfoIndexChangedHistoryItem(DrawingObjectContainerProperties obj)
            : base(obj.PieceTable) {
            Guard.ArgumentNotNull(obj, "obj");
            this.obj = obj;
        }
        protected override void RedoCore() {
            obj.SetIndexCore(DrawingObjectContainerProperties.HorizontalLineInfoIndexAccessor, NewIndex, ChangeActions);
        }
        protected override void UndoCore() {
            obj.SetIndexCore(DrawingObjectContainerProperties.HorizontalLineInfoIndexAccessor, OldIndex, ChangeActions);
        }

        public override IIndexBasedObject<PropertyKey> GetObject() {
            return null;
        }

        public override object GetTargetObject() {
            return obj;
        }
    }
}
