/*
 * Places a timeline on a worksheet as a floating object. Like SmartArtDiagram, it shares the
 * document's common floating object info cache, cannot rotate, ignores range insertion and
 * removal, and reports no batch change actions. CopyFrom copies the base state and the drawing
 * object but not the Timeline reference, so the target keeps whatever it was built with.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Utils.Internal;

namespace CYMENEX.SyvoRia.Model {
    public class TimelineFloatingObject : FloatingObjectBase<FloatingObjectCommonInfo>, ISupportsCopyFrom<TimelineFloatingObject> {
        /// <summary>
        /// The worksheet constructor runs first with the drawing object's worksheet, then the
        /// timeline is attached; the worksheet constructor alone leaves Timeline null.
        /// </summary>
        public TimelineFloatingObject(DrawingObject drawingObject, Timeline timeline) : this(drawingObject, drawingObject.Worksheet) {
            this.Timeline = timeline;
        }
        public TimelineFloatingObject(DrawingObject drawingObject, Worksheet worksheet) 
            : base(drawingObject, worksheet) {

        }

        protected override UniqueItemsCache<FloatingObjectCommonInfo> GetCache(IDocumentModel documentModel) {
            return DocumentModel.Cache.FloatingObjectCommonInfoCache;
        }
        public override DocumentModelChangeActions GetBatchUpdateChangeActions() { return DocumentModelChangeActions.None; }
        /// <summary>
        /// The setter is internal, so only code in this assembly can attach a different timeline.
        /// </summary>
        public Timeline Timeline { get; internal set; }
        public override DrawingObjectType DrawingType { get { return DrawingObjectType.Timeline; } }
        public override bool CanRotate { get { return false; } }
        public override void Visit(IDrawingObjectVisitor visitor) {
            visitor.Visit(this);
        }
        public override void OnRangeInserting(InsertRangeNotificationContext context) { }
        public override void OnRangeRemoving(RemoveRangeNotificationContext context) { }
        public override void CheckUpdateLocked() {
            if (this.DrawingObject.IsUpdateLocked)
                this.DrawingObject.EndUpdate();
        }
        #region ISupportsCopyFrom members
        public void CopyFrom(TimelineFloatingObject source) {
            Guard.ArgumentNotNull(source, "TimelineFloatingObject");
            base.CopyFrom(source);
            this.DrawingObject.CopyFrom(source.DrawingObject);
        }
        #endregion
    }
}
