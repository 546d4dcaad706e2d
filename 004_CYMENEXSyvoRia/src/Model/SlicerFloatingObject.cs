/*
 * Defines a floating object that holds a slicer on a worksheet and stores its common info in the
 * document's shared cache. The first constructor takes the worksheet from the drawing object and
 * attaches the slicer; the second leaves Slicer unset until it is assigned through the internal
 * setter. It cannot be rotated, does nothing on range insert or remove notifications, and sends
 * visitors to their slicer overload.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region SlicerFloatingObject
	public class SlicerFloatingObject : FloatingObjectBase<FloatingObjectCommonInfo>, ISupportsCopyFrom<SlicerFloatingObject> {
		public SlicerFloatingObject(DrawingObject drawingObject, Slicer slicer) : this(drawingObject, drawingObject.Worksheet) {
			Slicer = slicer;
		}
		public SlicerFloatingObject(DrawingObject drawingObject, Worksheet worksheet) : base(drawingObject, worksheet) {
		}
		protected override UniqueItemsCache<FloatingObjectCommonInfo> GetCache(IDocumentModel documentModel) {
			return DocumentModel.Cache.FloatingObjectCommonInfoCache;
		}
		public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
			return DocumentModelChangeActions.None;
		}
		/// <summary>
		/// Null when the object was built with the worksheet-only constructor and nothing has set
		/// it yet.
		/// </summary>
		public Slicer Slicer {
			get;
			internal set;
		}
		public override DrawingObjectType DrawingType { get { return DrawingObjectType.Slicer; } }
		public override bool CanRotate { get { return false; } }
		public override void Visit(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override void OnRangeInserting(InsertRangeNotificationContext context) {
		}
		public override void OnRangeRemoving(RemoveRangeNotificationContext context) {
		}
		/// <summary>
		/// Ends an update that is still open on the drawing object.
		/// </summary>
		public override void CheckUpdateLocked() {
			if (DrawingObject.IsUpdateLocked)
				DrawingObject.EndUpdate();
		}
		/// <summary>
		/// Copies the base info and the drawing object only; the Slicer reference is left as it
		/// was.
		/// </summary>
		public void CopyFrom(SlicerFloatingObject source) {
			Guard.ArgumentNotNull(source, "SlicerFloatingObject");
			base.CopyFrom(source);
			DrawingObject.CopyFrom(source.DrawingObject);
		}
	}
	#endregion
}
