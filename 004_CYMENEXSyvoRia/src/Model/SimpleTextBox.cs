/*
 * Defines a simple text box drawing object that stores its common floating-object info in the
 * document's shared cache and creates its text properties on first use. It cannot be rotated, does
 * nothing on range insert or remove notifications, reports no batch-update change actions, and
 * sends visitors to their SimpleTextBox overload.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region SimpleTextBox
	public class SimpleTextBox : FloatingObjectBase<FloatingObjectCommonInfo>, IDrawingMLTextShape, ISupportsCopyFrom<SimpleTextBox> {
		TextProperties textProperties;
		public SimpleTextBox(DrawingObject drawingObject)
			: base(drawingObject, drawingObject.Sheet) {
		}
		protected override UniqueItemsCache<FloatingObjectCommonInfo> GetCache(IDocumentModel documentModel) {
			return DocumentModel.Cache.FloatingObjectCommonInfoCache;
		}
		public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
			return DocumentModelChangeActions.None;
		}
		public override DrawingObjectType DrawingType { get { return DrawingObjectType.SimpleTextBox; } }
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
		/// Copies the base info and drawing object, then the text properties. If the source has
		/// none, this box drops its own; otherwise they are created if needed and copied.
		/// </summary>
		public void CopyFrom(SimpleTextBox source) {
			Guard.ArgumentNotNull(source, "SimpleTextBox");
			base.CopyFrom(source);
			DrawingObject.CopyFrom(source.DrawingObject);
			if (!source.HasTextProperties)
				textProperties = null;
			else
				TextProperties.CopyFrom(source.TextProperties);
		}
		public bool HasTextProperties { get { return textProperties != null; } }
		/// <summary>
		/// Reading this property creates the text properties, so HasTextProperties becomes true
		/// after the first read.
		/// </summary>
		public TextProperties TextProperties { get { return textProperties ?? (textProperties = new TextProperties(DocumentModel)); } }
		#region IDrawingMLTextShape Members
		public bool UseShapeTextRectangle { get { return false; } }
		public Transform2D Transform2D { get { return DrawingObject.Transform2D; } }
		#endregion
	}
	#endregion
}
