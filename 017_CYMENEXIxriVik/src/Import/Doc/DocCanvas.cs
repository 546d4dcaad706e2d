/*
 * Turns an imported drawing container into a canvas model object whose first child item supplies
 * the canvas background instead of becoming a child shape. PrepareDrawingObject creates the
 * ModelCanvas, removes that first item, copies its outline, fill and click hyperlink onto the
 * canvas, and then builds the remaining items as children. The hyperlink is kept in a field until
 * AfterSetDrawingObjectInRun applies it, together with a child transform taken from the group
 * coordinate system. PrepareDrawingObject must therefore run before AfterSetDrawingObjectInRun for
 * the hyperlink to appear.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCanvas
	public class DocCanvas : DocContainerDrawingObject<ModelCanvas> {
		/// <summary>
		/// Written by ApplyBackgroundShapeProperties during preparation and read later in
		/// AfterSetDrawingObjectInRun; stays null when the background shape yields no hyperlink.
		/// </summary>
		HyperlinkProperties hyperlinkProperties;
		public DocCanvas(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, BlipsWithProperties blipsWithProperties, DocDrawingObjectSource source, bool isShapeField) : base(objectInfo, propertyContainer, blipsWithProperties, source, isShapeField) {
		}
		public override DrawingObjectType DrawingObjectType { get { return DrawingObjectType.Canvas; } }
		protected override ModelCanvas PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder) {
			ModelCanvas modelPicture = new ModelCanvas(pieceTable);
			// The background item has to be taken out before CreateContainerItems runs, otherwise
			// it would also be built as an ordinary child shape.
			DocDrawingObjectBase backgroundShape = ExcludeBackgroundShapeFromChildItems();
			ApplyBackgroundShapeProperties(modelPicture, backgroundShape, pieceTable);
			CreateContainerItems(pieceTable, modelPicture, contentBuilder);
			return modelPicture;
		}
		void ApplyBackgroundShapeProperties(ModelCanvas canvas, DocDrawingObjectBase backgroundShape, PieceTable pieceTable) {
			DocumentModel documentModel = pieceTable.DocumentModel;
			Palette palette = documentModel.Palette;
			BinaryDrawingImportHelper.SetupOutlineProperties(canvas.Whole.Outline, documentModel, palette, backgroundShape.OfficeArtProperties, IsPictureFrame(backgroundShape.ShapeTypeCode));
			IDrawingFill fill = BinaryDrawingImportHelper.CreateDrawingFill(documentModel, palette, backgroundShape.BlipContainer, backgroundShape.OfficeArtProperties, backgroundShape.OfficeArtTertiaryProperties);
			// A null fill leaves the canvas background as ModelCanvas created it.
			if (fill != null)
				canvas.Background.Fill = fill;
			hyperlinkProperties = CreateHyperlinkProperties(backgroundShape.OfficeArtProperties, backgroundShape.OfficeArtTertiaryProperties, pieceTable);
		}
		DocDrawingObjectBase ExcludeBackgroundShapeFromChildItems() {
			// Assumes Items holds at least one entry; the first entry is treated as the background
			// no matter what kind of shape it is.
			DocDrawingObjectBase obj = Items[0];
			Items.RemoveAt(0);
			return obj;
		}
		public override void SetUpDrawingObject(ModelCanvas drawingObject, DocumentModel documentModel) {
			base.SetUpDrawingObject(drawingObject, documentModel);
		}
		/// <summary>
		/// Left empty, so no rotation or container size synchronization is applied to a canvas.
		/// </summary>
		public override void RotateAndSynchronizeContainerSize(DrawingObjectContainerProperties containerProperties, ModelCanvas drawingObject) {
		}
		public override void AfterSetDrawingObjectInRun(ModelCanvas drawingObject) {
			ApplyChildTransform(drawingObject);
			if (hyperlinkProperties != null)
				drawingObject.NonVisualDrawingProperties.ClickHyperlink = hyperlinkProperties;
		}
		void ApplyChildTransform(ModelCanvas canvas) {
			DocumentModelUnitConverter converter = canvas.PieceTable.DocumentModel.UnitConverter;
			float left = converter.EmuToModelUnitsF(ShapeGroupCoordinateSystem.Left);
			float top = converter.EmuToModelUnitsF(ShapeGroupCoordinateSystem.Top);
			// Width and height are spans in EMUs converted to model units, so Left 100 and Right
			// 1100 give a width converted from 1000 EMUs.
			float width = converter.EmuToModelUnitsF(ShapeGroupCoordinateSystem.Right - ShapeGroupCoordinateSystem.Left);
			float height = converter.EmuToModelUnitsF(ShapeGroupCoordinateSystem.Bottom - ShapeGroupCoordinateSystem.Top);
			canvas.ApplyChildTransform2D(left, top, width, height);
		}
	}
	#endregion
}
