/*
 * Builds the API wrapper for a model drawing object by double dispatch. Create calls Accept on the
 * model object, which calls back the matching Visit method, and that method stores the new wrapper
 * in resultShape. Create then attaches the factory's fixed parent and returns the result. Each
 * call overwrites resultShape and owner, so a factory instance handles one Create at a time.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeDrawingObjectFactory
	internal class NativeDrawingObjectFactory : IDrawingObjectVisitor {
		readonly NativeSubDocument document;
		readonly NativeDrawingObject parent;
		NativeDrawingObject resultShape;
		NativeShape owner;
		/// <summary>
		/// The parent is fixed for the factory's lifetime and given to every wrapper it creates.
		/// The default null leaves those wrappers without a native parent.
		/// </summary>
		public NativeDrawingObjectFactory(NativeSubDocument document, NativeDrawingObject parent = null) {
			this.document = document;
			this.parent = parent;
		}

		public NativeDrawingObject Create(IDrawingObject drawingObject, NativeShape owner = null) {
			this.resultShape = null;
			this.owner = owner;
			drawingObject.Accept(this);
			// Model objects with no wrapper, such as graphic frames, leave resultShape null, and
			// null is then returned.
			if(this.resultShape != null)
				this.resultShape.NativeParent = this.parent;
			return resultShape;
		}
		#region IDrawingObjectVisitor Members

		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			resultShape = new NativeDrawingShape(document, shape, owner);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			resultShape = new NativeDrawingConnector(document, connector, owner);
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			resultShape = new NativeDrawingCanvas(document, canvas, owner);
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			resultShape = new NativeDrawingGroup(document, group, owner);
		}
		/// <summary>
		/// A locked canvas is wrapped as a group, not as a canvas.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			resultShape = new NativeDrawingGroup(document, lockedCanvas, owner);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			// Watermark pictures get their own wrapper type, and all other pictures get the plain
			// picture wrapper.
			if(picture.IsWatermark) resultShape = new NativeDrawingPictureWatermark(document, picture, owner);
			else resultShape = new NativeDrawingPicture(document, picture, owner);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			// Content that is an OleObject gets an OLE wrapper. Any other content, including null,
			// falls back to the ActiveX wrapper.
			if(embeddedObject.Content is OleObject) resultShape = new NativeOleObject(document, embeddedObject, owner);
			else resultShape = new NativeActiveX(document, embeddedObject, owner);
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			resultShape = new NativeDrawingWatermark(document, watermark, owner);
		}
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			resultShape = new NativeChart(document, chart, owner);
		}
		#endregion
	}
	#endregion
}
